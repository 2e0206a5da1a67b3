namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents a method that will handle the events for a <see cref="PocketListItem"/>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="PocketListItemEventArgs"/> instance that contains the event data.</param>
    public delegate void PocketListItemEventHandler(object sender, PocketListItemEventArgs e);
}
