/*
 * Lets a control be painted by its parent instead of through its own window when that parent is a
 * PocketForm, PocketPanel or PocketView outside the designer. In that mode the native window stays
 * hidden and visibility is kept only in a field. Invalidate, Refresh and Update calls are passed
 * to the parent, with Invalidate covering this control's bounds, and Draw calls OnDraw while that
 * field is true. Under any other parent the calls go to the base Control as usual.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketControl : Control
	{
		private bool transparent;
		/// <summary>
		/// Visibility as callers see it; the base Visible only mirrors it when the parent does not
		/// draw this control.
		/// </summary>
		private bool visible;
		private Control parent;

		public PocketControl()
		{
			visible = base.Visible;
			base.Visible = false;
		}

		/// <summary>
		/// Bounds are in parent coordinates, for when the parent draws this control; otherwise the
		/// client rectangle starting at 0,0 is used.
		/// </summary>
		internal Rectangle DrawBounds
		{
			get
			{
				if (ParentSupportsTransparency)
				{
					return base.Bounds;
				}
				else
				{
					return base.ClientRectangle;
				}
			}
		}

		internal bool ParentSupportsTransparency
		{
			get
			{
				bool inDesigner = Site != null && Site.DesignMode;
				return !inDesigner && (Parent is PocketForm || Parent is PocketPanel || Parent is PocketView);
			}
		}

		public bool Transparent
		{
			get
			{
				return transparent;
			}
			set
			{
				if (transparent != value)
				{
					transparent = value;
					Invalidate();
				}
			}
		}

		public new bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				if (visible != value)
				{
					visible = value;
					if (ParentSupportsTransparency)
					{
						Invalidate();
					}
					else
					{
						base.Visible = value;
					}
				}
			}
		}

		public new void Invalidate()
		{
			if (ParentSupportsTransparency)
			{
				Parent.Invalidate(base.Bounds);
			}
			else
			{
				base.Invalidate();
			}
		}

		public new void Invalidate(Rectangle rectangle)
		{
			if (ParentSupportsTransparency)
			{
				Parent.Invalidate(rectangle);
			}
			else
			{
				base.Invalidate(rectangle);
			}
		}

		public override void Refresh()
		{
			if (ParentSupportsTransparency)
			{
				Parent.Refresh();
			}
			else
			{
				base.Refresh();
			}
		}

		public new void Update()
		{
			if (ParentSupportsTransparency)
			{
				Parent.Update();
			}
			else
			{
				base.Update();
			}
		}

		public virtual void OnDraw(Graphics graphics)
		{
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Invalidate();
			base.OnEnabledChanged(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Repaints the area on the old parent, since that parent may have painted this control
			// there.
			if (parent != null)
			{
				parent.Invalidate(base.Bounds);
			}
			parent = Parent;
			if (ParentSupportsTransparency)
			{
				base.Visible = false;
			}
			else
			{
				base.Visible = visible;
			}
			Invalidate();
			base.OnParentChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			Invalidate();
			base.OnResize(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		internal void Draw(Graphics graphics)
		{
			if (visible)
			{
				OnDraw(graphics);
			}
		}
	}
}
