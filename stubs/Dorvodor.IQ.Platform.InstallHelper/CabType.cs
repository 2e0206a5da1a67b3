// Stand-in for the maker's CabType (Dorvodor.IQ.Platform.InstallHelper): the kinds of CAB package.
namespace Dorvodor.IQ.Platform.InstallHelper
{
    public enum CabType
    {
        Unknown = 0,
        Application = 1,
        /// <summary>The OS image; WindowsCE names the same kind.</summary>
        OS = 2,
        WindowsCE = OS,
        SystemBundle = 3,
        System = 4,
        CableHelper = 5,
        SoundBank = 6,
        Testplan = 7,
        VehicleContent = 8,
        PocketIQVehicleContent = 9,
    }
}
