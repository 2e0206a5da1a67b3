namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// Progress of a vehicle scan (auto identification). The scan services raise different names
    /// for the same states, so those are synonyms.
    /// </summary>
    public enum ScanVehicleState
    {
        Started = 0,
        ScanStarted = Started,
        Scanning = Started,

        Completed = 1,
        ScanSucceeded = Completed,

        Failed = 2,
        ScanFailed = Failed,
        DetectModuleFailed = Failed
    }
}
