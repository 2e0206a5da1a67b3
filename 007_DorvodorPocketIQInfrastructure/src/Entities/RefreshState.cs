namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// State of a refreshing service. Services and their readers use different words for the same
    /// four states, so those names are synonyms.
    /// </summary>
    public enum RefreshState
    {
        /// <summary>Not refreshed yet.</summary>
        Undefined = 0,
        None = Undefined,
        NotRefreshing = Undefined,

        /// <summary>A refresh is running.</summary>
        Refreshing = 1,
        InProgress = Refreshing,
        Pending = Refreshing,

        /// <summary>The last refresh succeeded.</summary>
        Completed = 2,
        Complete = Completed,
        Current = Completed,
        FinishedOk = Completed,
        FinishedSucceeded = Completed,
        Refreshed = Completed,
        RefreshedSuccessfully = Completed,
        Success = Completed,
        Successful = Completed,

        /// <summary>The last refresh failed (the server was not reached).</summary>
        Failed = 3,
        FinishedFailed = Failed,
        RefreshFailed = Failed,
        ServerNotReachable = Failed
    }
}
