namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents the method that will handle the events of the <see cref="PocketTreeView"/>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="PocketTreeViewEventArgs"/> that contains the event data.</param>
    public delegate void PocketTreeViewEventHandler(object sender, PocketTreeViewEventArgs e);

    /// <summary>
    /// Represents the method that will handle the events of the <see cref="PocketTreeView"/>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="PocketTreeViewEventArgs"/> that contains the event data.</param>
    public delegate void PocketTreeViewCancelEventHandler(object sender, PocketTreeViewCancelEventArgs e);
}
