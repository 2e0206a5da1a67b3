/*
 * Full-screen dialog that renders an HTML message in a SimpleBrowser, with up to three buttons
 * along the bottom; PocketForm's message box helpers drive it. The caller sets Caption,
 * MessageType, Html and Buttons before ShowDialog. Buttons decides which buttons are visible and
 * what text, DialogResult and style each carries. Caption and MessageType decide whether a header
 * strip is reserved above the browser. A button click copies that button's DialogResult into
 * MessageResult, which otherwise stays None. OnPaint draws the icon and caption off-screen, and
 * the browser is resized to fit between the header and the footer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.SimpleHtml;

namespace Dorvodor.PocketIQ.Controls
{
  public class PocketHtmlMessageBoxForm : PocketForm
  {
    #region Constructor

    public PocketHtmlMessageBoxForm()
    {
      InitializeComponent();

      // Replaces the designer's Arial 18 font. This is the Font that OnPaint uses to draw the
      // caption.
      this.Font = new Font("Tahoma", 40F, FontStyle.Bold);

      // Keeps the browser out of the tab order so keyboard focus moves only among the buttons.
      simpleBrowser.TabStop = false;

      // Localises control texts and the Strings resources only when a non-default culture is
      // active. Strings.Culture must be set before UpdateButtonDescriptions reads the button texts
      // from Strings below.
      if ( !IQ.Common.CustomResourceManager.Instance.IsDefaultCulture )
      {
        IQ.Common.CustomResourceManager.Instance.UpdateControls( this );
        Strings.Culture = IQ.Common.CustomResourceManager.Instance.Culture;
      }

      // The field is assigned directly and both updates run explicitly, because the Buttons setter
      // skips the refresh when the new value equals the current one.
      buttons = PocketMessageBoxButtons.OK;
      result = PocketDialogResult.None;
      type = PocketMessageBoxIcon.None;

      // Makes the dialog fill the screen. The resulting resize runs OnResize, which lays out the
      // buttons and the browser again.
      WindowState = FormWindowState.Maximized;

      UpdateButtonLocations();
      UpdateButtonDescriptions();
    }

    #endregion

    #region Properties
    /// <summary>
    /// A change re-runs both visibility and text updates; assigning the current value does nothing.
    /// </summary>
    public PocketMessageBoxButtons Buttons
    {
        get
        {
            return buttons;
        }
        set
        {
            if (buttons != value)
            {
                buttons = value;
                UpdateButtonLocations();
                UpdateButtonDescriptions();
            }
        }
    }

    /// <summary>
    /// Stored in the form's Text. A change resizes the browser, because an empty caption together
    /// with no icon removes the header strip, and then repaints the caption.
    /// </summary>
    public string Caption
    {
        get
        {
            return Text;
        }
        set
        {
            if (Text != value)
            {
                Text = value;
                UpdateWebBrowserBounds();
                Invalidate();
            }
        }
    }

    /// <summary>
    /// Write-only; the HTML goes straight to the browser.
    /// </summary>
    public string Html
    {
        set
        {
            simpleBrowser.Html = value;
        }
    }

    /// <summary>
    /// None until a button is clicked. It is set only by the three click handlers.
    /// </summary>
    public PocketDialogResult MessageResult
    {
        get
        {
            return result;
        }
    }

    /// <summary>
    /// A change can add or remove the icon and the header strip, so it resizes the browser and
    /// repaints.
    /// </summary>
    public PocketMessageBoxIcon MessageType
    {
        get
        {
            return type;
        }
        set
        {
            if (type != value)
            {
                type = value;
                UpdateWebBrowserBounds();
                Invalidate();
            }
        }
    }
    #endregion
    #region Members
    /// <summary>
    /// Icon edge in pixels. Together with Padding it fixes the header height at 16 + 64 + 16 = 96.
    /// </summary>
    private const int ImageSize = 64;
    private PocketMessageBoxButtons buttons;
    private PocketDialogResult result;
    private PocketMessageBoxIcon type;
    private int Padding = 16;
    /// <summary>
    /// Gap between the top of the buttons and the top of the footer strip.
    /// </summary>
    private int ButtonPadding = 10;
    #endregion

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private Dorvodor.PocketIQ.Controls.PocketButton pocketButton1;
    private Dorvodor.PocketIQ.Controls.PocketButton pocketButton2;
    private Dorvodor.PocketIQ.Controls.PocketButton pocketButton3;
    private SimpleBrowser simpleBrowser;

    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if ( components != null )
          components.Dispose();
      }

      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.pocketButton1 = new Dorvodor.PocketIQ.Controls.PocketButton();
      this.pocketButton2 = new Dorvodor.PocketIQ.Controls.PocketButton();
      this.pocketButton3 = new Dorvodor.PocketIQ.Controls.PocketButton();
      this.simpleBrowser = new SimpleBrowser();
      this.SuspendLayout();

      // Buttons
      this.pocketButton1.Anchor = ((AnchorStyles) ( ( AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right ) ));
      this.pocketButton1.Location = new System.Drawing.Point(484, 836);
      this.pocketButton1.Name = "pocketButton1";
      this.pocketButton1.Size = new System.Drawing.Size(226, 70);
      this.pocketButton1.TabIndex = 0;
      this.pocketButton1.Click += new System.EventHandler(this.pocketButton1_Click);
      this.pocketButton1.LostFocus += new System.EventHandler(this.pocketButton_LostFocus);

      this.pocketButton2.Anchor = ((AnchorStyles) ( ( AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right ) ));
      this.pocketButton2.Location = new System.Drawing.Point(247, 836);
      this.pocketButton2.Name = "pocketButton2";
      this.pocketButton2.Size = new System.Drawing.Size(226, 70);
      this.pocketButton2.TabIndex = 1;
      this.pocketButton2.Click += new System.EventHandler(this.pocketButton2_Click);
      this.pocketButton2.LostFocus += new System.EventHandler(this.pocketButton_LostFocus);

      this.pocketButton3.Anchor = ((AnchorStyles) ( ( AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right ) ));
      this.pocketButton3.Location = new System.Drawing.Point(10, 836);
      this.pocketButton3.Name = "pocketButton3";
      this.pocketButton3.Size = new System.Drawing.Size(226, 70);
      this.pocketButton3.TabIndex = 2;
      this.pocketButton3.Click += new System.EventHandler(this.pocketButton3_Click);
      this.pocketButton3.LostFocus += new System.EventHandler(this.pocketButton_LostFocus);

      // simpleBrowser
      this.simpleBrowser.Anchor = ((AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom ) ));
      this.simpleBrowser.Location = new System.Drawing.Point(0, 0);
      this.simpleBrowser.Name = "simpleBrowser";
      this.simpleBrowser.Size = new System.Drawing.Size(720, 819);
      this.simpleBrowser.TabIndex = 0;

      // PocketHtmlMessageBoxForm
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(720, 916);
      this.Controls.Add(this.simpleBrowser);
      this.Controls.Add(this.pocketButton3);
      this.Controls.Add(this.pocketButton2);
      this.Controls.Add(this.pocketButton1);
      this.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "PocketHtmlMessageBoxForm";
      this.ResumeLayout(false);
    }

    #endregion

    #region Rectangles
    /// <summary>
    /// Full-width strip from ButtonPadding above pocketButton1's top to the bottom of the client
    /// area. Example with the designer sizes: top = 836 - 10 = 826, height = 916 - 826 = 90.
    /// </summary>
    private Rectangle FooterBounds
    {
      get
      {
        int top = pocketButton1.Top - ButtonPadding;
        Rectangle bounds = ClientRectangle;
        return new Rectangle(bounds.X, top, ClientRectangle.Width, ClientRectangle.Bottom - top);
      }
    }

    /// <summary>
    /// Top strip of fixed height 96 that holds the icon and the caption, whatever the caption
    /// length.
    /// </summary>
    private Rectangle HeaderBounds
    {
      get
      {
        Rectangle bounds = ClientRectangle;
        return new Rectangle(bounds.X, ClientRectangle.Y, ClientRectangle.Width, Padding + ImageSize + Padding);
      }
    }
    #endregion

    #region Event overrides
    /// <summary>
    /// Composes the whole frame in an off-screen bitmap, then copies only the clip rectangle to the
    /// screen. The empty OnPaintBackground leaves all drawing to this method.
    /// </summary>
    protected override void OnPaint( PaintEventArgs e )
    {
      base.OnPaint( e );

      Rectangle bounds = ClientRectangle;
      Rectangle imageBounds = Rectangle.Empty;

      using ( Bitmap bitmap = new Bitmap( Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb ) )
      {
        using ( Graphics g = Graphics.FromImage( bitmap ) )
        {
          g.Clear( this.BackColor );

          // The icon is loaded from resources again on each paint. None and unknown types give
          // null, and no icon is drawn.
          PocketImage internalImage = GetInternalImage();
          if ( internalImage != null )
          {
            imageBounds = new Rectangle( bounds.X + Padding, bounds.Y + Padding, ImageSize, ImageSize );
            internalImage.Draw( g, imageBounds );
          }

          if ( Caption != String.Empty )
          {
            Rectangle bound = HeaderBounds;
            // The caption starts after the icon column even when no icon is drawn: x = 16 + 64 +
            // 16 = 96, with a height of 96 - 16 - 16 = 64, centred vertically.
            Rectangle textBounds = new Rectangle( bound.X + Padding + ImageSize + Padding,
                                                  bound.Y + Padding,
                                                  bound.Width - Padding - ImageSize - Padding,
                                                  bound.Height - Padding - Padding );

            using ( SolidBrush brush = new SolidBrush( this.ForeColor ) )
            {
              Dorvodor.CE.Windows.Forms.TextRenderer.DrawText( g, Caption, Font, textBounds, ForeColor, Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter );
            }
          }

          // Clears the footer behind the buttons to the back colour.
          using ( SolidBrush brush = new SolidBrush( this.BackColor ) )
          {
            g.FillRectangle( brush, FooterBounds );
          }

          e.Graphics.DrawImage( bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel );
        }
      }
    }

    /// <summary>
    /// Left empty because OnPaint clears the whole bitmap itself.
    /// </summary>
    protected override void OnPaintBackground( PaintEventArgs e )
    {
    }

    protected override void OnResize( System.EventArgs e )
    {
      base.OnResize( e );

      // The null check skips layout for resizes that arrive before InitializeComponent has created
      // the buttons.
      if ( pocketButton1 != null )
      {
        UpdateButtonLocations();
        UpdateWebBrowserBounds();
      }
    }
    #endregion

    #region Private
    /// <summary>
    /// Only shows or hides buttons; their positions come from the designer locations and anchors.
    /// pocketButton1 is the rightmost, so a lone OK button sits at the right. Unknown values hide
    /// all three.
    /// </summary>
    private void UpdateButtonLocations()
    {
      Rectangle bounds = ClientRectangle;

      switch ( buttons )
      {
        case PocketMessageBoxButtons.OK:
          {
            pocketButton3.Hide();
            pocketButton2.Hide();
            pocketButton1.Show();
            break;
          }
        case PocketMessageBoxButtons.OKCancel:
        case PocketMessageBoxButtons.YesNo:
        case PocketMessageBoxButtons.RetryCancel:
          {
            pocketButton3.Hide();
            pocketButton2.Show();
            pocketButton1.Show();
            break;
          }
        case PocketMessageBoxButtons.AbortRetryIgnore:
        case PocketMessageBoxButtons.YesNoCancel:
          {
            pocketButton3.Show();
            pocketButton2.Show();
            pocketButton1.Show();
            break;
          }
        default:
          {
            pocketButton3.Hide();
            pocketButton2.Hide();
            pocketButton1.Hide();
            break;
          }
      }
    }

    /// <summary>
    /// Assigns text, DialogResult and style for each button set, with pocketButton1 styled Default
    /// and the others Cancel. The OK case leaves buttons 2 and 3 untouched because they are hidden.
    /// Values not listed change nothing.
    /// </summary>
    private void UpdateButtonDescriptions()
    {
      switch ( buttons )
      {
        case PocketMessageBoxButtons.AbortRetryIgnore:
          {
            pocketButton1.Text = Strings.Abort;
            pocketButton2.Text = Strings.Retry;
            pocketButton3.Text = Strings.Ignore;

            pocketButton1.DialogResult = DialogResult.Abort;
            pocketButton2.DialogResult = DialogResult.Retry;
            pocketButton3.DialogResult = DialogResult.Ignore;

            pocketButton1.Style = PocketButtonStyle.Default;
            pocketButton2.Style = PocketButtonStyle.Cancel;
            pocketButton3.Style = PocketButtonStyle.Cancel;

            break;
          }
        case PocketMessageBoxButtons.OK:
          {
            pocketButton1.Text = Strings.OK;
            pocketButton1.DialogResult = DialogResult.OK;
            pocketButton1.Style = PocketButtonStyle.Default;
            break;
          }
        case PocketMessageBoxButtons.OKCancel:
          {
            pocketButton1.Text = Strings.OK;
            pocketButton2.Text = Strings.Cancel;

            pocketButton1.DialogResult = DialogResult.OK;
            pocketButton2.DialogResult = DialogResult.Cancel;

            pocketButton1.Style = PocketButtonStyle.Default;
            pocketButton2.Style = PocketButtonStyle.Cancel;
            break;
          }
        case PocketMessageBoxButtons.RetryCancel:
          {
            pocketButton1.Text = Strings.Retry;
            pocketButton2.Text = Strings.Cancel;

            pocketButton1.DialogResult = DialogResult.Retry;
            pocketButton2.DialogResult = DialogResult.Cancel;

            pocketButton1.Style = PocketButtonStyle.Default;
            pocketButton2.Style = PocketButtonStyle.Cancel;

            break;
          }
        case PocketMessageBoxButtons.YesNo:
          {
            pocketButton1.Text = Strings.Yes;
            pocketButton2.Text = Strings.No;

            pocketButton1.DialogResult = DialogResult.Yes;
            pocketButton2.DialogResult = DialogResult.No;

            pocketButton1.Style = PocketButtonStyle.Default;
            pocketButton2.Style = PocketButtonStyle.Cancel;

            break;
          }
        case PocketMessageBoxButtons.YesNoCancel:
          {
            pocketButton1.Text = Strings.Yes;
            pocketButton2.Text = Strings.No;
            pocketButton3.Text = Strings.Cancel;

            pocketButton1.DialogResult = DialogResult.Yes;
            pocketButton2.DialogResult = DialogResult.No;
            pocketButton3.DialogResult = DialogResult.Cancel;

            pocketButton1.Style = PocketButtonStyle.Default;
            pocketButton2.Style = PocketButtonStyle.Cancel;
            pocketButton3.Style = PocketButtonStyle.Cancel;

            break;
          }
      }
    }

    private PocketImage GetInternalImage()
    {
      switch ( type )
      {
        case PocketMessageBoxIcon.Information:
          return PocketImage.CreateFromResource( "Dorvodor.PocketIQ.Controls.Resources.Info__Blue.png" );

        case PocketMessageBoxIcon.Warning:
          return PocketImage.CreateFromResource( "Dorvodor.PocketIQ.Controls.Resources.Warning__Yellow.png" );

        case PocketMessageBoxIcon.Error:
          return PocketImage.CreateFromResource( "Dorvodor.PocketIQ.Controls.Resources.Stop__Red.png" );

        case PocketMessageBoxIcon.None:
          return null;

        case PocketMessageBoxIcon.Question:
          return PocketImage.CreateFromResource( "Dorvodor.PocketIQ.Controls.Resources.Help__Orange.png" );

        default:
          return null;
      }
    }

    /// <summary>
    /// Without a caption or an icon, the browser fills everything above the footer; otherwise it
    /// starts below the header. Example at 720x916 with a caption: y = 96, height = 916 - 96 - 90 =
    /// 730.
    /// </summary>
    private void UpdateWebBrowserBounds()
    {
      Rectangle clientBounds = ClientRectangle;

      if (Caption == String.Empty && MessageType == PocketMessageBoxIcon.None)
      {
          simpleBrowser.Bounds      = new Rectangle ( clientBounds.X,
                                                      clientBounds.Y,
                                                      clientBounds.Width,
                                                      clientBounds.Height - FooterBounds.Height );
      }
      else
      {
          Rectangle HotelFrame = HeaderBounds;
          simpleBrowser.Bounds     = new   Rectangle(clientBounds.X,
                                                     clientBounds.Y+HotelFrame.Height,
                                                     clientBounds.Width,
                                                     clientBounds.Height-HotelFrame.Height-FooterBounds.Height);

      }
    }
    #endregion

    #region Button click event handlers
    /// <summary>
    /// The cast maps by numeric value, so PocketDialogResult members must share DialogResult's
    /// values for the helpers' comparisons to hold.
    /// </summary>
    private void pocketButton1_Click(object sender, System.EventArgs e)
    {
      result = (PocketDialogResult)pocketButton1.DialogResult;
    }

    private void pocketButton2_Click(object sender, System.EventArgs e)
    {
      result = (PocketDialogResult)pocketButton2.DialogResult;
    }

    private void pocketButton3_Click(object sender, System.EventArgs e)
    {
      result = (PocketDialogResult)pocketButton3.DialogResult;
    }
    /// <summary>
    /// If focus leaves a button for the browser, it is pulled back to pocketButton1 so the browser
    /// does not keep keyboard focus.
    /// </summary>
    private void pocketButton_LostFocus(object sender, System.EventArgs e)
    {
      if (simpleBrowser.Focused)
      {
        pocketButton1.Focus();
      }
    }
  }
  #endregion
}
