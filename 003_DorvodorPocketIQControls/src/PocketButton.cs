using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// A button styled for Pocket iQ.
    /// </summary>
    public class PocketButton : Control
    {
        /// <summary>
        /// LeftArrowIndent is a fixed indent of 5 pixels.
        /// </summary>
        private const int LeftArrowIndent = 5;

        #region Fields
        private IContainer components;
        private bool isPressed;
        private DialogResult dialogResult;
        private PocketButtonStyle style;
        private Bitmap image;
        private ContentAlignmentEx imageAlign;
        private ContentAlignmentEx textAlign;
        private TextImageRelation textImageRelation;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PocketButton"/> class.
        /// </summary>
        public PocketButton()
        {
            InitializeComponent();

            // These defaults must match the values used by the Reset and ShouldSerialize methods
            // below. Otherwise the designer writes default values or drops real ones.
            dialogResult = DialogResult.None;
            style = PocketButtonStyle.Default;
            imageAlign = ContentAlignmentEx.MiddleCenter;
            textAlign = ContentAlignmentEx.MiddleCenter;
            textImageRelation = TextImageRelation.Overlay;

            // This replaces the font set in InitializeComponent. ResetFont and ShouldSerializeFont
            // use this same default.
            Font = PocketIq2Style.ButtonFont;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the dialog result for the <see cref="PocketButton"/> control.
        /// </summary>
        /// <value>A value of <see cref="DialogResult"/> directives containing the dialog result.</value>
        public DialogResult DialogResult
        {
            // A Cancel-style button always reports Cancel here, whatever is stored. The stored
            // value is kept and is reported again once the style changes.
            get { return (Style == PocketButtonStyle.Cancel ? DialogResult.Cancel : dialogResult); }
            set { dialogResult = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="PocketButtonStyle"/> for the button.
        /// </summary>
        /// <value>A value of <see cref="PocketButtonStyle"/> directives containing the style.</value>
        public PocketButtonStyle Style
        {
            get { return style; }

            set
            {
                if (style != value)
                {
                    style = value;
                    // The window region depends on the style, so it is rebuilt before the repaint.
                    UpdateRegion();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PocketImage"/> that appears inside the <see cref="PocketButton"/>.
        /// </summary>
        /// <value>A <see cref="PocketImage"/> that appears inside the button.</value>
        [Obsolete("PocketImages don't draw properly on Pocket iQ 2. Use the Image property instead.")]
        public PocketImage PocketImage { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="System.Drawing.Image"/> that appears inside the <see cref="PocketButton"/>.
        /// </summary>
        /// <value>A <see cref="System.Drawing.Image"/> that appears inside the button.</value>
        public Bitmap Image
        {
            get { return image; }

            set
            {
                if (image != value)
                {
                    image = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the alignment of the button's image relative to its bounds.
        /// </summary>
        /// <value>A value of <see cref="ContentAlignmentEx"/> that contains the image alignment for the button.</value>
        public ContentAlignmentEx ImageAlign
        {
            get { return imageAlign; }

            set
            {
                if (imageAlign != value)
                {
                    imageAlign = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the alignment of the button's text relative to its bounds.
        /// </summary>
        /// <value>A value of <see cref="ContentAlignmentEx"/> that contains the text alignment for the button.</value>
        public ContentAlignmentEx TextAlign
        {
            get { return textAlign; }

            set
            {
                if (textAlign != value)
                {
                    textAlign = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the layout relationship between the button's text and image.
        /// </summary>
        /// <value>A value of <see cref="TextImageRelation"/> that contains the layout relation between text and image for the button.</value>
        public TextImageRelation TextImageRelation
        {
            get { return textImageRelation; }

            set
            {
                if (textImageRelation != value)
                {
                    textImageRelation = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the <see cref="ButtonState"/> for the control.
        /// </summary>
        /// <value>A combination of the values of <see cref="ButtonState"/>.</value>
        private ButtonState ButtonState
        {
            get
            {
                var state = ButtonState.Normal;
                // Disabled and Pressed can both be set at once. The renderer draws Disabled in its
                // colors in that case.
                if (!Enabled) state |= ButtonState.Disabled;
                if (isPressed) state |= ButtonState.Pressed;
                return state;
            }
        }

        /// <summary>
        /// Gets the color of the button fill based on its style.
        /// </summary>
        /// <value>A <see cref="Color"/> used to fill the button.</value>
        private Color ButtonColor
        {
            get
            {
                switch (style)
                {
                    // Only Custom and unknown styles use BackColor. The other styles ignore it.
                    case PocketButtonStyle.Default: return PocketIq2Style.Highlight;
                    case PocketButtonStyle.Accept: return Color.Green;
                    case PocketButtonStyle.Cancel: return Color.Red;
                    case PocketButtonStyle.Custom: return BackColor;
                    default: return BackColor;
                }
            }
        }

        /// <summary>
        /// Gets the text color of the buttons based on its style.
        /// </summary>
        /// <value>A <see cref="Color"/> used as the text color of the button.</value>
        private Color TextColor
        {
            get
            {
                switch (style)
                {
                    // Only Custom and unknown styles use ForeColor. The other styles always draw
                    // white text.
                    case PocketButtonStyle.Default:
                    case PocketButtonStyle.Accept:
                    case PocketButtonStyle.Cancel: return Color.White;
                    case PocketButtonStyle.Custom: return ForeColor;
                    default: return ForeColor;
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the <see cref="Control.Click"/> event of the button and shows the button's
        /// appearance in its pressed state for a set amount of time.
        /// </summary>
        /// <param name="duration">The number of milliseconds the button should remain pressed.</param>
        public void PerformAnimatedClick(int duration)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            OnMouseDown(args);
            // Thread.Sleep blocks the UI thread, and no paint messages are handled during it. The
            // pressed look must be flushed to the screen first.
            Update();
            Thread.Sleep(duration);
            // Click is raised while the button still looks pressed. The release follows, the same
            // order as the Enter key path.
            OnClick(EventArgs.Empty);
            OnMouseUp(args);
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event of the button.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Shows the button's appearance in its pressed state.
        /// </summary>
        /// <param name="focus">True to focus the button at the same time, false otherwise.</param>
        public void PerformPress(bool focus)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            OnMouseDown(args);
        }

        /// <summary>
        /// Shows the button's appearance in its un-pressed state.
        /// </summary>
        public void PerformUnpress()
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            OnMouseUp(args);
        }
        #endregion

        #region Control Overrides
        /// <summary>
        /// Raises the <see cref="Control.Click"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnClick(EventArgs e)
        {
            // The DialogResult property is tested and copied, not the stored field. This runs
            // before base.OnClick, so Click handlers see the form's DialogResult already set. The
            // cast requires the top-level control to be a Form.
            if (DialogResult != DialogResult.None)
            {
                var topControl = TopLevelControl;
                if (topControl != null && topControl.Handle != IntPtr.Zero)
                {
                    ((Form)topControl).DialogResult = DialogResult;
                }
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.DoubleClick"/> event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            // A double tap raises Click instead of DoubleClick, so each quick tap still counts as
            // a click. This calls the base directly, so the dialog result step in OnClick does not
            // run for it.
            base.OnClick(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.EnabledChanged"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.GotFocus"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            // The clipped-corner region is reapplied each time the button gains focus, so a lost
            // region is restored.
            UpdateRegion();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.KeyDown"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) PerformPress(true);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.KeyUp"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // The click fires only if the button is still pressed. A lost focus or a mouse-up
            // between the key-down and the key-up clears isPressed, and then Enter does nothing.
            if (e.KeyCode == Keys.Enter && isPressed)
            {
                PerformClick();
                PerformUnpress();
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.LostFocus"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // This clears the press so a later Enter key-up cannot click, and the button is not
            // left drawn pressed.
            isPressed = false;
            UpdateRegion();

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isPressed = true;
                // Focus is taken before the refresh, so the focus ring and the pressed look appear
                // in the same paint.
                if (!Focused) Focus();
                // Refresh paints at once, not deferred, so the pressed state shows even if the
                // caller blocks next.
                Refresh();
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The release of any mouse button clears the pressed state, while only the left button
            // sets it.
            isPressed = false;
            Invalidate();

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.Paint"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            PocketButtonRenderer.DrawButton(e.Graphics, ClientRectangle, Text, Font, GetTextFormatFlags(), image, imageAlign, textImageRelation, Focused, ButtonState, ButtonColor, TextColor);
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the background of the control.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The whole client area is cleared with BackColor. The corner pixels fall outside the
            // window region.
            e.Graphics.Clear(BackColor);
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.Resize"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The region is rebuilt from the ClientRectangle after the base resize handling.
            UpdateRegion();
        }

        /// <summary>
        /// Raises the <see cref="Control.TextChanged"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets a set of <see cref="TextFormatFlags"/> flags from the text alignment value.
        /// </summary>
        /// <returns>The equivalent of the text alignment value.</returns>
        private TextFormatFlags GetTextFormatFlags()
        {
            // WordBreak is always set, so long text wraps. An unlisted alignment adds no flags,
            // which gives top-left placement.
            var flags = TextFormatFlags.WordBreak;

            switch (textAlign)
            {
                case ContentAlignmentEx.BottomLeft: flags |= TextFormatFlags.Left | TextFormatFlags.Bottom; break;
                case ContentAlignmentEx.BottomRight: flags |= TextFormatFlags.Right | TextFormatFlags.Bottom; break;
                case ContentAlignmentEx.BottomCenter: flags |= TextFormatFlags.Center | TextFormatFlags.Bottom; break;
                case ContentAlignmentEx.MiddleLeft: flags |= TextFormatFlags.Left | TextFormatFlags.VerticalCenter; break;
                case ContentAlignmentEx.MiddleRight: flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter; break;
                case ContentAlignmentEx.MiddleCenter: flags |= TextFormatFlags.Center | TextFormatFlags.VerticalCenter; break;
                case ContentAlignmentEx.TopLeft: flags |= TextFormatFlags.Left | TextFormatFlags.Top; break;
                case ContentAlignmentEx.TopRight: flags |= TextFormatFlags.Right | TextFormatFlags.Top; break;
                case ContentAlignmentEx.TopCenter: flags |= TextFormatFlags.Center | TextFormatFlags.Top; break;
            }

            return flags;
        }

        /// <summary>
        /// Updates the button's region.
        /// </summary>
        private void UpdateRegion()
        {
            // Every defined style gets the clipped-corner region. Any other value leaves the
            // current region as it is.
            switch (style)
            {
                case PocketButtonStyle.Default:
                case PocketButtonStyle.Accept:
                case PocketButtonStyle.Cancel:
                case PocketButtonStyle.Custom:
                    PocketButtonRenderer.ApplyButtonRegion(this);
                    break;
            }
        }

        /// <summary>
        /// The designer finds these Reset and ShouldSerialize pairs by name, so the property names
        /// must stay the same.
        /// </summary>
        private void ResetDialogResult()
        {
            DialogResult = DialogResult.None;
        }

        private bool ShouldSerializeDialogResult()
        {
            return dialogResult != DialogResult.None;
        }

        private void ResetFont()
        {
            Font = PocketIq2Style.ButtonFont;
        }

        private bool ShouldSerializeFont()
        {
            // The font is compared by value, so an equal font created elsewhere also counts as the
            // default.
            return !Font.Equals(PocketIq2Style.ButtonFont);
        }

        private void ResetImage()
        {
            Image = null;
        }

        private bool ShouldSerializeImage()
        {
            return image != null;
        }

        private void ResetImageAlign()
        {
            ImageAlign = ContentAlignmentEx.MiddleCenter;
        }

        private bool ShouldSerializeImageAlign()
        {
            return imageAlign != ContentAlignmentEx.MiddleCenter;
        }

        private void ResetStyle()
        {
            Style = PocketButtonStyle.Default;
        }

        private bool ShouldSerializeStyle()
        {
            return style != PocketButtonStyle.Default;
        }

        private void ResetTextAlign()
        {
            TextAlign = ContentAlignmentEx.MiddleCenter;
        }

        private bool ShouldSerializeTextAlign()
        {
            return textAlign != ContentAlignmentEx.MiddleCenter;
        }

        private void ResetTextImageRelation()
        {
            TextImageRelation = TextImageRelation.Overlay;
        }

        private bool ShouldSerializeTextImageRelation()
        {
            return textImageRelation != TextImageRelation.Overlay;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The button disposes the bitmap assigned to Image. A bitmap must not be assigned here
            // while something else still uses it.
            if (disposing && image != null)
            {
                image.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PocketButton
            // 
            Font = new Font("Arial", 10F, FontStyle.Regular);
            ForeColor = Color.White;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
