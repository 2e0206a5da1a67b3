using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Click data tied to a tree node. The wheel delta is always passed as 0 because a node click
    /// has no wheel rotation.
    /// </summary>
    public class PocketTreeNodeMouseClickEventArgs : MouseEventArgsEx
    {
        private PocketTreeNode node;

        /// <summary>
        /// Initializes a new instance of the <see cref="PocketTreeNodeMouseClickEventArgs"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="button">One of the <see cref="MouseButtons" /> values indicating which mouse button was pressed.</param>
        /// <param name="clicks">The number of times a mouse button was pressed.</param>
        /// <param name="x">The x-coordinate of a mouse click, in pixels.</param>
        /// <param name="y">The y-coordinate of a mouse click, in pixels.</param>
        public PocketTreeNodeMouseClickEventArgs(PocketTreeNode node, MouseButtons button, int clicks, int x, int y)
            : base(button, clicks, x, y, 0)
        {
            this.node = node;
        }

        /// <summary>
        /// Gets the selected node for the event.
        /// </summary>
        /// <value>The node.</value>
        public PocketTreeNode Node
        {
            get { return node; }
        }
    }
}
