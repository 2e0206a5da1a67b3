/*
 * Draws a non-focusable alert panel: a two-pixel border, an exclamation image at each side, and a
 * title above a message, both word-wrapped and centred as one block inside an inner text area. The
 * Title and Text setters, and switching AutoSizeHeight on, re-measure both strings with the same
 * flags OnPaint uses and refit Height to them. OnResize keeps Height at least 40 and remembers the
 * last manual size, so switching AutoSizeHeight off restores it. Outside design mode, painting
 * goes through an off-screen bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Dorvodor.PocketIQ.Controls.Properties;

using Dorvodor.CE.Windows.Forms;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;


namespace Dorvodor.PocketIQ.Controls
{
  public class PocketAlert : Control
  {

#region Constructors

    public PocketAlert()
		{
      InitializeComponent();
			autoSizeHeight = false;
			exclamation = Resources.Exclamation;
			titleFont = PocketIq2Style.HeadingFont;
			Font = PocketIq2Style.HeadingFont;
			// Takes the alert out of the tab order, so tabbing skips it.
			TabStop = false;
		}

#endregion

#region Public Properties

    public bool AutoSizeHeight
    {
      get
      {
        return autoSizeHeight;
      }

      set
      {
        if (autoSizeHeight != value)
        {
          // The size is saved when auto-sizing switches on and put back when it switches off, so
          // fitted heights never replace the manual size.
          autoSizeHeight = value;

          // save
          if (autoSizeHeight)
            originalSize = Size;
          else
            Size = originalSize;

          if (autoSizeHeight)
            AutoAdjustHeight();

          Invalidate();
        }
      }
    }

    /// <summary>
    /// The getter returns white and ForeColor returns red whatever was assigned; OnPaint reads
    /// these getters, so the alert paints white with red border and text.
    /// </summary>
    public override Color BackColor
    {
      get { return Color.White; }

      set
      {
        base.BackColor = value;
      }

    }

    public override Font Font
    {
      get { return base.Font; }

      set
      {
        base.Font = value;
      }

    }

    public override Color ForeColor
    {
      get { return Color.Red; }

      set
      {
        base.ForeColor = value;
      }
    }

    public override string Text
    {
      get { return base.Text; }

      set
      {
        if (base.Text != value)
        {
          base.Text = value;
          // adjust if autosizing
          if (autoSizeHeight)
          {
            AutoAdjustHeight();
          }
          Invalidate();
        }
      }
    }

    public string Title
    {
      get { return titleText; }

      set
      {
        if (titleText != value)
        {
          titleText = value;
          // adjust if autosizing
          if (autoSizeHeight)
          {
            AutoAdjustHeight();
          }
          Invalidate();
        }
      }
    }

#endregion

    protected override void OnPaint(PaintEventArgs e)
    {
      using (Bitmap backBuffer = new Bitmap(Width, Height))
      {
        using (Graphics backgraphics = Graphics.FromImage(backBuffer))
        {
          Graphics gfx = e.Graphics;
          // In design mode drawing goes straight to the designer's Graphics; otherwise it goes to
          // the bitmap, which is copied to the screen at the end.
          if (Site == null || !Site.DesignMode)
            gfx = backgraphics;
          gfx.Clear(BackColor);

          // draw my border
          using (Pen pen = new Pen(ForeColor, 2))
          {
            // A 2-pixel pen is centred on its path, so a rectangle at 1,1 of Width-3 by Height-3
            // keeps the whole stroke inside the control.
            gfx.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
          }

          // draw the title text above the main text centered, with exclamations on each side,
          gfx.DrawImage(exclamation, LeftExclamationBounds.X, LeftExclamationBounds.Y);
          gfx.DrawImage(exclamation, RightExclamationBounds.X, RightExclamationBounds.Y);

          Rectangle textBounds = TextBounds;
          Size maxSize = new Size(textBounds.Width, textBounds.Height);

          Size titleMeasureSize = TextRenderer.MeasureText(gfx, titleText, titleFont, maxSize,
              TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
          Size messageMeasureSize = TextRenderer.MeasureText(gfx, Text, Font, maxSize,
              TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);

          // The 10-pixel gap counts only when both strings take up height, so a lone title or
          // message is centred by itself.
          int totalTextHeight = titleMeasureSize.Height + messageMeasureSize.Height;
          if (titleMeasureSize.Height > 0 && messageMeasureSize.Height > 0)
            totalTextHeight += TitleSpacing;

          // Example: a text area at Y=10, 40 high, with title and message each 14 high gives 38 in
          // total, so the title starts at 11 and the message at 11+14+10 = 35.
          int centeredStartingY = textBounds.Y + (textBounds.Height - totalTextHeight) / 2;
          int messageStartingY = centeredStartingY + titleMeasureSize.Height;
          if (titleMeasureSize.Height > 0 && messageMeasureSize.Height > 0)
            messageStartingY += TitleSpacing;

          Rectangle titleRect = new Rectangle(textBounds.X, centeredStartingY,
            textBounds.Width, titleMeasureSize.Height);
          Rectangle textRect = new Rectangle(textBounds.X, messageStartingY,
            textBounds.Width, messageMeasureSize.Height);


          TextRenderer.DrawText(gfx, titleText, titleFont, titleRect, ForeColor,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);

          TextRenderer.DrawText(gfx, Text, Font, textRect, ForeColor,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
            | TextFormatFlags.WordBreak);

          // draw my back buffer to the screen
          e.Graphics.DrawImage(backBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
        }
      }
      base.OnPaint(e);
    }

    /// <summary>
    /// Left empty so no background is erased before painting; OnPaint fills the whole surface with
    /// BackColor itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // Applies to every resize, including heights set by AutoAdjustHeight.
      if (Height < MinimumHeight)
        Height = MinimumHeight;
      // Only sizes set while auto-sizing is off are remembered for restoring.
      if (!autoSizeHeight)
        originalSize = Size;
    }

    protected override void OnTextChanged(EventArgs e)
    {
      base.OnTextChanged(e);
      Invalidate();
    }

    #region Private Methods

    /// <summary>
    /// Measures as OnPaint does, then sets Height to the text height plus the vertical margin
    /// outside TextBounds (20 pixels), so 38 pixels of text gives 58. When both strings measure
    /// zero high, Height stays as it is.
    /// </summary>
    private void AutoAdjustHeight()
    {
      Graphics graphics = CreateGraphics();
      Rectangle textBounds = TextBounds;

      Size maxSize = new Size(textBounds.Width, textBounds.Height);

      Size titleMeasureSize = TextRenderer.MeasureText(graphics, titleText, titleFont, maxSize,
          TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
      Size messageMeasureSize = TextRenderer.MeasureText(graphics, Text, Font, maxSize,
          TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);

      int totalTextHeight = titleMeasureSize.Height + messageMeasureSize.Height;
      if (messageMeasureSize.Height > 0 && titleMeasureSize.Height > 0)
        totalTextHeight += TitleSpacing;
      if (totalTextHeight > 0)
        Height = totalTextHeight + (Height - textBounds.Height);
    }

    #endregion

    #region Constants

    private const int MinimumHeight = 40;
    private const int TitleSpacing = 10;

    #endregion

    #region Fields

    private bool autoSizeHeight;
    private Size originalSize;
    private Image exclamation;

    private string titleText;
    private Font titleFont;

    private IContainer components;

    #endregion

    #region Private Properties

    private Rectangle LeftExclamationBounds
    {
      // 10 pixels in from the left edge and centred vertically; RightExclamationBounds mirrors it
      // 10 pixels in from the right edge.
      get { return new Rectangle(ClientRectangle.X + TitleSpacing,
        ClientRectangle.Y + (ClientRectangle.Height - exclamation.Height) / 2,
        exclamation.Width, exclamation.Height); }
    }

    private Rectangle RightExclamationBounds
    {
      get { return new Rectangle(ClientRectangle.Width - TitleSpacing - exclamation.Width,
        ClientRectangle.Y + (ClientRectangle.Height - exclamation.Height) / 2,
        exclamation.Width, exclamation.Height); }
    }

    private Rectangle TextBounds
    {
      get
      {
        Rectangle textBounds = ClientRectangle;
        // Shrinks each side by 50 horizontally and 10 vertically, leaving room for the images; a
        // 240 by 80 client area gives 140 by 60 at (50, 10).
        textBounds.Inflate(-50, -10);
        return textBounds;
      }
    }

#endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Disposes the exclamation image fetched in the constructor.
        exclamation.Dispose();
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

    #endregion
  }
}
