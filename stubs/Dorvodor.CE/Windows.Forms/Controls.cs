// Stand-in for the maker's Dorvodor.CE.Windows.Forms controls (TextBoxEx, CheckBoxEx, RadioButtonEx, NativeForm, ControlEx):
// thin subclasses of the WinForms controls that add the CE-typed members the callers use.
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms.VisualStyles;
using WinForms = System.Windows.Forms;

namespace Dorvodor.CE.Windows.Forms
{
    /// <summary>Common members of the *Ex controls.</summary>
    public interface ControlEx
    {
        Image BackgroundImage { get; }
    }

    public class TextBoxEx : TextBox, ControlEx
    {
        public new CharacterCasing CharacterCasing
        {
            get { return (CharacterCasing)base.CharacterCasing; }
            set { base.CharacterCasing = (WinForms.CharacterCasing)value; }
        }
    }

    public class RadioButtonEx : RadioButton, ControlEx
    {
    }

    /// <summary>Form base; WinForms Form already has WndProc.</summary>
    public class NativeForm : Form
    {
    }

    /// <summary>Flat look of a CheckBoxEx in button appearance.</summary>
    public class FlatButtonAppearanceEx
    {
        public FlatButtonAppearanceEx()
        {
            this.BorderColor = SystemColors.ControlDark;
            this.BorderSize = 1;
            this.CheckedBackColor = SystemColors.ControlDark;
            this.MouseDownBackColor = SystemColors.ControlDark;
            this.TransparentColor = Color.Magenta;
        }

        public Color BorderColor { get; set; }

        public int BorderSize { get; set; }

        public Color CheckedBackColor { get; set; }

        public Color MouseDownBackColor { get; set; }

        /// <summary>Colour key treated as transparent in background images.</summary>
        public Color TransparentColor { get; set; }
    }

    public class CheckBoxEx : CheckBox, ControlEx
    {
        private readonly FlatButtonAppearanceEx flatAppearance = new FlatButtonAppearanceEx();
        private TextFormatFlags textFormatFlags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter;
        private bool pressed;

        public new Appearance Appearance
        {
            get { return (Appearance)base.Appearance; }
            set { base.Appearance = (WinForms.Appearance)value; }
        }

        public new FlatStyle FlatStyle
        {
            get { return (FlatStyle)base.FlatStyle; }
            set { base.FlatStyle = (WinForms.FlatStyle)value; }
        }

        public new FlatButtonAppearanceEx FlatAppearance
        {
            get { return this.flatAppearance; }
        }

        public TextFormatFlags TextFormatFlags
        {
            get { return this.textFormatFlags; }
            set
            {
                this.textFormatFlags = value;
                this.Invalidate();
            }
        }

        /// <summary>Glyph state from CheckState, Enabled and whether the pointer is down.</summary>
        public CheckBoxState CheckBoxState
        {
            get
            {
                // Checked adds 4 and Indeterminate 8 to a base of 1 (normal), 3 (pressed) or 4
                // (disabled): a pressed checked box gives 7, a disabled indeterminate one 12. The
                // value 2 is never returned.
                int offset = this.CheckState == CheckState.Checked ? 4 : (this.CheckState == CheckState.Indeterminate ? 8 : 0);
                if (!this.Enabled)
                {
                    return (CheckBoxState)(offset + 4);
                }
                return (CheckBoxState)(offset + (this.pressed ? 3 : 1));
            }
        }

        public ButtonState ButtonState
        {
            get
            {
                ButtonState state = ButtonState.Normal;
                if (!this.Enabled)
                {
                    state |= ButtonState.Inactive;
                }
                if (this.pressed)
                {
                    state |= ButtonState.Pushed;
                }
                if (this.Checked)
                {
                    state |= ButtonState.Checked;
                }
                return state;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.pressed = true;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.pressed = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }
    }
}
