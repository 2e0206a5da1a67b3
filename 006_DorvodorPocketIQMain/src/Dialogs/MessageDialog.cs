/*
 * A borderless full-screen dialog shows a message, an optional status line and up to two buttons,
 * and records which choice closed it. The MessageType, Message, StatusMessage and MessageButtons
 * setters update fields and child controls. For the Custom type, the text goes to the alert
 * control; otherwise OnPaint draws both strings itself. Button clicks set the result and close the
 * dialog, and OnClosed supplies a default result when no click set one. Because
 * UpdateStatusMessageElements resets the status color and font, and UpdateButtonText resets button
 * captions, custom values must be set after MessageType, StatusMessage and MessageButtons.
 */
namespace Dorvodor.PocketIQ.Main.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.CE.Windows.Forms;
    using Dorvodor.PocketIQ.Controls;
    using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

    public class MessageDialog : PocketDialog
    {
        private const int ButtonHeight = 100;
        /// <summary>
        /// Width of a right-aligned single button when two buttons are shown; UpdateButtonBounds
        /// uses it for the primary button.
        /// </summary>
        private const int ButtonWidth = 345;

        private IContainer components;
        private PocketAlert pocketAlert1;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButton2;
        private PocketButton pocketButton1;

        private string statusMessage;
        private string message;
        /// <summary>
        /// Overwritten by UpdateStatusMessageElements each time StatusMessage or MessageType
        /// changes, so a custom color must be assigned afterwards.
        /// </summary>
        private Color statusMessageColor;
        private Font statusMessageFont;

        private MessageViewButtons buttons;
        /// <summary>
        /// Stays None until a button click or OnClosed assigns a value; OnLoad resets it, so a
        /// reused instance starts fresh.
        /// </summary>
        private MessageViewResult result;
        private MessageViewType type;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pocketAlert1 = new Dorvodor.PocketIQ.Controls.PocketAlert();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketButton2 = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButton1 = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.SuspendLayout();
            // 
            // pocketAlert1
            // 
            this.pocketAlert1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketAlert1.Location = new System.Drawing.Point(3, 66);
            this.pocketAlert1.Name = "pocketAlert1";
            this.pocketAlert1.Size = new System.Drawing.Size(714, 904);
            this.pocketAlert1.Visible = false;
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            // 
            // pocketButton2
            // 
            this.pocketButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pocketButton2.Location = new System.Drawing.Point(10, 990);
            this.pocketButton2.Name = "pocketButton2";
            this.pocketButton2.Size = new System.Drawing.Size(345, 100);
            this.pocketButton2.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Ok;
            this.pocketButton2.TabIndex = 5;
            this.pocketButton2.Click += new System.EventHandler(this.pocketButton2_Click);
            // 
            // pocketButton1
            // 
            this.pocketButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButton1.Location = new System.Drawing.Point(365, 990);
            this.pocketButton1.Name = "pocketButton1";
            this.pocketButton1.Size = new System.Drawing.Size(345, 100);
            this.pocketButton1.TabIndex = 2;
            this.pocketButton1.Click += new System.EventHandler(this.pocketButton1_Click);
            // 
            // MessageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(720, 1100);
            this.Controls.Add(this.pocketAlert1);
            this.Controls.Add(this.pocketButton2);
            this.Controls.Add(this.pocketButton1);
            this.Controls.Add(this.pocketHeader1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MessageDialog";
            this.Text = "MessageDialog";
            this.ResumeLayout(false);
        }

        public MessageDialog()
        {
            InitializeComponent();

            // The font is set before UpdateStatusMessageElements so the status font copied there
            // is the subheading font rather than the designer default.
            this.Font = PocketIq2Style.SubHeadingFont;

            this.buttons = MessageViewButtons.Ok;
            this.result = MessageViewResult.None;
            this.type = MessageViewType.None;

            // Type is None here, so the status color starts as ForeColor and the alert title is
            // emptied.
            this.UpdateStatusMessageElements();
        }

        private Rectangle TextBounds
        {
            get
            {
                // Area for the painted text: 10 px below the header, with 10 px side margins. With
                // the designer layout (header bottom 60, width 720, button top 990), this gives Y
                // 70, width 700 and height 980.
                return new Rectangle(10, this.pocketHeader1.Bottom + 10, this.Width - 20, this.pocketButton1.Top - 10);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            this.result = MessageViewResult.None;
            // Focusing the primary button lets the keyboard confirm the dialog straight away.
            this.pocketButton1.Focus();
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Closing without a click, for example through Close from other code, maps to the
            // least committing choice: Ok for Ok, Cancel for OkCancel, No for YesNo. With None,
            // the result stays None.
            if (this.result == MessageViewResult.None)
            {
                switch (this.buttons)
                {
                    case MessageViewButtons.Ok:
                        this.result = MessageViewResult.Ok;
                        break;

                    case MessageViewButtons.OkCancel:
                        this.result = MessageViewResult.Cancel;
                        break;

                    case MessageViewButtons.YesNo:
                        this.result = MessageViewResult.No;
                        break;
                }
            }

            base.OnClosed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Drawing goes to an off-screen bitmap and then is copied in one step. Together with
            // the empty OnPaintBackground, this keeps the screen from being erased and redrawn in
            // visible stages.
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
            using (Graphics graphics1 = Graphics.FromImage(bitmap))
            {
                graphics1.Clear(this.BackColor);

                // For Custom, the alert control shows the text, so only the cleared background is
                // painted here.
                if (this.type != MessageViewType.Custom)
                {
                    Rectangle bounds = this.TextBounds;
                    TextFormatFlags format = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter;
                    Size proposedSize = new Size(bounds.Width, bounds.Height);

                    Size statusMessageSize = TextRenderer.MeasureText(graphics1, this.statusMessage, this.statusMessageFont, proposedSize, format);
                    Size messageSize = TextRenderer.MeasureText(graphics1, this.message, this.Font, proposedSize, format);

                    // The unused height is split into thirds, and one third becomes the top gap.
                    // Example: height 980, status 40, message 200 gives (980 - 240) / 3 = 246. If
                    // the text is taller than the bounds, the result is negative and the text
                    // moves up.
                    int spaceHeight = (bounds.Height - (statusMessageSize.Height + messageSize.Height)) / 3;
                    bounds.Y = bounds.Y + spaceHeight;

                    if ((this.statusMessage != null) && (this.statusMessage.Length > 0))
                    {
                        TextRenderer.DrawText(graphics1, this.statusMessage, this.statusMessageFont, bounds, this.statusMessageColor, format);
                        // Shrinking and shifting the bounds puts the message directly below the
                        // status text, with no gap between them.
                        bounds.Height -= statusMessageSize.Height;
                        bounds.Y += statusMessageSize.Height;
                    }

                    if ((this.message != null) && (this.message.Length > 0))
                    {
                        TextRenderer.DrawText(graphics1, this.message, this.Font, bounds, this.ForeColor, format);
                    }
                }

                // Only the clipped region is copied, so a partial invalidation repaints just that
                // part.
                e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Left empty on purpose so the background is never erased separately; OnPaint fills the
        /// whole bitmap with BackColor itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Only pocketButton1 is repositioned, using the current form size; pocketButton2 keeps its
        /// designer position at the bottom left. Ok stretches the button across the width: for
        /// 720x1100, x 10, y 990, width 700. Every other value right-aligns it: x = 720 - 10 - 345
        /// = 365.
        /// </summary>
        private void UpdateButtonBounds()
        {
            switch (this.buttons)
            {
                case MessageViewButtons.Ok:
                    this.pocketButton1.Bounds = new Rectangle(10, this.Height - 10 - pocketButton1.Height, this.Width - 10 - 10, this.pocketButton1.Height);
                    break;

                default:
                    this.pocketButton1.Bounds = new Rectangle(this.Width - 10 - ButtonWidth, this.Height - 10 - pocketButton1.Height, ButtonWidth, this.pocketButton1.Height);
                    break;
            }
        }

        /// <summary>
        /// Sets captions and visibility for each button set, replacing anything assigned through
        /// Button1Text or Button2Text. With None, both buttons are hidden, so the dialog can only
        /// be closed from code.
        /// </summary>
        private void UpdateButtonText()
        {
            switch (this.buttons)
            {
                case MessageViewButtons.None:
                    this.pocketButton1.Visible = false;
                    this.pocketButton2.Visible = false;
                    break;

                case MessageViewButtons.Ok:
                    this.pocketButton1.Text = Strings.OK;
                    this.pocketButton1.Visible = true;
                    this.pocketButton2.Visible = false;
                    break;

                case MessageViewButtons.OkCancel:
                    this.pocketButton1.Text = Strings.OK;
                    this.pocketButton1.Visible = true;
                    this.pocketButton2.Text = Strings.Cancel;
                    this.pocketButton2.Visible = true;
                    break;

                case MessageViewButtons.YesNo:
                    this.pocketButton1.Text = Strings.Yes;
                    this.pocketButton1.Visible = true;
                    this.pocketButton2.Text = Strings.No;
                    this.pocketButton2.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Custom shows the message in the alert control; other types hide it and leave the message
        /// to OnPaint.
        /// </summary>
        private void UpdateMessageElements()
        {
            if (this.type == MessageViewType.Custom)
            {
                this.pocketAlert1.Text = this.message;
                this.pocketAlert1.Visible = true;
            }
            else
            {
                this.pocketAlert1.Text = string.Empty;
                this.pocketAlert1.Visible = false;
            }
        }

        /// <summary>
        /// Also resets statusMessageFont to the form font and picks the color from the type: red
        /// for Error, green for Information, ForeColor otherwise.
        /// </summary>
        private void UpdateStatusMessageElements()
        {
            if (this.type == MessageViewType.Custom)
            {
                this.pocketAlert1.Title = this.statusMessage;
            }
            else
            {
                this.pocketAlert1.Title = string.Empty;
            }

            switch (this.type)
            {
                case MessageViewType.Error:
                    this.statusMessageColor = Color.Red;
                    break;

                case MessageViewType.Information:
                    this.statusMessageColor = Color.Green;
                    break;

                default:
                    this.statusMessageColor = this.ForeColor;
                    break;
            }

            this.statusMessageFont = this.Font;
        }

        /// <summary>
        /// The primary button means Ok for Ok and OkCancel, or Yes for YesNo. For any other set,
        /// the result stays None until OnClosed runs.
        /// </summary>
        private void pocketButton1_Click(object sender, EventArgs e)
        {
            switch (this.buttons)
            {
                case MessageViewButtons.Ok:
                case MessageViewButtons.OkCancel:
                    this.result = MessageViewResult.Ok;
                    break;

                case MessageViewButtons.YesNo:
                    this.result = MessageViewResult.Yes;
                    break;
            }

            this.Close();
        }

        /// <summary>
        /// With the Ok set this button is hidden. An unmatched set leaves the result at None for
        /// OnClosed to fill in.
        /// </summary>
        private void pocketButton2_Click(object sender, EventArgs e)
        {
            switch (this.buttons)
            {
                case MessageViewButtons.OkCancel:
                    this.result = MessageViewResult.Cancel;
                    break;

                case MessageViewButtons.YesNo:
                    this.result = MessageViewResult.No;
                    break;
            }

            this.Close();
        }

        public string Button1Text
        {
            get
            {
                return this.pocketButton1.Text;
            }

            set
            {
                this.pocketButton1.Text = value;
            }
        }

        public string Button2Text
        {
            get
            {
                return this.pocketButton2.Text;
            }

            set
            {
                this.pocketButton2.Text = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.pocketHeader1.Text;
            }

            set
            {
                this.pocketHeader1.Text = value;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                // Assigning the same string does nothing, which avoids a repaint and a reset of
                // the alert control.
                if (this.message != value)
                {
                    this.message = value;
                    this.Invalidate();
                    this.UpdateMessageElements();
                }
            }
        }

        public string StatusMessage
        {
            get
            {
                return this.statusMessage;
            }

            set
            {
                if (this.statusMessage != value)
                {
                    this.statusMessage = value;
                    this.Invalidate();
                    // Calling this also resets the status color and font, so a StatusMessageColor
                    // or StatusMessageFont set earlier is lost.
                    this.UpdateStatusMessageElements();
                }
            }
        }

        public Color StatusMessageColor
        {
            get
            {
                return this.statusMessageColor;
            }

            set
            {
                // There is no Invalidate, so the new color shows only at the next repaint.
                this.statusMessageColor = value;
            }
        }

        public Font StatusMessageFont
        {
            get
            {
                return this.statusMessageFont;
            }

            set
            {
                this.statusMessageFont = value;
            }
        }

        public MessageViewButtons MessageButtons
        {
            get
            {
                return this.buttons;
            }
            
            set
            {
                // There is no equality check, so even an unchanged value re-lays out the button
                // and resets both captions.
                this.buttons = value;
                this.UpdateButtonBounds();
                this.UpdateButtonText();
            }
        }

        public MessageViewResult MessageResult
        {
            // Meaningful after the dialog has closed; while it is open, it is None unless a button
            // was clicked.
            get
            {
                return this.result;
            }
        }

        public MessageViewType MessageType
        {
            get
            {
                return this.type;
            }
            
            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    // Both updates run because the type decides where the message and the status
                    // text appear, and it also sets the status color.
                    this.UpdateMessageElements();
                    this.UpdateStatusMessageElements();
                }
            }
        }
    }
}
