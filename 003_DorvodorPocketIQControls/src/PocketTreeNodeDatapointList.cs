/*
 * A tree node that shows its content through a separate PocketDatapointList control rather than
 * drawing it itself. The list is created hidden. It is parented to the tree view when the node is
 * attached, follows the node's bounds and visibility, and sets the node's height from its item
 * count.
 */
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;

#pragma warning disable 0108

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Pocket implementation of a tree node that contains a list of datapoints.
    /// </summary>
    public class PocketTreeNodeDatapointList : PocketTreeNode
    {
        /// <summary>
        /// Vertical gap between the node's top and the hosted list.
        /// </summary>
        private const int Padding = 4;
        private const int Border = 2;

        private PocketDatapointList list;

        /// <summary>
        /// Create a new instance of the <see cref="PocketTreeNodeDatapointList"/>.
        /// </summary>
        public PocketTreeNodeDatapointList()
        {
            // The initial list size comes from the node's bounds at construction. The Bounds
            // setter repositions the list later.
            this.list = new PocketDatapointList();
            ((PocketDatapointList)this.list).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ((System.Windows.Forms.Control)this.list).Size = new Size(this.Bounds.Width, this.Bounds.Height);
            // The list stays hidden until UpdateVisible copies the node's visibility onto it.
            this.list.Visible = false;
        }

        #region Bounds management

        /// <summary>
        /// The list is placed Padding pixels below the node's top, and its height is reduced by the
        /// same amount. For bounds (0,100,240,60) the list gets (0,104,240,56).
        /// </summary>
        public override Rectangle Bounds
        {
            internal set
            {
                base.Bounds = value;
                ((System.Windows.Forms.Control)this.list).Bounds = new Rectangle(value.X, value.Y + Padding, value.Width, value.Height - Padding);
            }
            get { return base.Bounds; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Datapoints list items used to display datapoints indented to
        /// the left.
        /// </summary>
        new public PocketDatapointListItemCollection ListItems
        {
            get
            {
                return ((PocketDatapointList)this.list).Items;
            }
        }

        #endregion

        public override PocketTreeView PocketTreeView
        {
            // The list is re-parented only when the tree view actually changes, and this happens
            // before the base property is updated.
            internal set
            {
                if (this.PocketTreeView != value)
                {
                    ((System.Windows.Forms.Control)this.list).Parent = value;
                    base.PocketTreeView = value;
                }
            }
            get { return base.PocketTreeView; }
        }

        /// <summary>
        /// This node is never indented, so the list uses the node's full width.
        /// </summary>
        internal override bool Indent
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The base update runs first, so IsVisible reflects the new state before it is copied onto
        /// the list.
        /// </summary>
        protected override void UpdateVisible()
        {
            base.UpdateVisible();
            this.list.Visible = this.IsVisible;
        }
        
        /// <summary>
        /// The height comes from the item count alone; graphics and width are not used. With 3
        /// items of height 32 this gives 4 + 96 + 2 = 102, and an empty list gives 6. The list and
        /// the node both receive this height.
        /// </summary>
        internal override void MeasureNode(Graphics graphics, int width)
        {
            int heightWithoutHeader = Padding + (this.list.Items.Count * this.list.ItemHeight) + Border;
            this.list.Height = heightWithoutHeader;
            this.Height = heightWithoutHeader;
        }
    }
}
