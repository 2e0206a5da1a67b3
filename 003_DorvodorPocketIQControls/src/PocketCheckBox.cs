/*
 * Check box that paints itself into an off-screen bitmap sized to the control and then copies only
 * the invalidated area to the screen, except in design mode, where it draws straight onto the
 * supplied surface. On PocketIq2 devices the box glyph comes from three resource images chosen by
 * check state; elsewhere, and for button appearance, drawing is handed to the shared renderers.
 * The font defaults to PocketIq2Style.DefaultFont, and the Reset/ShouldSerialize pair keeps the
 * designer from saving it while it equals that default.
 */
using System;
using Dorvodor.PocketIQ.Controls.Properties;
using System.Windows.Forms;
using System.Drawing;
using Dorvodor.CE.Windows.Forms.VisualStyles;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.PocketIQ.Common;
using Appearance = Dorvodor.CE.Windows.Forms.Appearance;
using FlatStyle = Dorvodor.CE.Windows.Forms.FlatStyle;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketCheckBox : CheckBoxEx
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Box glyphs for the unchecked, checked and checked-disabled states, loaded in the
        /// constructor and released only when the control is disposed with disposing true.
        /// </summary>
        private Image imageCheckBox;
        private Image imageCheckBoxChecked;
        private Image imageCheckBoxCheckedDisabled;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Everyone that uses theses icons should be aware... If we need them to custom
                // managed after this, start caching them independent of the control.
                this.imageCheckBox.Dispose();
                this.imageCheckBoxChecked.Dispose();
                this.imageCheckBoxCheckedDisabled.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public PocketCheckBox()
        {
            this.InitializeComponent();

            this.imageCheckBox = Resources.CheckBox;
            this.imageCheckBoxChecked = Resources.CheckBoxChecked;
            this.imageCheckBoxCheckedDisabled = Resources.CheckBoxCheckedDisabled;

            this.Font = PocketIq2Style.DefaultFont;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
            {
                using (Graphics gr = Graphics.FromImage(bitmap))
                {
                    Graphics graphics = e.Graphics;
                    // The bitmap is created in every case, but only at run time does it replace
                    // e.Graphics as the target, so painting does not flicker; in design mode it is
                    // left unused.
                    if ((this.Site == null) || !this.Site.DesignMode)
                    {
                        graphics = gr;
                    }

                    switch (this.Appearance)
                    {
                        case Appearance.Normal:
                            // Wrapping rule derived from AutoEllipsis: true yields a single line
                            // ending in an ellipsis, false lets the text break over several lines.
                            TextFormatFlags textFormatFlags = TextFormatFlags;
                            if (AutoEllipsis)
                            {
                                textFormatFlags |= TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
                            }
                            else
                            {
                                textFormatFlags |= TextFormatFlags.WordBreak;
                            }

                            // Devices other than PocketIq2 use the generic renderer, which also
                            // takes the background image and transparent color; the break skips
                            // the image selection below.
                            if (DevicePlatform.Instance.IsPocketIq2 == false)
                            {
                                CheckBoxExRenderer.DrawCheckBox(
                                    graphics,
                                    ClientRectangle,
                                    BackColor,
                                    ForeColor,
                                    Text,
                                    Font,
                                    textFormatFlags,
                                    ((ControlEx)this).BackgroundImage,
                                    FlatAppearance.TransparentColor,
                                    Focused,
                                    CheckBoxState);
                                break;
                            }

                            Image img = null;
                            // Pressed-checked shows the same glyph as checked; every state not
                            // listed here, unchecked ones included, gets the plain box.
                            switch (this.CheckBoxState)
                            {
                                case CheckBoxState.CheckedNormal:
                                case CheckBoxState.CheckedPressed:
                                    img = this.imageCheckBoxChecked;
                                    break;

                                case CheckBoxState.CheckedDisabled:
                                    img = this.imageCheckBoxCheckedDisabled;
                                    break;

                                default:
                                    img = this.imageCheckBox;
                                    break;
                            }

                            PocketCheckBoxRenderer.DrawCheckBox(
                                graphics,
                                ClientRectangle,
                                this.BackColor,
                                this.ForeColor,
                                this.Text,
                                this.Font,
                                textFormatFlags,
                                img,
                                this.Focused,
                                this.CheckBoxState);
                            break;

                        case Appearance.Button:
                            this.DrawButton(graphics);
                            break;
                    }

                    // Only the clip rectangle is copied, using the same rectangle as source and
                    // destination because the bitmap shares the control's coordinates.
                    if ((this.Site == null) || !this.Site.DesignMode)
                    {
                        e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                    }
                }
            }
        }

        /// <summary>
        /// Button appearance: Flat uses the generic renderer with the flat appearance settings,
        /// Standard uses the PocketIQ button renderer, and any other style draws nothing onto g.
        /// </summary>
        private void DrawButton(Graphics g)
        {
            switch (FlatStyle)
            {
                case FlatStyle.Flat:
                    ButtonExRenderer.DrawFlat(g, ClientRectangle, BackColor, ForeColor, Text, Font, TextFormatFlags, ((ControlEx)this).BackgroundImage, BackgroundImageLayout, FlatAppearance, Focused, ButtonState);
                    break;

                case FlatStyle.Standard:
                    PocketButtonRenderer.DrawButton(g, ClientRectangle, Text, Font, TextFormatFlags, Focused, ButtonState, BackColor, ForeColor);
                    break;
            }
        }

        /// <summary>
        /// Found by name through the designer serialization convention; together with
        /// ShouldSerializeFont it resets Font to the default and reports it as needing to be saved
        /// only when it differs.
        /// </summary>
        private void ResetFont()
        {
            this.Font = PocketIq2Style.DefaultFont;
        }

        private bool ShouldSerializeFont()
        {
            return !this.Font.Equals(PocketIq2Style.DefaultFont);
        }
    }

}
