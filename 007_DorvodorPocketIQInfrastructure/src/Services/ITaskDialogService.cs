namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Shows and hides the busy message.
    /// </summary>
    public interface ITaskDialogService
    {
        void Show(string message);

        /// <summary>
        /// Keeps the message up for at least minimumDuration milliseconds.
        /// </summary>
        void Show(string message, int minimumDuration);

        void Hide();
    }
}
