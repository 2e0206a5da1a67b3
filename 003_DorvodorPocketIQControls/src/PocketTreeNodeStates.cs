using System;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Specifies the possible states that can be applied to a <see cref="PocketTreeNode"/>.
    /// </summary>
    [Flags]
    public enum PocketTreeNodeStates
    {
        /// <summary>
        /// Specifies that the tree node is selected.
        /// </summary>
        Selected = 1,

        /// <summary>
        /// Specifies that the tree node is grayed.
        /// </summary>
        Grayed = 2,

        /// <summary>
        /// Specifies that the tree node is checked.
        /// </summary>
        Checked = 8,

        /// <summary>
        /// Specifies that the tree node has the input focus.
        /// </summary>
        Focused = 16,

        /// <summary>
        /// Specifies that the tree node is the default node.
        /// </summary>
        Default = 32
    }
}
