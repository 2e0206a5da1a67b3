using Dorvodor.IQ.Platform;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// The architecture of the vehicle electronics on a Cummins GX-powered vehicle.
    /// </summary>
    public enum GxArchitecture
    {
        /// <summary>
        /// Vehicle has the newer GX architecture.
        /// </summary>
        New,

        /// <summary>
        /// Vehicle has the older GX architecture.
        /// </summary>
        Old
    }
}
