namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// Progress of a vehicle connection. ConnectionService raises RegisteringModules, Connected
    /// and Failed; the scan screen tests the synonyms.
    /// </summary>
    public enum ConnectVehicleState
    {
        /// <summary>Modules found and being registered.</summary>
        RegisteringModules = 0,
        Authenticated = RegisteringModules,
        Scanning = RegisteringModules,

        /// <summary>All modules are loaded.</summary>
        Connected = 1,
        Complete = Connected,

        Failed = 2,
        Failure = Failed
    }
}
