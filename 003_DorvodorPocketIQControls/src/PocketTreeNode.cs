/*
 * A node for a custom tree view that holds text, colors, font, child nodes and expansion state,
 * and uses the owning view's colors and font, or system defaults, when its own are unset. Setting
 * the font, text or expansion state calls back into the owning view to re-measure, reposition,
 * resize and repaint; a node with no view just stores the value. Top-level nodes have the view's
 * root as their stored parent, which Parent hides by returning null. Height comes from
 * MeasureNode, and DrawNode paints the text within Bounds.
 */
namespace Dorvodor.PocketIQ.Controls {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Dorvodor.CE.Windows.Forms;
	using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
	using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

	public class PocketTreeNode {
		public PocketTreeNode()
			: base() {
			// Color.Empty means unset, so BackColor and ForeColor fall back to the view's colors
			// or to system colors.
			backColor = Color.Empty;
			foreColor = Color.Empty;
			indent = true;
		}
		public PocketTreeNode(string text)
			: this() {
			this.text = text;
		}
		internal PocketTreeNode(PocketTreeView pocketTreeView)
			: this() {
			this.pocketTreeView = pocketTreeView;
		}

		public Color BackColor {
			get {
				if (backColor != Color.Empty)
					return backColor;
				if (PocketTreeView != null)
					return PocketTreeView.BackColor;
				return SystemColors.Window;
			}
			set {
				backColor = value;
			}
		}
		public virtual Rectangle Bounds {
			get {
				return bounds;
			}
			internal set {
				bounds = value;
			}
		}
		public Font Font {
			get {
				if (font != null)
					return font;
				if (PocketTreeView != null)
					return PocketTreeView.Font;
				// With neither a node font nor a view, a new Font object is created on every read.
				return new Font("Tahoma", 26, FontStyle.Regular);
			}
			set {
				// The comparison is against the effective Font, so assigning the font already
				// inherited from the view changes nothing and the node keeps inheriting.
				if (!Font.Equals(value)) {
					font = value;
					if (pocketTreeView != null) {
						// The node is re-measured first, then node locations and the view size are
						// updated, and the view is repainted last.
						pocketTreeView.UpdateNodeMeasurements(this, false);
						pocketTreeView.UpdateNodeLocations(this);
						pocketTreeView.UpdateSize();
						pocketTreeView.Invalidate();
					}
				}
			}
		}
		public virtual Color ForeColor {
			get {
				if (foreColor != Color.Empty)
					return foreColor;
				if (PocketTreeView != null)
					return PocketTreeView.ForeColor;
				return SystemColors.ControlText;
			}
			set {
				foreColor = value;
			}
		}
		public int Height {
			get {
				return height;
			}
			internal set {
				height = value;
			}
		}
		public int Index {
			get {
				// A node with no stored parent is in no collection and reports -1.
				if (parent == null)
					return -1;
				if (parent.Nodes.Count == 0)
					return pocketTreeView.Nodes.IndexOf(this);
				return parent.Nodes.IndexOf(this);
			}
		}
		public bool IsExpanded {
			get {
				return expanded;
			}
			internal set {
				if (expanded != value) {
					expanded = value;
					// Each direct child gets UpdateVisible, which does nothing here but can be
					// overridden.
					foreach (PocketTreeNode node in nodes)
						node.UpdateVisible();
					if (pocketTreeView != null) {
						pocketTreeView.UpdateNodeMeasurements(this);
						pocketTreeView.UpdateNodeLocations(this);
						pocketTreeView.UpdateSize();
						pocketTreeView.Invalidate();
					}
				}
			}
		}
		public bool IsSelected {
			get {
				if (pocketTreeView == null)
					return false;
				return pocketTreeView.SelectedNode == this;
			}
		}
		public bool IsVisible {
			get {
				if (PocketTreeView == null)
					return false;
				// Top-level nodes are always visible. A deeper node is visible only if its parent
				// is visible and expanded, so one collapsed ancestor hides the whole subtree.
				if (parent == pocketTreeView.root)
					return true;
				if (Parent == null)
					return false;
				return Parent.IsVisible && Parent.IsExpanded;
			}
		}
		public int Level {
			get {
				// Parent is null for top-level nodes, so they are level 0, their children level 1,
				// and so on.
				if (Parent == null)
					return 0;
				return Parent.Level + 1;
			}
		}
		public PocketTreeNode NextVisibleNode {
			get {
				return GetNextVisibleNode(true);
			}
		}
		public PocketTreeNodeCollection Nodes {
			get {
				// The collection is created on first access.
				if (nodes == null)
					nodes = new PocketTreeNodeCollection(this);
				return nodes;
			}
		}
		public virtual PocketTreeNode Parent {
			get {
				PocketTreeView pocketTreeView = PocketTreeView;
				if (pocketTreeView != null && parent == pocketTreeView.root)
					return null;
				return parent;
			}
			internal set {
				parent = value;
			}
		}
		public virtual PocketTreeView PocketTreeView {
			get {
				return pocketTreeView;
			}
			internal set {
				// The new view is pushed down to every descendant, and the inequality check skips
				// reassigning the same view.
				if (pocketTreeView != value) {
					pocketTreeView = value;
					foreach (PocketTreeNode node in Nodes)
						node.PocketTreeView = pocketTreeView;
				}
			}
		}
		public PocketTreeNode PreviousVisibleNode {
			get {
				return GetPreviousVisibleNode();
			}
		}
		public object Tag {
			get;
			set;
		}
		public string Text {
			get {
				return text;
			}
			set {
				if (text != value) {
					text = value;
					// Only visible nodes are re-measured; UpdateNode then repaints, again only if
					// visible.
					if (pocketTreeView != null && IsVisible) {
						pocketTreeView.UpdateNodeMeasurements(this, false);
						pocketTreeView.UpdateNodeLocations(this);
						pocketTreeView.UpdateSize();
					}
					UpdateNode();
				}
			}
		}
		internal virtual bool Indent {
			get {
				return indent;
			}
		}

		public void Collapse() {
			IsExpanded = false;
		}
		public void EnsureVisible() {
			if (pocketTreeView != null)
				pocketTreeView.EnsureVisible(this);
		}
		public void Expand() {
			// A node without children is never marked expanded.
			if (Nodes.Count > 0)
				IsExpanded = true;
		}
		public void Remove() {
			// The stored parent is used, so a top-level node is removed from the root's
			// collection.
			if (parent != null)
				parent.nodes.Remove(this);
		}
		public void Toggle() {
			// Toggle expands only a collapsed node with children; in every other case it
			// collapses.
			if (!IsExpanded && Nodes.Count > 0)
				IsExpanded = true;
			else
				IsExpanded = false;
		}
		protected virtual void UpdateVisible() {
		}
		internal virtual void DrawNode(DrawPocketTreeNodeEventArgs e) {
			TextRenderer.DrawText(e.Graphics, Text, Font, bounds, ForeColor, BackColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
		}
		/// <summary>
		/// Goes to the first child when expanded, otherwise to the next sibling. When there is
		/// none, it moves up with searchChildNodes false so the parent's children are not entered
		/// again. Example: the last child of top-level node 0 leads to top-level node 1, or to null
		/// if node 0 is the last.
		/// </summary>
		internal PocketTreeNode GetNextVisibleNode(bool searchChildNodes) {
			if (pocketTreeView == null)
				return null;
			if (IsExpanded) {
				if (searchChildNodes)
					return Nodes[0];
			}
			int nextIndex = Index + 1;
			if (parent == pocketTreeView.root) {
				if (nextIndex < pocketTreeView.Nodes.Count)
					return pocketTreeView.Nodes[nextIndex];
				else
					return null;
			}
			if (parent.Nodes.Count > nextIndex)
				return parent.Nodes[nextIndex];
			else
				return parent.GetNextVisibleNode(false);
		}
		/// <summary>
		/// Takes the previous sibling and descends through its last child while it is expanded,
		/// which reaches the last visible node above this one. For a first child it returns the
		/// nearest visible ancestor, and for the first top-level node it returns null.
		/// </summary>
		internal PocketTreeNode GetPreviousVisibleNode() {
			if (pocketTreeView == null)
				return null;
			if (Parent == null) {
				int previousIndex = Index - 1;
				if (previousIndex >= 0 && previousIndex < pocketTreeView.Nodes.Count) {
					PocketTreeNode previousNode = pocketTreeView.Nodes[previousIndex];
					while (previousNode.IsExpanded) {
						int lastChildIndex = previousNode.Nodes.Count - 1;
						previousNode = previousNode.Nodes[lastChildIndex];
					}
					return previousNode;
				} else {
					return null;
				}
			} else {
				int previousIndex = Index - 1;
				if (previousIndex >= 0 && previousIndex < Parent.Nodes.Count) {
					PocketTreeNode previousNode = Parent.Nodes[previousIndex];
					while (previousNode.IsExpanded) {
						int lastChildIndex = previousNode.Nodes.Count - 1;
						previousNode = previousNode.Nodes[lastChildIndex];
					}
					return previousNode;
				} else {
					PocketTreeNode previousParentNode = Parent;
					while (previousParentNode != null && !previousParentNode.IsVisible)
						previousParentNode = previousParentNode.Parent;
					return previousParentNode;
				}
			}
		}
		internal virtual void MeasureNode(Graphics graphics, int width) {
			if (pocketTreeView == null) {
				// Without a view the node takes no height.
				height = 0;
				return;
			}
			string text = Text;
			if (string.IsNullOrEmpty(text))
				text = "W";
			// The width limits wrapping, so longer text at a narrower width yields a taller node.
			Size size = TextRenderer.MeasureText(graphics, text, Font, new Size(width, 0), TextFormatFlags.WordBreak);
			height = size.Height;
		}

		void UpdateNode() {
			if (pocketTreeView != null && IsVisible)
				pocketTreeView.Invalidate();
		}

		public override string ToString() {
			// Null text shows as an empty string.
			return "PocketTreeNode: " + (text ?? string.Empty);
		}

		PocketTreeNodeCollection nodes;
		string text;
		PocketTreeView pocketTreeView;
		PocketTreeNode parent;
		int height;
		Rectangle bounds;
		Font font;
		Color backColor;
		Color foreColor;
		bool expanded;
		bool indent;
	}
}
