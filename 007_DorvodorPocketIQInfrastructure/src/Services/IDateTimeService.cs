namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Keeps the program's view of the clock and time zone current.
    /// </summary>
    public interface IDateTimeService
    {
        void Start();

        /// <summary>
        /// Called after the time zone has changed.
        /// </summary>
        void Refresh();
    }
}
