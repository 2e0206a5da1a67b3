namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents a method that will handle the FieldChanged event of a <see cref="SummaryView"/> Control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="FieldChangedEventArgs"/> instance that contains the field change event data.</param>
    public delegate void FieldChangedEventHandler(object sender, FieldChangedEventArgs e);

    /// <summary>
    /// Represents a method that will handle the DrawItem event of a <see cref="PocketTreeNode"/> instance.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="DrawPocketTreeNodeEventArgs"/> instance that contains the <see cref="DrawPocketTreeNodeEventArgs"/> instance data.</param>
    public delegate void DrawPocketTreeNodeEventHandler(object sender, DrawPocketTreeNodeEventArgs e);
}
