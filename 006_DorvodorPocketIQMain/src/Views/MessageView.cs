/*
 * Shows a message screen with a header, centred text and up to two stacked buttons, and records
 * which answer the user gave. The MessageType, Message and StatusMessage setters route through
 * UpdateMessageElements and UpdateStatusMessageElements, which switch between drawing the text in
 * OnDraw and handing it to the alert control, which draws it itself. MessageButtons sets button
 * positions and captions. The click handlers and OnDeactivated fill MessageResult. OnActivated
 * clears the result each time the view is shown, so a caller reads MessageResult after the view
 * has been left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class MessageView : PocketView, IMessageView
    {
        /// <summary>
        /// Vertical gap between the two stacked buttons.
        /// </summary>
        private const int ButtonSpacing = 6;
        private const int DefaultButtonWidth = 100;
        /// <summary>
        /// Margin used around the text area and below the bottom button.
        /// </summary>
        private const int Padding = 10;

        private string statusMessage;
        private string message;
        /// <summary>
        /// Colour and font for the status line; both are reset by UpdateStatusMessageElements, so
        /// custom values must be set after StatusMessage or MessageType.
        /// </summary>
        private Color statusMessageColor;
        private Font statusMessageFont;

        /// <summary>
        /// Chosen button set; it decides captions, positions and how clicks and deactivation map to
        /// a result.
        /// </summary>
        private MessageViewButtons buttons;
        /// <summary>
        /// The answer given; None until a button is clicked or the view is deactivated.
        /// </summary>
        private MessageViewResult result;
        private MessageViewType type;

        /// <summary>
        /// Starts as an Information message with one OK button and no result, then runs
        /// UpdateStatusMessageElements so the status colour and font start as ForeColor and Font
        /// instead of defaults.
        /// </summary>
        public MessageView()
        {
            this.InitializeComponent();
            this.buttons = MessageViewButtons.OK;
            this.result = MessageViewResult.None;
            this.type = MessageViewType.Information;

            this.UpdateStatusMessageElements();
        }

        /// <summary>
        /// Area for drawn text: inset by Padding on each side and starting Padding below the
        /// header, e.g. a 25-high header and a 240-wide view give X 10, Y 35, width 220.
        /// </summary>
        private Rectangle TextBounds
        {
            get
            {
                return new Rectangle(Padding, this.pocketHeader1.Bottom + Padding, this.Width - (2 * Padding), this.pocketButton1.Top - Padding);
            }
        }

        public override void OnActivated()
        {
            // Clears any answer from an earlier showing, so OnDeactivated can tell whether a
            // button was pressed this time.
            this.result = MessageViewResult.None;
            this.pocketButton1.Focus();
            base.OnActivated();
        }

        /// <summary>
        /// When the view is left without a button press, a default answer is chosen from the button
        /// set: OK gives OK, OKCancel gives Cancel, YesNo gives No; other sets keep None.
        /// </summary>
        public override void OnDeactivated()
        {
            if (this.result == MessageViewResult.None)
            {
                switch (this.buttons)
                {
                    case MessageViewButtons.OK:
                        this.result = MessageViewResult.OK;
                        break;
                    case MessageViewButtons.OKCancel:
                        this.result = MessageViewResult.Cancel;
                        break;
                    case MessageViewButtons.YesNo:
                        this.result = MessageViewResult.No;
                        break;
                }
            }

            base.OnDeactivated();
        }

        protected override void OnDraw(PaintEventArgs e)
        {
            // Alert boxes need to be able to draw their own text to accomodate two fonts and colors
            if (this.type == MessageViewType.Alert)
                return;
            
            // Measures both strings against the text area so they can be placed as one block and
            // the status line can push the message down.
            Rectangle titleBounds = this.TextBounds;
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak;
            Size bounding = new Size(titleBounds.Width, titleBounds.Height);
            Size titleSize = TextRenderer.MeasureText(e.Graphics, this.statusMessage, this.statusMessageFont, bounding, flags);
            Size textSize = TextRenderer.MeasureText(e.Graphics, this.message, this.Font, bounding, flags);

            // Center the message body vertically, assuming that it's short
            int yPos = titleBounds.Y + (titleBounds.Height - (titleSize.Height + textSize.Height)) / 3;
            // Example: area Y 35 and height 150, with a 20-high status line and a 40-high message,
            // gives (150 - 60) / 3 = 30, so drawing starts at Y 65.
            titleBounds.Y = yPos;

            if (!string.IsNullOrEmpty(this.statusMessage))
            {
                TextRenderer.DrawText(e.Graphics, this.statusMessage, this.statusMessageFont, titleBounds, this.statusMessageColor, flags);
                // The message goes straight below the status line, in the space left under it.
                titleBounds.Height -= titleSize.Height;
                titleBounds.Y += titleSize.Height;
            }

            if (!string.IsNullOrEmpty(this.message))
            {
                TextRenderer.DrawText(e.Graphics, this.message, this.Font, titleBounds, this.ForeColor, flags);
            }

            base.OnDraw(e);
        }

        /// <summary>
        /// Stacks the buttons up from the bottom edge. Example: height 320 and 26-high buttons give
        /// bottomY 320 - 10 - 26 = 284 and topY 284 - 6 - 26 = 252. A single OK button takes the
        /// bottom slot; two-button sets put button 1 on top and button 2 below.
        /// </summary>
        private void UpdateButtonLocations()
        {
            int topY = this.Height - Padding - this.pocketButton2.Height - ButtonSpacing - this.pocketButton1.Height;
            int bottomY = this.Height - Padding - this.pocketButton2.Height;

            switch (this.buttons)
            {
                case MessageViewButtons.None:
                    break;
                case MessageViewButtons.OK:
                    // Move to second position
                    this.pocketButton1.Location = new Point(this.pocketButton1.Location.X, bottomY);
                    break;
                case MessageViewButtons.OKCancel:
                case MessageViewButtons.YesNo:
                case MessageViewButtons.RetryCancel:
                    this.pocketButton1.Location = new Point(this.pocketButton1.Location.X, topY);
                    this.pocketButton2.Location = new Point(this.pocketButton2.Location.X, bottomY);
                    break;
                case MessageViewButtons.AbortRetryIgnore:
                case MessageViewButtons.YesNoCancel:
                    this.pocketButton1.Location = new Point(this.pocketButton1.Location.X, topY);
                    this.pocketButton2.Location = new Point(this.pocketButton2.Location.X, bottomY);
                    break;
            }
        }

        /// <summary>
        /// Gives both buttons one shared width, centred horizontally, that fits the wider caption.
        /// Example: captions 50 and 80 wide in a 240-wide view give 80 + 40 = 120, capped at 220,
        /// at least 100, so width 120 at X (240 - 120) / 2 = 60.
        /// </summary>
        private void UpdateButtonSizes()
        {
            Graphics g = this.CreateGraphics();
            SizeF s1 = g.MeasureString(this.pocketButton1.Text, this.pocketButton1.Font);
            SizeF s2 = g.MeasureString(this.pocketButton2.Text, this.pocketButton2.Font);

            int width = this.Width - (2 * Padding);
            // 40 pixels are added to the wider caption as room around the text.
            int largeWidth = (int)(Math.Max(s1.Width, s2.Width)) + 40;
            int buttonWidth = Math.Min(largeWidth, width);
            // The lower limit applies last, so a view narrower than DefaultButtonWidth plus
            // margins still gets 100-wide buttons.
            buttonWidth = Math.Max(buttonWidth, DefaultButtonWidth);

            this.pocketButton1.Bounds = new Rectangle((this.Width - buttonWidth) / 2, this.pocketButton1.Location.Y, buttonWidth, this.pocketButton1.Height);
            this.pocketButton2.Bounds = new Rectangle((this.Width - buttonWidth) / 2, this.pocketButton2.Location.Y, buttonWidth, this.pocketButton2.Height);
        }

        /// <summary>
        /// Sets captions and visibility for the button set; None hides both buttons, and OK hides
        /// button 2.
        /// </summary>
        private void UpdateButtonText() 
        {
            switch (this.buttons)
            {
                case MessageViewButtons.None:
                    this.pocketButton1.Visible = false;
                    this.pocketButton2.Visible = false;
                    break;

                case MessageViewButtons.OK:
                    this.pocketButton1.Text = Strings.OK;
                    this.pocketButton1.Visible = true;
                    this.pocketButton2.Visible = false;
                    break;

                case MessageViewButtons.OKCancel:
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
        /// In Alert mode the alert control shows the message and OnDraw draws nothing; in other
        /// modes the alert is emptied and hidden so drawn text is not covered.
        /// </summary>
        private void UpdateMessageElements()
        {
            if (this.type == MessageViewType.Alert)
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
        /// The status line becomes the alert's title only in Alert mode. The colour follows the
        /// type, Error red and Success green and other types the foreground colour, and the font
        /// goes back to the view's font.
        /// </summary>
        private void UpdateStatusMessageElements()
        {
            if (this.type == MessageViewType.Alert)
            {
                this.pocketAlert1.Title = this.statusMessage;
            }
            else
            {
                this.pocketAlert1.Title = string.Empty;
            }

            switch (type)
            {
                case MessageViewType.Error:
                    statusMessageColor = Color.Red;
                    break;

                case MessageViewType.Success:
                    statusMessageColor = Color.Green;
                    break;

                default:
                    statusMessageColor = ForeColor;
                    break;
            }
            statusMessageFont = Font;
        }

        /// <summary>
        /// Button 1 means OK for OK and OKCancel and Yes for YesNo; the result is stored before
        /// Button1Clicked fires, so handlers can read MessageResult.
        /// </summary>
        void pocketButton1_Click(object sender, EventArgs e)
        {
            switch (this.buttons)
            {
                case MessageViewButtons.OK:
                case MessageViewButtons.OKCancel:
                    this.result = MessageViewResult.OK;
                    break;
                case MessageViewButtons.YesNo:
                    this.result = MessageViewResult.Yes;
                    break;
            }

            if (this.Button1Clicked != null) 
                this.Button1Clicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Button 2 means Cancel for OKCancel and No for YesNo; other sets leave the result as it
        /// was.
        /// </summary>
        void pocketButton2_Click(object sender, EventArgs e)
        {
            switch (this.buttons)
            {
                case MessageViewButtons.OKCancel:
                    this.result = MessageViewResult.Cancel;
                    break;
                case MessageViewButtons.YesNo:
                    this.result = MessageViewResult.No;
                    break;
            }


            if (this.Button2Clicked != null)
                this.Button2Clicked(this, e);
        }

        #region IMessageView Members

        /// <summary>
        /// Raised after MessageResult has been updated for the click.
        /// </summary>
        public event EventHandler Button1Clicked;
        public event EventHandler Button2Clicked;

        /// <summary>
        /// Setting a caption directly re-runs UpdateButtonSizes, so both buttons get a width that
        /// fits the new text.
        /// </summary>
        public string Button1Text
        {
            get
            {
                return this.pocketButton1.Text;
            }
            set
            {
                this.pocketButton1.Text = value;
                this.UpdateButtonSizes();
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
                this.UpdateButtonSizes();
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

        /// <summary>
        /// Changes are ignored when the value is the same; otherwise the view repaints and the
        /// alert control is updated for the current type.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                if (this.message != value) 
                {
                    this.message = value;
                    this.Invalidate();
                    this.UpdateMessageElements();
                }
            }
        }

        /// <summary>
        /// A change repaints the view and re-runs UpdateStatusMessageElements, which also resets
        /// StatusMessageColor and StatusMessageFont.
        /// </summary>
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

        /// <summary>
        /// Always repositions and relabels the buttons, even when the value does not change; it
        /// does not resize them, so captions set here keep the current width.
        /// </summary>
        public MessageViewButtons MessageButtons
        {
            get
            {
                return this.buttons;
            }
            set
            {
                this.buttons = value;
                this.UpdateButtonLocations();
                this.UpdateButtonText();
            }
        }

        public MessageViewResult MessageResult
        {
            get
            {
                return this.result;
            }
        }

        /// <summary>
        /// A change swaps between alert display and drawn text, and reapplies the type's status
        /// colour and font.
        /// </summary>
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
                    this.UpdateMessageElements();
                    this.UpdateStatusMessageElements();
                }
            }
        }
        #endregion
    }
}
