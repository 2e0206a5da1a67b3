/*
 * Provides a four-part IPv4 address entry control made of four borderless text boxes separated by
 * three dot labels. Keystrokes in each box are forwarded to the outer control's key events first,
 * then used to filter input and move focus between boxes. The Text property joins and splits the
 * boxes' contents. AdjustControls measures the font, lays out the children and fixes the control's
 * size, which OnResize then enforces. Every text change raises FieldChanged with a 1-based section
 * number and its numeric value.
 */
using System;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Win32;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketIPAddressBox : Control
	{
		#region Private Fields

		private IContainer components;
		private List<TextBoxEx> sections;
		private List<Label> dots;
		/// <summary>
		/// Stays Empty until the first AdjustControls call, so OnResize leaves the size alone
		/// during construction.
		/// </summary>
		private Size adjustedSize;

		#endregion

		#region Public Properties

		/// <summary>
		/// The setter pushes the font to every child and re-runs the layout, because box widths are
		/// measured from the font.
		/// </summary>
		public override Font Font 
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				foreach(TextBoxEx tb in sections) tb.Font = Font;
				foreach(Label l in dots) l.Font = Font;
				AdjustControls();
			}
		}

		public IPAddress IPAddress 
		{
			get { return string.IsNullOrEmpty(Text) ? null : IPAddress.Parse(Text); }
		}

		public override string Text 
		{
			get 
			{
				if(string
					.IsNullOrEmpty(sections[0].Text) && 
					string.IsNullOrEmpty(sections[1].Text) && 
					string.IsNullOrEmpty(sections[2].Text) && 
					string.IsNullOrEmpty(sections[3].Text)) return string.Empty; 
				return string.Format("{0}.{1}.{2}.{3}",
					string.IsNullOrEmpty(sections[0].Text) ? "0" : sections[0].Text,
					string.IsNullOrEmpty(sections[1].Text) ? "0" : sections[1].Text,
					string.IsNullOrEmpty(sections[2].Text) ? "0" : sections[2].Text,
					string.IsNullOrEmpty(sections[3].Text) ? "0" : sections[3].Text);
			}
			set 
			{
				if(string.IsNullOrEmpty(value))
				{
					sections[0].Text = string.Empty;
					sections[1].Text = string.Empty;
					sections[2].Text = string.Empty;
					sections[3].Text = string.Empty;
					return;
				}
				IPAddress ip = IPAddress.None;
				if(Site == null || Site.DesignMode)
				{
					try { ip = IPAddress.Parse(value); } 
					catch(FormatException) {}
				}
				else ip = IPAddress.Parse(value);
				byte[] bytes = ip.GetAddressBytes();
				sections[0].Text = bytes[0].ToString();
				sections[1].Text = bytes[1].ToString();
				sections[2].Text = bytes[2].ToString();
				sections[3].Text = bytes[3].ToString();
			}
		}
		#endregion

		#region Constructors

		public PocketIPAddressBox()
		{
			InitializeComponent();
			sections = new List<TextBoxEx>(4);
			dots = new List<Label>(3);
			adjustedSize = Size.Empty;
			// Assigned on base so the overriding setter does not run AdjustControls while the
			// lists are still empty.
			base.Font = PocketIq2Style.DefaultFont;

			for(int i = 0; i < 4; i++)
			{
				TextBoxEx item = new TextBoxEx();
				item.BorderStyle = BorderStyle.None;
				item.Font = Font;
				item.MaxLength = 3;
				// The boxes are not tab stops, so tabbing stops on the outer control, and
				// OnGotFocus passes focus to the first box.
				item.TabStop = false;
				item.TextAlign = HorizontalAlignment.Center;
				item.Click += new EventHandler(tb_Click);
				item.KeyDown += new KeyEventHandler(tb_KeyDown);
				item.KeyPress += new KeyPressEventHandler(tb_KeyPress);
				item.KeyUp += new KeyEventHandler(tb_KeyUp);
				item.TextChanged += new EventHandler(tb_TextChanged);
				sections.Add(item);
				Controls.Add(item);
			}

			for(int i = 0; i < 3; i++)
			{
				Label lItem = new Label();
				lItem.Font = Font;
				lItem.Text = ".";
				dots.Add(lItem);
				Controls.Add(lItem);
			}

			// Must run after all seven children exist, since it indexes both lists directly.
			AdjustControls();
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				foreach(TextBoxEx tb in sections) tb.Dispose();
				foreach(Label l in dots) l.Dispose();
			}
			if(disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Event Handlers

		#region FieldChanged Event

		private FieldChangedEventHandler fieldChanged;
		public event FieldChangedEventHandler FieldChanged 
		{
			add { fieldChanged += value; }
			remove { fieldChanged -= value; }
		}

		protected virtual void OnFieldChanged(FieldChangedEventArgs e) 
		{
			if(fieldChanged != null) fieldChanged(this, e);
		}

		#endregion

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			// Clears any leftover selections so that only the first box, with all its text
			// selected, shows one.
			foreach(TextBoxEx tb in sections)
			{
				tb.SelectionLength = 0;
				tb.SelectionStart = 0;
			}

			sections[0].Focus();
			sections[0].SelectionStart = 0;
			sections[0].SelectionLength = sections[0].TextLength;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			Win32Window.UpdateWindowStyle(Handle, 0, 0x00800000);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// Snaps any outside resize back to the size computed by AdjustControls.
			if(adjustedSize != Size.Empty)
			{
				if(Width != adjustedSize.Width) Width = adjustedSize.Width;
				if(Height != adjustedSize.Height) Height = adjustedSize.Height;
			}
		}

		#endregion

		#region Private Methods

		private void AdjustControls()
		{
			Graphics g = CreateGraphics();
			// "888" sets the width of a three-digit box; each dot label gets one extra pixel
			// beyond the measured width of ".".
			SizeF stringSize = g.MeasureString("888", Font);
			SizeF dotSize = g.MeasureString(".", Font);

			sections[0].Width = (int)stringSize.Width;
			sections[1].Width = (int)stringSize.Width;
			sections[2].Width = (int)stringSize.Width;
			sections[3].Width = (int)stringSize.Width;

			dots[0].Width = (int)dotSize.Width + 1;
			dots[1].Width = (int)dotSize.Width + 1;
			dots[2].Width = (int)dotSize.Width + 1;

			// Children are placed left to right from x = 3 with one-pixel gaps, and the control is
			// sized to the last box's right edge plus 3 and the box height plus 4.
			sections[0].Location = new Point(3, 1);
			dots[0].Location = new Point(sections[0].Right + 1, 1);

			sections[1].Location = new Point(dots[0].Right + 1, 1);
			dots[1].Location = new Point(sections[1].Right + 1, 1);

			sections[2].Location = new Point(dots[1].Right + 1, 1);
			dots[2].Location = new Point(sections[2].Right + 1, 1);
			
			sections[3].Location = new Point(dots[2].Right + 1, 1);

			adjustedSize = new Size(sections[3].Right + 3, sections[0].Height + 4);
			Width = adjustedSize.Width;
			Height = adjustedSize.Height;

			foreach(Label l in dots) l.Height = Height;
		}

		private TextBoxEx GetFocusedSection()
		{
			foreach(TextBoxEx tb in sections)
				if(tb.Focused) return tb;
			return null;
		}

		#region Event Handlers

		private void tb_Click(object sender, EventArgs e)
		{
			this.OnClick(e);
		}

		private void tb_KeyDown(object sender, KeyEventArgs e)
		{
			// The outer KeyDown runs first, so a subscriber that sets Handled stops the navigation
			// below.
			this.OnKeyDown(e);

			if(!e.Handled)
			{
				TextBoxEx tb = (TextBoxEx)sender;
				switch(e.KeyCode)
				{
					case Keys.Up:
					case Keys.Left:
						// Left or Up with the caret at the start jumps to the end of the previous
						// box; Right or Down at the end jumps to the start of the next.
						if(tb.SelectionStart == 0 && tb != sections[0])
						{
							TextBoxEx sel = GetFocusedSection();
							if(sel != null)
							{
								int idx = this.sections.IndexOf(sel);
								TextBoxEx nextTb = this.sections[idx - 1];
								nextTb.SelectionStart = nextTb.TextLength;
								nextTb.Focus();
							}
						}
						break;

					case Keys.Down:
					case Keys.Right:
						if(tb.SelectionStart == tb.TextLength && tb != sections[3])
						{
							TextBoxEx sel = GetFocusedSection();
							if(sel != null)
							{
								int idx = this.sections.IndexOf(sel);
								TextBoxEx nextTb = this.sections[idx + 1];
								nextTb.SelectionStart = 0;
								nextTb.Focus();
							}
						}
						break;
				}
			}
		}

		private void tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);

			if(!e.Handled)
			{
				TextBoxEx tb = (TextBoxEx)sender;
				TextBoxEx sel = null;
				int idx;
				TextBoxEx nextTb;

				switch(e.KeyChar)
				{
					// Backspace at the very start of any box but the first deletes the last
					// character of the previous box and moves focus there.
					case (char)8: 
						if(tb.SelectionStart == 0 && tb.SelectionLength == 0 && tb != sections[0])
						{
							sel = GetFocusedSection();
							if(sel != null)
							{
								idx = this.sections.IndexOf(sel);
								nextTb = this.sections[idx - 1];
								if(nextTb.TextLength > 0)
									nextTb.Text = nextTb.Text.Substring(0, nextTb.TextLength -1);
								nextTb.SelectionStart = nextTb.TextLength;
								nextTb.Focus();
							}
							return;
						}
						break;

					// A typed dot is consumed and moves focus forward to the next control,
					// selecting all of its text.
					case '.':
						SelectNextControl(tb, true, false, false, false);

						sel = GetFocusedSection();
						if(sel != null)
						{
							sel.SelectionStart = 0;
							sel.SelectionLength = sel.TextLength;
						}

						e.Handled = true;

						return;
					default:
						if(char.IsDigit(e.KeyChar)) 
						{
							// When a box holds two digits, nothing is selected and it is not the
							// last box, a further digit also advances focus to the next box. Every
							// non-digit that reaches this branch is discarded.
							if(tb.SelectionLength == 0 && tb.TextLength == 2 && tb != sections[3])
							{
								SelectNextControl(tb, true, false, false, false);

								sel = GetFocusedSection();
								if(sel != null)
								{
									sel.SelectionStart = 0;
									sel.SelectionLength = sel.TextLength;
								}
							}
						}
						else
						{
							e.Handled = true;
						}
						break;
				}

			}
		}

		private void tb_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void tb_TextChanged(object sender, EventArgs e)
		{
			TextBoxEx tb = (TextBoxEx)sender;
			int section = sections.IndexOf(tb) + 1;
			int value = string.IsNullOrEmpty(tb.Text) ? 0 : int.Parse(tb.Text);
			// FieldChanged fires before the range check, so "300" is reported as 300, and then
			// clearing the box reports 0.
			OnFieldChanged(new FieldChangedEventArgs(section, value));
			if(value > 255)
			{
				tb.Text = string.Empty;
				tb.Focus();
			}
		}

		#endregion

		#region Font Serialization

		private void ResetFont() 
		{ 
			Font = PocketIq2Style.DefaultFont; 
		}

		/// <summary>
		/// Follows the designer naming convention, so the font is stored only when it differs from
		/// PocketIq2Style.DefaultFont.
		/// </summary>
		private bool ShouldSerializeFont() 
		{ 
			return !Font.Equals(PocketIq2Style.DefaultFont); 
		}

		#endregion
		
		private void InitializeComponent()
		{
			SuspendLayout();

			BackColor = System.Drawing.SystemColors.Window;

			ResumeLayout(false);
		}

		#endregion
	}
}
