/*
 * Implements a touch-scrollable tree control that stacks its visible nodes vertically, paints them
 * into an offscreen bitmap, and turns taps, drags and keys into selection, expand and collapse.
 * Every layout pass walks the visible chain from Nodes[0] through NextVisibleNode. MeasureNode
 * sets each node's X, width and height with Y left at 0, and UpdateNodeLocations then assigns Y
 * values, so measuring must come before positioning. The scrollbar value is the shared scroll
 * offset: ScrollEngine drags go through Scroll, which clamps and sets vScroll.Value, and its
 * ValueChanged handler repositions the nodes and repaints. UpdateSize either grows Height to fit
 * the tree (AutoSize) or reconfigures the scrollbar.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls.Properties;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketTreeView : ContainerControl
	{
		#region private class members

		/// <summary>
		/// Side of the square expand/collapse arrow drawn left of a node that has children; hit
		/// testing widens node bounds by this amount too.
		/// </summary>
		private const int ArrowHeight = 32;
		private const int ArrowWidth = 32;
		/// <summary>
		/// Pixels added to the left offset per tree level, exposed through Indent and used by
		/// MeasureNode.
		/// </summary>
		private const int NodeIndent = 10;
		/// <summary>
		/// Gap on each side of the arrow and at the right edge of each node's bounds.
		/// </summary>
		private const int Padding = 4;
		/// <summary>
		/// Top-level nodes hang under this node, and Nodes wraps it; it is built with this tree so
		/// nodes can reach their control.
		/// </summary>
		internal PocketTreeNode root;
		private PocketTreeNodeCollection nodes;
		private TouchVScrollBar vScroll;
		/// <summary>
		/// Nesting counter for BeginUpdate/EndUpdate; OnPaint draws nothing while it is non-zero.
		/// </summary>
		private int updatingCount;
		/// <summary>
		/// Node under the last left-button press, or null; OnMouseUp compares it with the node
		/// under the release to recognise a tap.
		/// </summary>
		private PocketTreeNode mouseDownNode;
		private PocketTreeNode selectedNode;
		private Bitmap arrowExpanded;
		private Bitmap arrowCollapsed;
		private bool autoSize;
		/// <summary>
		/// Size saved when AutoSize is switched on and restored when it is switched off.
		/// </summary>
		private Size originalSize;
		/// <summary>
		/// Turns finger drags into Scroll events carrying a distance.
		/// </summary>
		private ScrollEngine scrollEngine;
		private System.ComponentModel.IContainer components;

		#endregion

		#region public events

		public event PocketTreeViewEventHandler AfterCollapse;
		public event PocketTreeViewEventHandler AfterExpand;
		public event PocketTreeViewEventHandler AfterSelect;
		public event PocketTreeViewCancelEventHandler BeforeCollapse;
		public event PocketTreeViewCancelEventHandler BeforeExpand;
		public event PocketTreeViewCancelEventHandler BeforeSelect;
		public event PocketTreeNodeMouseClickEventHandler NodeMouseClick;

		#endregion

		#region constructor / dispose

		/// <summary>
		/// The scrollbar is not added as a child control; OnPaint draws it into the back buffer,
		/// and its ValueChanged drives relayout.
		/// </summary>
		public PocketTreeView()
		{
			InitializeComponent();
			Font = PocketIq2Style.DefaultListItemFont;
			root = new PocketTreeNode(this);
			nodes = new PocketTreeNodeCollection(root);
			arrowCollapsed = Resources.TreeView_Arrow_Collapsed;
			arrowExpanded = Resources.TreeView_Arrow_Expanded;
			vScroll = new TouchVScrollBar();
			vScroll.ValueChanged += vScroll_ValueChanged;
			scrollEngine = new ScrollEngine();
			scrollEngine.Scroll += scrollEngine_Scroll;
		}

		#endregion

		#region public properties

		/// <summary>
		/// Switching on remembers the current size; switching off restores it. Either way
		/// UpdateSize then fits the height to the tree or refreshes the scrollbar.
		/// </summary>
		public bool AutoSize
		{
			get { return autoSize; }
			set
			{
				if (autoSize != value)
				{
					autoSize = value;
					if (autoSize)
					{
						originalSize = Size;
					}
					else
					{
						Size = originalSize;
					}
					UpdateSize();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the nodes belonging to the tree view.
		/// </summary>
		public PocketTreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		/// <summary>
		/// Setting a node expands its ancestors and scrolls it into view. This setter raises no
		/// Before/AfterSelect events; those come only from the mouse-up path.
		/// </summary>
		public PocketTreeNode SelectedNode
		{
			get
			{
				return selectedNode;
			}
			set
			{
				if (selectedNode != value)
				{
					selectedNode = value;
					if (selectedNode != null)
					{
						EnsureVisible(selectedNode);
					}
					Invalidate();
				}
			}
		}

		#endregion

		#region internal properties

		internal Rectangle DisplayRectangle
		{
			// Width excludes the scrollbar only while it is shown; with the 4-pixel bar from
			// ScrollbarBounds, a 240-pixel client gives 236.
			get { return new Rectangle(0, 0, vScroll.Visible ? ClientRectangle.Width - vScroll.Width : ClientRectangle.Width, ClientRectangle.Height); }
		}

		internal int Indent
		{
			get { return NodeIndent; }
		}

		private Rectangle ScrollbarBounds
		{
			// A 4-pixel strip along the right edge, full control height; OnPaint reapplies it on
			// every paint so it follows resizes.
			get { return new Rectangle(Width - 4, 0, 4, Height); }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Suspends the visual update (useful when adding many nodes)
		/// </summary>
		public void BeginUpdate()
		{
			// Calls may nest; painting resumes only once every BeginUpdate has a matching
			// EndUpdate.
			updatingCount++;
		}

		/// <summary>
		/// Resumes the visual update.
		/// </summary>
		public void EndUpdate()
		{
			updatingCount--;
		}

		#endregion

		#region internal methods

		internal void EnsureVisible(PocketTreeNode node)
		{
			// Expanding every ancestor puts the node into the visible chain before its Bounds are
			// used below.
			for (PocketTreeNode parent = node.Parent; parent != null; parent = parent.Parent)
			{
				parent.Expand();
			}

			// make sure the node top is visible
			if (node.Bounds.Y < 0)
			{
				vScroll.Value += node.Bounds.Y;
			}
			// make sure the node bottom is visible
			else if (node.Bounds.Bottom > DisplayRectangle.Bottom)
			{
				vScroll.Value -= (DisplayRectangle.Bottom - node.Bounds.Y - node.Bounds.Height);
			}

		}

		private int GetVisibleTreeHeight()
		{
			int height = 0;
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode node = Nodes[0]; node != null; node = node.NextVisibleNode)
				{
					height += node.Height;
				}
			}
			return height;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Walks visible nodes in order and returns the first whose arrow-widened bounds contain
		/// the point, so tapping the arrow counts as tapping the node; null for empty space or an
		/// empty tree.
		/// </summary>
		private PocketTreeNode GetNodeAtPoint(Point point)
		{
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode node = Nodes[0]; node != null; node = node.NextVisibleNode)
				{
					if (GetNodeBoundsWithArrow(node).Contains(point))
					{
						return node;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a node's bounds plus the +/- expand/collapse icon
		/// </summary>
		private Rectangle GetNodeBoundsWithArrow(PocketTreeNode node)
		{
			Rectangle bounds = node.Bounds;
			// Adds Padding + ArrowWidth + Padding = 40 on the left: a node at X 46 and width 190
			// yields a hit area at X 6 and width 230.
			return new Rectangle(bounds.X - Padding - ArrowWidth - Padding, node.Bounds.Y, node.Bounds.Width + Padding + ArrowWidth + Padding, node.Bounds.Height);
		}

		private void scrollEngine_Scroll(object sender, ScrollEngineEventArgs e)
		{
			Scroll(e.Distance);
		}

		/// <summary>
		/// Repositions every visible node for the new offset, then repaints at once through
		/// Refresh.
		/// </summary>
		private void vScroll_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateNodeLocations();
			Refresh();
		}

		#endregion

		#region protected methods (eventhandling stuff)

		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);
			// Gaining focus with nothing selected picks the first top-level node; the selected
			// node is repainted so it draws in its focused state.
			if (SelectedNode == null && nodes.Count > 0)
			{
				SelectedNode = nodes[0];
			}
			if (SelectedNode != null)
			{
				Invalidate(SelectedNode.Bounds);
			}
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Up/Down move selection along the visible chain and stop at either end; the
				// SelectedNode setter scrolls the new node into view.
				case Keys.Down:
					if (SelectedNode != null)
					{
						PocketTreeNode node = SelectedNode.NextVisibleNode;
						if (node != null)
						{
							SelectedNode = node;
						}
					}
					break;
				case Keys.Up:
					if (SelectedNode != null)
					{
						PocketTreeNode node = SelectedNode.PreviousVisibleNode;
						if (node != null)
						{
							SelectedNode = node;
						}
					}
					break;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Enter toggles a node with children without raising Before/After expand or
				// collapse events. On a leaf it raises NodeMouseClick with no button, zero clicks
				// and a zero position.
				case Keys.Enter:
					if (SelectedNode != null)
					{
						if (SelectedNode.Nodes.Count > 0)
						{
							SelectedNode.Toggle();
						}
						// single click
						else
						{
							OnNodeMouseClick(new PocketTreeNodeMouseClickEventArgs(SelectedNode, MouseButtons.None, 0, 0, 0));
						}
					}
					break;
			}
			base.OnKeyUp(e);
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus(e);
			if (SelectedNode != null)
			{
				Invalidate(SelectedNode.Bounds);
			}
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// The press starts drag tracking and selects the touched node right away through the
			// setter; focus is taken so keys reach this control.
			if (e.Button == MouseButtons.Left)
			{
				scrollEngine.OnMouseDown(e);
				mouseDownNode = GetNodeAtPoint(new Point(e.X, e.Y));
				if (mouseDownNode != null)
				{
					SelectedNode = mouseDownNode;
				}
				Focus();
			}
			else
			{
				mouseDownNode = null;
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
			{
				// Drags are forwarded only when the press landed on a node, so a drag starting in
				// empty space does not scroll.
				if (mouseDownNode != null)
				{
					scrollEngine.OnMouseMove(e);
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A tap needs no active scroll, the same node under press and release, and no
				// movement. This is checked before scrollEngine.OnMouseUp is told of the release.
				if (!scrollEngine.Scrolling)
				{
					PocketTreeNode node = GetNodeAtPoint(new Point(e.X, e.Y));
					if (mouseDownNode != null && mouseDownNode == node && !scrollEngine.MouseMoved)
					{
						OnNodeMouseClick(new PocketTreeNodeMouseClickEventArgs(node, e.Button, 1, e.X, e.Y));
						// BeforeSelect can cancel the selection. The expand/collapse step below
						// runs either way.
						PocketTreeViewCancelEventArgs args = new PocketTreeViewCancelEventArgs(node, false, PocketTreeViewAction.ByMouse);
						OnBeforeSelect(args);
						if (!args.Cancel)
						{
							SelectedNode = node;
							OnAfterSelect(new PocketTreeViewEventArgs(node, PocketTreeViewAction.ByMouse));
						}
						// collapse
						if (node.IsExpanded)
						{
							PocketTreeViewCancelEventArgs collapseArgs = new PocketTreeViewCancelEventArgs(node, false, PocketTreeViewAction.ByMouse);
							OnBeforeCollapse(collapseArgs);
							if (!collapseArgs.Cancel)
							{
								node.Toggle();
								OnAfterCollapse(new PocketTreeViewEventArgs(node, PocketTreeViewAction.ByMouse));
							}
						}
						// expand
						else if (node.Nodes.Count > 0)
						{
							PocketTreeViewCancelEventArgs expandArgs = new PocketTreeViewCancelEventArgs(node, false, PocketTreeViewAction.ByMouse);
							OnBeforeExpand(expandArgs);
							if (!expandArgs.Cancel)
							{
								node.Toggle();
								OnAfterExpand(new PocketTreeViewEventArgs(node, PocketTreeViewAction.ByMouse));
							}
						}
					}
				}
				scrollEngine.OnMouseUp(e);
			}
			base.OnMouseUp(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Double-buffered: the whole control is drawn into a bitmap, the tree only where it
			// meets the clip rectangle, then just the clip area is copied to the screen.
			if (updatingCount == 0)
			{
				vScroll.Bounds = ScrollbarBounds;
				// do the painting
				using (Bitmap b = new Bitmap(Width, Height))
				{
					using (Graphics g = Graphics.FromImage(b))
					{
						g.Clear(BackColor);
						if (nodes.Count > 0)
						{
							DrawTree(nodes[0], g, e.ClipRectangle);
						}
						vScroll.Draw(g);

						e.Graphics.DrawImage(b, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
					}
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Left empty because OnPaint clears the back buffer to BackColor itself.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A width change changes each node's width and possibly its measured height, so all
			// visible nodes are remeasured, restacked from the first, and the size or scrollbar is
			// updated.
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode node = Nodes[0]; node != null; node = node.NextVisibleNode)
				{
					MeasureNode(node);
				}
				UpdateNodeLocations(Nodes[0]);
			}
			UpdateSize();
		}

		/// <summary>
		/// Each On* method raises its event only when it has subscribers; derived classes can
		/// override them to react first.
		/// </summary>
		protected virtual void OnAfterCollapse(PocketTreeViewEventArgs e)
		{
			if (AfterCollapse != null)
			{
				AfterCollapse(this, e);
			}
		}

		protected virtual void OnAfterExpand(PocketTreeViewEventArgs e)
		{
			if (AfterExpand != null)
			{
				AfterExpand(this, e);
			}
		}

		protected virtual void OnAfterSelect(PocketTreeViewEventArgs e)
		{
			if (AfterSelect != null)
			{
				AfterSelect(this, e);
			}
		}

		protected virtual void OnBeforeCollapse(PocketTreeViewCancelEventArgs e)
		{
			if (BeforeCollapse != null)
			{
				BeforeCollapse(this, e);
			}
		}

		protected virtual void OnBeforeExpand(PocketTreeViewCancelEventArgs e)
		{
			if (BeforeExpand != null)
			{
				BeforeExpand(this, e);
			}
		}

		protected virtual void OnBeforeSelect(PocketTreeViewCancelEventArgs e)
		{
			if (BeforeSelect != null)
			{
				BeforeSelect(this, e);
			}
		}

		protected virtual void OnNodeMouseClick(PocketTreeNodeMouseClickEventArgs e)
		{
			if (NodeMouseClick != null)
			{
				NodeMouseClick(this, e);
			}
		}

		#endregion

		#region private drawing methods

		/// <summary>
		/// Draws nothing for leaf nodes. The arrow is centred vertically in the 40-pixel band left
		/// of the node, so a 48-pixel-high node gets its arrow at Y + 8.
		/// </summary>
		private void DrawArrow(PocketTreeNode node, Graphics graphics)
		{
			if (node.Nodes.Count > 0)
			{
				Rectangle bounds = node.Bounds;
				Rectangle arrowBounds = new Rectangle(bounds.X - Padding - ArrowWidth,
																					node.Bounds.Y + ((node.Bounds.Height - ArrowHeight) / 2),
																					ArrowHeight,
																					ArrowWidth);
				Bitmap b = node.IsExpanded ? arrowExpanded : arrowCollapsed;
				// get transparent color
				Color transparentColor = b.GetPixel(0, 0);

				// make the transparent color transparent
				ImageAttributes attr = new ImageAttributes();
				attr.SetColorKey(transparentColor, transparentColor);

				// do the drawing
				graphics.DrawImage(b, arrowBounds, 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, attr);

			}
		}

		/// <summary>
		/// Walks from the given node along the visible chain and draws only nodes intersecting the
		/// clip. The state is Selected, plus Focused while the control has focus.
		/// </summary>
		private void DrawTree(PocketTreeNode node, Graphics graphics, Rectangle clipRectangle)
		{
			for (PocketTreeNode n = node; n != null; n = n.NextVisibleNode)
			{
				if (clipRectangle.IntersectsWith(n.Bounds))
				{
					DrawArrow(n, graphics);

					PocketTreeNodeStates state = PocketTreeNodeStates.Default;
					if (n.IsSelected)
					{
						state |= PocketTreeNodeStates.Selected;
						if (Focused)
						{
							state |= PocketTreeNodeStates.Focused;
						}
					}

					DrawPocketTreeNodeEventArgs e = new DrawPocketTreeNodeEventArgs(graphics, n, n.Bounds, state);
					n.DrawNode(e);
				}
			}
		}

		#endregion

		#region internal methods

		private int GetNodeLocation(PocketTreeNode node)
		{
			int y = vScroll.Value * -1;
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode n = Nodes[0]; n != null; n = n.NextVisibleNode)
				{
					y += n.Height;
				}
			}
			return y;
		}

		/// <summary>
		/// With node.Indent, x = Level * 10 + 4 + 32 + 4, otherwise 4. Level 2 in a 236-wide
		/// display gives x 60 and width 236 - 60 - 4 = 172. Y is left at 0 for UpdateNodeLocations
		/// to fill in.
		/// </summary>
		internal void MeasureNode(PocketTreeNode node)
		{
			int x = (node.Indent ? // use node indent
							 (node.Level * Indent) + Padding + ArrowWidth + Padding :	// use Tree level
							 Padding);	// no indent

			int width = DisplayRectangle.Width - x - Padding;
			using (Graphics g = CreateGraphics())
			{
				node.MeasureNode(g, width);
			}
			node.Bounds = new Rectangle(x, 0, width, node.Height);
		}

		/// <summary>
		/// Stacks visible nodes from the negated scroll value, each starting at the previous
		/// bottom: with offset 50 and 40-pixel nodes, the first sits at -50 and the second at -10.
		/// </summary>
		internal void UpdateNodeLocations()
		{
			int y = vScroll.Value * -1;
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode node = Nodes[0]; node != null; node = node.NextVisibleNode)
				{
					node.Bounds = new Rectangle(node.Bounds.X, y, node.Bounds.Width, node.Bounds.Height);
					y = node.Bounds.Bottom;
				}
			}
		}

		/// <summary>
		/// Restacks from startNode onward, anchored at the previous visible node's bottom or at the
		/// scroll offset for the first node; a node that is not visible is ignored.
		/// </summary>
		internal void UpdateNodeLocations(PocketTreeNode startNode)
		{
			if (startNode.IsVisible)
			{
				int y = vScroll.Value * -1;
				PocketTreeNode previous = startNode.PreviousVisibleNode;
				if (previous != null)
				{
					y = previous.Bounds.Bottom;
				}
				for (PocketTreeNode node = startNode; node != null; node = node.NextVisibleNode)
				{
					node.Bounds = new Rectangle(node.Bounds.X, y, node.Bounds.Width, node.Bounds.Height);
					y = node.Bounds.Bottom;
				}
			}
		}

		internal void UpdateNodeMeasurements()
		{
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode node = Nodes[0]; node != null; node = node.NextVisibleNode)
				{
					MeasureNode(node);
				}
			}
		}

		internal void UpdateNodeMeasurements(PocketTreeNode node)
		{
			UpdateNodeMeasurements(node, true);
		}

		/// <summary>
		/// Remeasures the node and, when asked, all its descendants recursively, whether or not
		/// they are currently expanded.
		/// </summary>
		internal void UpdateNodeMeasurements(PocketTreeNode node, bool updateChildNodes)
		{
			MeasureNode(node);
			if (updateChildNodes)
			{
				foreach (PocketTreeNode n in node.Nodes)
				{
					MeasureNode(n);
					UpdateNodeMeasurements(n, updateChildNodes);
				}
			}
		}

		internal void UpdateSize()
		{
			// AutoSize hides the scrollbar and sets Height to the total visible node height; an
			// empty tree keeps its current height.
			if (autoSize)
			{
				vScroll.Visible = false;
				int height = GetVisibleTreeHeight();
				if (height > 0)
				{
					Height = height;
				}
			}
			else
			{
				UpdateVerticalScrollbar();
			}
		}

		#endregion

		#region private methods

		internal int GetTotalVisibleNodeHeight()
		{
			int height = 0;
			if (Nodes.Count > 0)
			{
				for (PocketTreeNode node = Nodes[0]; node != null; node = node.NextVisibleNode)
				{
					height += node.Height;
				}
			}
			return height;
		}

		/// <summary>
		/// The new top offset is distance minus the current scroll value. With Height 300, tree
		/// 500, value 0 and distance -250, the offset is -250; -250 + 500 &lt; 300, so it becomes
		/// 300 - 1 - 500 = -201 and the scroll value 201.
		/// </summary>
		private void Scroll(int distance)
		{

			int value = distance - vScroll.Value; // value = amount to scroll down

			int visibleTreeHeight = GetTotalVisibleNodeHeight();

			// if we tried scrolling down, undo
			if (value > 0)
			{
				value = 0;
			}
			// don't go below the top
			else if (Height > visibleTreeHeight)
			{
				value = 0;
			}
			else if (value + visibleTreeHeight < Height)  // don't let the bottom go above the border
			{
				value = Height - 1 - visibleTreeHeight;
			}
			vScroll.Value = value * -1;
		}

		/// <summary>
		/// Maximum is the tree height, a page is the display height, and a small step is one text
		/// line measured from "W".
		/// </summary>
		private void UpdateVerticalScrollbar()
		{
			int height = GetVisibleTreeHeight();
			vScroll.Maximum = height;
			vScroll.LargeChange = DisplayRectangle.Height;
			Graphics g = CreateGraphics();
			SizeF f = g.MeasureString("W", Font);
			vScroll.SmallChange = (int)f.Height;

			// if there's empty space now, scroll to the top
			if (DisplayRectangle.Height > height)
			{
				vScroll.Value = 0;
			}
			// if fell out of the bottom, scroll up
			if (vScroll.Value > vScroll.Maximum - vScroll.LargeChange)
			{
				vScroll.Value = Math.Max(vScroll.Maximum - vScroll.LargeChange, vScroll.Minimum);
			}

			bool oldVisible = vScroll.Visible;
			vScroll.Visible = height > DisplayRectangle.Height;
			// Showing or hiding the bar changes DisplayRectangle's width, so nodes are remeasured
			// and restacked, and the method runs again with the new width.
			if (vScroll.Visible != oldVisible)
			{
				UpdateNodeMeasurements();
				UpdateNodeLocations();
				UpdateVerticalScrollbar();
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Sets a white background inside a suspended layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.BackColor = System.Drawing.Color.White;

			this.ResumeLayout(false);
		}
	}
}
