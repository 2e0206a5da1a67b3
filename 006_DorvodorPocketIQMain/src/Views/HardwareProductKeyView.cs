/*
 * Collects a product key across three text boxes of 4, 5 and 4 characters, with CodeEntryHelper
 * holding the key sections and reformatting them after each keystroke. KeyPress rejects characters
 * outside the allowed set and shows an error. KeyUp then passes the edited box's text, section
 * index and caret to the helper, writes all sections back to the boxes, and moves focus to
 * whichever section and caret position the helper returns. Apply is enabled only while every box
 * is full, and pressing it or Enter raises ProductKeyApplied so listeners can read ProductKey.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class HardwareProductKeyView : PocketView, IHardwareProductKeyView
    {
        private const int ProductKeyPartLength = 4;

        private readonly CodeEntryHelper codeEntryHelper;

        public HardwareProductKeyView()
        {
            InitializeComponent();
            pocketLabelInstructions.Font = PocketIq2Style.SubHeadingFont;

            // UpdateView compares each box against its MaxLength, so these lengths must match the
            // boxes' limits of 4, 5 and 4; together they give a 13-character key.
            int[] codeSectionLengths = new[] { ProductKeyPartLength, ProductKeyPartLength + 1, ProductKeyPartLength };
            codeEntryHelper = new CodeEntryHelper(codeSectionLengths);
        }

        #region IHardwareProductKeyView Members

        public event EventHandler ProductKeyApplied;
        public string ProductKey
        {
            get { return codeEntryHelper.GetCode(); }
            set
            {
                string currentCode = codeEntryHelper.GetCode();

                // Skipping an unchanged value avoids rewriting the three boxes, which would raise
                // TextChanged on each.
                if (currentCode != value)
                {
                    codeEntryHelper.SetCode(value);
                    DisplayProductKey();
                    UpdateView();
                }
            }
        }

        #endregion

        #region IPocketView Overrides

        public override void OnActivated()
        {
            base.OnActivated();

            // Clears error text left from a previous visit and refills the boxes so they show the
            // helper's current sections.
            ClearErrorMessage();

            DisplayProductKey();
            UpdateView();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            // Hides the on-screen keyboard so it does not stay up after the view is left.
            pocketKeyboard1.Hide();
        }

        #endregion

        #region IHardwareProductKeyView Implementation
        public void ShowErrorMessage(string errorMessage)
        {
            pocketLabelError.Text = errorMessage;
        }

        private void ClearErrorMessage()
        {
            pocketLabelError.Text = string.Empty;
        }

        #endregion

        private void DisplayProductKey()
        {
            textBoxProductKey0.Text = codeEntryHelper.CodeSectionList[0];
            textBoxProductKey1.Text = codeEntryHelper.CodeSectionList[1];
            textBoxProductKey2.Text = codeEntryHelper.CodeSectionList[2];
        }

        private int GetSectionIndexFromTextBox(TextBoxEx textBox)
        {
            if (textBox == textBoxProductKey0)
            {
                return 0;
            }

            if (textBox == textBoxProductKey1)
            {
                return 1;
            }

            if (textBox == textBoxProductKey2)
            {
                return 2;
            }

            // Any other box falls back to section 0, matching the default in
            // GetTextBoxFromSectionIndex.
            return 0;
        }

        private TextBoxEx GetTextBoxFromSectionIndex(int sectionIndex)
        {
            switch (sectionIndex)
            {
                case 0:
                    return textBoxProductKey0;
                case 1:
                    return textBoxProductKey1;
                case 2:
                    return textBoxProductKey2;
                default:
                    return textBoxProductKey0;
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            ClearErrorMessage();

            if (ProductKeyApplied != null)
            {
                ProductKeyApplied(this, e);
            }
        }

        private void HandleUserEdit(TextBoxEx textBoxCurrentSection, KeyEventArgs e)
        {
            // Find the current position of the text that the user is changing
            int sectionIndex = GetSectionIndexFromTextBox(textBoxCurrentSection);
            int selection = textBoxCurrentSection.SelectionStart;

            // FormatCodeText can change sectionIndex and selection through ref, so after the call
            // they name where editing continues; the last argument says whether the key was
            // Backspace.
            codeEntryHelper.FormatCodeText(textBoxCurrentSection.Text, ref sectionIndex, ref selection, e.KeyCode == Keys.Back);

            // All three boxes are refreshed from the helper, not only the edited one.
            DisplayProductKey();

            // Move to the appropriate part section to continue editing
            TextBoxEx textBoxNext = GetTextBoxFromSectionIndex(sectionIndex);

            textBoxNext.Focus();
            // The caret is placed after Focus, so the position applies to the box that now has
            // focus.
            textBoxNext.SelectionStart = selection;
        }

        private static bool IsValidChar(char character)
        {
            return char.IsLetterOrDigit(character) &&
                   character != '0' &&
                   character != '1' &&
                   char.ToUpper(character, CultureInfo.InvariantCulture) != 'I' &&
                   char.ToUpper(character, CultureInfo.InvariantCulture) != 'O';
        }

        private void textBoxProductKey_Click(object sender, EventArgs e)
        {
            pocketKeyboard1.Show((TextBoxEx)sender);
        }

        private void textBoxProductKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (char 8) and Enter ('\r') pass through so deleting and submitting still
            // work; setting Handled keeps any other rejected character out of the box.
            if (!IsValidChar(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != '\r')
            {
                e.Handled = true;
                pocketLabelError.Text = Strings.InvalidCharacter;
                return;
            }

            ClearErrorMessage();
        }

        private void textBoxProductKey_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab is ignored so moving between boxes does not trigger reformatting.
            if (e.KeyCode == Keys.Tab)
            {
                return;
            }
            if (e.KeyCode == Keys.Enter)
            {
                pocketKeyboard1.Hide();
                // Enter submits through the same handler as the Apply button, after hiding the
                // keyboard.
                buttonApply_Click(sender, e);
                return;
            }

            HandleUserEdit(sender as TextBoxEx, e);
        }

        private void textBoxProductKey_TextChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            // For example, with boxes holding 4, 5 and 3 characters the third comparison fails and
            // Apply stays disabled.
            buttonApply.Enabled = textBoxProductKey0.TextLength == textBoxProductKey0.MaxLength &&
                                  textBoxProductKey1.TextLength == textBoxProductKey1.MaxLength &&
                                  textBoxProductKey2.TextLength == textBoxProductKey2.MaxLength;
        }
    }
}
