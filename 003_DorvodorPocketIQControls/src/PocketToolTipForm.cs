/*
 * A borderless tooltip window that does not become active shows a bold title above wrapped body
 * text. Both are capped at 80% of the working-area width, and the window sizes itself to fit them.
 * One Show overload places it at an offset from a control's client area, shifted back on screen if
 * it would overflow. Another centers it horizontally at a third of the screen height. A timer
 * hides it after a positive duration, and a click hides it at any time. Painting draws a gradient,
 * a border and both texts into an offscreen bitmap, then copies the clipped area to the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using Dorvodor.CE.Windows.Win32;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketToolTipForm : Form
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gap between the window edge and the content on all sides; PaddingTitle is the gap
		/// between the title and the body text.
		/// </summary>
		private const int PaddingBorder = 8;

		private const int PaddingTitle = 5;

		/// <summary>
		/// Fraction of the working-area width used as the maximum text width in both measuring and
		/// painting.
		/// </summary>
		private const float MaxWidthPercent = 0.8f;

		private Color borderColor = Color.Black;

		/// <summary>
		/// Title returns an empty string for null, but SetToolTipText and OnPaint read this field
		/// directly.
		/// </summary>
		private string title;

		private Font titleFont;

		/// <summary>
		/// Its Tick calls Hide. It is only started when the duration is positive, so a duration of
		/// 0 leaves the tooltip up until it is hidden or clicked.
		/// </summary>
		private System.Windows.Forms.Timer timer;

		#endregion

		#region Public methods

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

		private void InitializeComponent()
		{
			this.timer = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.TimerHandler);
			// 
			// PocketToolTipForm
			// 			
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Cornsilk;
			this.ClientSize = new System.Drawing.Size(100, 20);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Regular);
			this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PocketToolTipForm";
			this.Text = "ToolTip";
			this.ResumeLayout(false);
		}

		#endregion

		#region Constructors and Destructors

		public PocketToolTipForm()
		{
			InitializeComponent();
			titleFont = new Font("Tahoma", 26f, FontStyle.Bold);
			// Reading Handle creates the window now. WS_EX_NOACTIVATE keeps the tooltip from
			// becoming the active window when it is shown or clicked.
			Win32Window.UpdateWindowStyleExtended(Handle, 0, NativeMethods.WS_EX_NOACTIVATE | NativeMethods.WS_EX_NOANIMATION);
		}

		#endregion

		#region Properties

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; }
		}

		public string Title
		{
			get
			{
				if (title == null)
				{
					return string.Empty;
				}
				return title;
			}
			set { title = value; }
		}

		public Font TitleFont
		{
			get { return titleFont; }
			set { titleFont = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Keeps hue and brightness and divides saturation by 3, for example turning 0.9 into 0.3.
		/// The result is the pale start colour of the background gradient.
		/// </summary>
		private static Color GetLightenedColor(Color color)
		{
			ColorEx colorEx = ColorEx.FromColor(color);
			float hue = colorEx.GetHue();
			float sat = colorEx.GetSaturation() / 3;
			float bri = colorEx.GetBrightness();
			return ColorEx.FromAhsb(hue, sat, bri).ToColor();
		}

		/// <summary>
		/// Stops the timer first so a pending tick cannot fire after an explicit hide. This method
		/// hides Form.Hide rather than overriding it, so a call through a Form or Control reference
		/// skips the timer stop.
		/// </summary>
		public void Hide()
		{
			StopTimer();
			base.Hide();
		}

		/// <summary>
		/// Only moves the window left or up so its right and bottom edges fit inside the working
		/// area. For example, with a right edge of 240, X = 200 and width 100, X becomes 140.
		/// Overflow past the left or top edge is not corrected.
		/// </summary>
		private void Reposition()
		{
			Point location = Location;
			Screen screen = Screen.PrimaryScreen;
			if (this.Location.X + Size.Width > screen.WorkingArea.Right)
			{
				location.X = screen.WorkingArea.Right - Size.Width;
			}
			if (this.Location.Y + Size.Height > screen.WorkingArea.Bottom)
			{
				location.Y = screen.WorkingArea.Bottom - Size.Height;
			}
			Location = location;
		}

		/// <summary>
		/// The window size is the larger text width plus padding on both sides, and the title
		/// height plus PaddingTitle plus the body height plus padding above and below. For example,
		/// a 60×30 title and a 120×40 body give 136×91.
		/// </summary>
		private void SetToolTipText(string text)
		{
			this.Text = text;
			Graphics graphics = CreateGraphics();
			int maxWidth = (int)(Screen.PrimaryScreen.WorkingArea.Width * MaxWidthPercent);
			TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
			Size titleSize = TextRenderer.MeasureText(graphics, title, titleFont, new Size(maxWidth, 20), flags);
			Size textSize = TextRenderer.MeasureText(graphics, text, Font, new Size(maxWidth, 20), flags);
			int width = Math.Max(titleSize.Width, textSize.Width);
			Size = new Size(PaddingBorder + width + PaddingBorder,
							PaddingBorder + titleSize.Height + PaddingTitle + textSize.Height + PaddingBorder);
			graphics.Dispose();
		}

		private void SetTrackPosition(int pointX, int pointY)
		{
			Location = new Point(pointX, pointY);
		}

		/// <summary>
		/// Expects the caller to have set Location already; here the control is only null-checked.
		/// </summary>
		private void ShowToolTip(string text, Control control, int duration)
		{
			if (control == null)
				throw new ArgumentNullException("control");

			SetToolTipText(text);
			Reposition();
			Show();
			if (duration > 0)
			{
				StartTimer(duration);
			}
		}

		private void StartTimer(int interval)
		{
			timer.Interval = interval;
			timer.Enabled = true;
		}

		private void StopTimer()
		{
			timer.Enabled = false;
		}

		private void TimerHandler(object sender, EventArgs e)
		{
			Hide();
		}

		/// <summary>
		/// Shows with no timer, so the tooltip stays until it is hidden or clicked.
		/// </summary>
		public void Show(string text, Form control, int x, int y)
		{
			if (control == null)
				throw new ArgumentNullException("control");

			Rectangle clientRectangle = control.RectangleToScreen(control.ClientRectangle);
			int pointX = clientRectangle.Left + x;
			int pointY = clientRectangle.Top + y;
			SetTrackPosition(pointX, pointY);
			ShowToolTip(text, control, 0);
		}

		/// <summary>
		/// x and y are offsets from the top-left of the control's client area, converted to screen
		/// coordinates.
		/// </summary>
		public void Show(string text, Control control, int x, int y, int duration)
		{
			if (control == null)
				throw new ArgumentNullException("control");

			if (duration < 0)
				throw new ArgumentOutOfRangeException("duration");

			Rectangle clientRectangle = control.RectangleToScreen(control.ClientRectangle);
			int pointX = clientRectangle.Left + x;
			int pointY = clientRectangle.Top + y;
			SetTrackPosition(pointX, pointY);
			ShowToolTip(text, control, duration);
		}

		/// <summary>
		/// Uses the full screen bounds and skips Reposition. For example, a 240×320 screen and a
		/// 136×91 tooltip give x = 52 and y = 106 - 45 = 61.
		/// </summary>
		public void Show(string text, int duration)
		{
			if (duration < 0)
				throw new ArgumentOutOfRangeException("duration");

			SetToolTipText(text);
			int x = (Screen.PrimaryScreen.Bounds.Width - Width) / 2;
			int y = Screen.PrimaryScreen.Bounds.Height / 3 - Height / 2;
			Location = new Point(x, y);
			Show();
			if (duration > 0)
			{
				StartTimer(duration);
			}
		}

		#endregion

		#region Methods

		protected override void OnClick(EventArgs e)
		{
			Hide();
			base.OnClick(e);
		}

		/// <summary>
		/// Uses the same layout as SetToolTipText: the title at PaddingBorder and the body
		/// PaddingTitle below it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			using (Bitmap bitmap = new Bitmap(Width, Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.DrawGradient(ClientRectangle, GetLightenedColor(BackColor), BackColor, FillDirection.Left);
					using (Pen pen = new Pen(borderColor, 2))
					{
						// Inset by 1 with width and height reduced by 3, so the 2-pixel pen stays
						// inside the window.
						graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
					}
					int maxWidth = (int)(Screen.PrimaryScreen.WorkingArea.Width * MaxWidthPercent);
					TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
					Size titleSize = TextRenderer.MeasureText(graphics, title, titleFont, new Size(maxWidth, 0), flags);
					Rectangle titleRect = new Rectangle(PaddingBorder,
														PaddingBorder,
														titleSize.Width,
														titleSize.Height);
					TextRenderer.DrawText(graphics, title, titleFont, titleRect, ForeColor, flags);
					Size textSize = TextRenderer.MeasureText(graphics, Text, Font, new Size(maxWidth, 0), flags);
					Rectangle textRect = new Rectangle(PaddingBorder,
													   PaddingBorder + titleRect.Height + PaddingTitle,
													   textSize.Width,
													   textSize.Height);
					TextRenderer.DrawText(graphics, Text, Font, textRect, ForeColor, flags);

					e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Left empty because OnPaint's bitmap covers the whole client area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		#endregion
	}
}
