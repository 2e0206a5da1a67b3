using System;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents a method that will handle the MouseDown event of a <see cref="PocketTreeNode"/> control.
    /// </summary>
    public delegate void PocketTreeNodeMouseClickEventHandler(Object sender, PocketTreeNodeMouseClickEventArgs e);
}
