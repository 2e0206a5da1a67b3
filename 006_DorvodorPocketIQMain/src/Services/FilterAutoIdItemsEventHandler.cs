/*
 * Declares the handler signature for events that carry FilterAutoIdItemsEventArgs from a sender.
 */
using Dorvodor.IQ.Platform;

namespace Dorvodor.PocketIQ.Main.Services
{
    public delegate void FilterAutoIdItemsEventHandler(object sender, FilterAutoIdItemsEventArgs e);
}
