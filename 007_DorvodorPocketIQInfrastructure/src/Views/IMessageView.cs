namespace Dorvodor.PocketIQ.Infrastructure.Views
{
    /// <summary>
    /// A view that shows a message with up to two buttons.
    /// </summary>
    public interface IMessageView
    {
    }
}
