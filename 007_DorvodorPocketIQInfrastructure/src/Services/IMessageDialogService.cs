using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Shows a modal message and returns the button chosen.
    /// </summary>
    public interface IMessageDialogService
    {
        MessageViewResult Show(string message, string caption,
            MessageViewButtons buttons, MessageViewType type);

        MessageViewResult Show(string message, string caption,
            MessageViewButtons buttons, MessageViewType type, string statusMessage);

        MessageViewResult Show(string message, string caption,
            MessageViewButtons buttons, MessageViewType type, string statusMessage,
            string button1Text, string button2Text);
    }

    public static class MessageDialogServiceExtensions
    {
        /// <summary>
        /// Shows an information message with an OK button and no caption.
        /// </summary>
        public static MessageViewResult Show(this IMessageDialogService service, string message)
        {
            return service.Show(message, string.Empty, MessageViewButtons.OK, MessageViewType.Information);
        }
    }
}
