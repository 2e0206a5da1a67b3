/*
 * Keeps the message view passed to its constructor in a public read-only field.
 */
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    class MessagePresenter
    {
        public readonly IMessageView IMessageView;
        public MessagePresenter(IMessageView messageView)
        {
            IMessageView = messageView;
        }
    }
}
