/*
 * Carries the graphics surface, node, bounds and state handed to a tree-node drawing handler. All
 * values are fixed at construction except DrawDefault, which starts false and is the one member a
 * handler can change to report back to the code that raised the event.
 */
using System;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
    public class DrawPocketTreeNodeEventArgs : EventArgs
    {
        private Graphics graphics;
        private PocketTreeNode node;
        private Rectangle bounds;
        private PocketTreeNodeStates state;
        private bool drawDefault;

        public DrawPocketTreeNodeEventArgs(Graphics graphics, PocketTreeNode node, Rectangle bounds, PocketTreeNodeStates state)
        {
            this.graphics = graphics;
            this.node = node;
            this.bounds = bounds;
            this.state = state;
        }

        public Rectangle Bounds
        {
            get { return this.bounds; }
        }

        public bool DrawDefault
        {
            get { return this.drawDefault; }
            set { this.drawDefault = value; }
        }

        public Graphics Graphics
        {
            get { return this.graphics; }
        }

        public PocketTreeNode Node
        {
            get { return this.node; }
        }

        public PocketTreeNodeStates State
        {
            get { return this.state; }
        }
    }
}
