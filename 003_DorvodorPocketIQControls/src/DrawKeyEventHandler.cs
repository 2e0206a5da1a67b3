namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents a method that will handle the DrawKey event of a PocketIqTextInputKeyboard control
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A DrawKeyEventArgs object that contains the event data.</param>
    public delegate void DrawKeyEventHandler(object sender, DrawKeyEventArgs e);

    /// <summary>
    /// Delegate for handlers that receive ScrollEngineEventArgs. It shares this file with
    /// DrawKeyEventHandler but is unrelated to it.
    /// </summary>
    public delegate void ScrollEngineEventHandler(object sender, ScrollEngineEventArgs e);
}
