/*
 * Lets the user type a product key split across three upper-case text boxes, with an on-screen
 * keyboard. CodeEntryHelper holds the key as sections of 4, 5 and 4 characters. After each key
 * release HandleUserEdit passes the edited box's text and caret to the helper, writes every
 * section back to the boxes, and moves focus and caret to where the helper says. Characters are
 * checked when typed, and Apply is enabled only when each box is full. Pressing Apply or Enter
 * raises ProductKeyApplied, and the handler can report a problem through ShowErrorMessage.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using OpenNETCF.IoC;
using OpenNETCF.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class ProductKeyView : PocketView, IProductKeyView
    {
        /// <summary>
        /// Holds the key sections; its section count must stay equal to the three text boxes that
        /// DisplayProductKey and GetTextBoxFromSectionIndex handle.
        /// </summary>
        private readonly CodeEntryHelper codeEntryHelper;

        public ProductKeyView()
        {
            this.InitializeComponent();
            this.pocketLabelInstructions.Font = PocketIq2Style.SubHeadingFont;

            int[] codeSectionCharCounts = { 4, 5, 4 };
            this.codeEntryHelper = new CodeEntryHelper(codeSectionCharCounts);
        }

        #region IProductKeyView events

        public event EventHandler ProductKeyApplied;

        #endregion

        #region IProductKeyView properties

        public string ProductKey
        {
            get
            {
                return this.codeEntryHelper.GetCode();
            }

            // Only a different key is stored and written to the boxes, then Apply is enabled or
            // disabled for the new text.
            set
            {
                string oldProductKey = this.codeEntryHelper.GetCode();

                if (oldProductKey != value)
                {
                    this.codeEntryHelper.SetCode(value);

                    this.DisplayProductKey();
                    this.UpdateView();
                }
            }
        }

        #endregion

        #region IProductKeyView methods

        public void ShowErrorMessage(string errorMessage)
        {
            this.pocketLabelError.Text = errorMessage;
        }

        #endregion

        #region Static Methods

        public static bool IsValidChar(char character)
        {
            bool valid = (char.IsLetterOrDigit(character) && 
                           character != '0' && 
                           character != '1' && 
                (char.ToUpper(character, CultureInfo.InvariantCulture) != 'I') && 
                (char.ToUpper(character, CultureInfo.InvariantCulture) != 'O'));
            return valid;
        }
        #endregion

        #region Base class overrides

        /// <summary>
        /// Each showing clears old errors and refreshes the boxes and Apply button from the stored
        /// key.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            this.ClearErrorMessage();
            this.DisplayProductKey();
            this.UpdateView();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Hides the on-screen keyboard so it does not stay over the next view.
            this.pocketKeyboard1.Hide();
        }

        #endregion

        #region UI event processing

        void buttonApply_Click(object sender, EventArgs e)
        {
            // The error label is cleared before the event so a handler can show a new error with
            // ShowErrorMessage.
            this.ClearErrorMessage();

            if (this.ProductKeyApplied != null)
            {
                this.ProductKeyApplied.Invoke(this, e);
            }
        }

        private void textBoxProductKey_Click(object sender, EventArgs e)
        {
            this.pocketKeyboard1.Show((Control)sender);
        }

        private void textBoxProductKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool validKeyChar = IsValidChar(e.KeyChar);

            // Backspace and Enter are let through although IsValidChar rejects them, so editing
            // and submitting still work.
            if (!validKeyChar &&
                e.KeyChar != (char)Keys.Back &&
                e.KeyChar != (char)Keys.Enter)
            {
                // Block invalid characters
                e.Handled = true;
                this.pocketLabelError.Text = Strings.InvalidCharacter;
                return;
            }

            this.ClearErrorMessage();
        }

        private void textBoxProductKey_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Tab is ignored so moving focus is not treated as an edit.
                case Keys.Tab:
                    break;

                case Keys.Enter:
                    this.pocketKeyboard1.Hide();
                    // Enter submits the key with the same steps as pressing Apply.
                    this.buttonApply_Click(sender, e);
                    break;

                default:
                    this.HandleUserEdit(sender as TextBoxEx, e);
                    break;
            }
        }

        private void textBoxProductKey_TextChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Handles user edits
        /// </summary>
        private void HandleUserEdit(TextBoxEx textBoxCurrentSection, KeyEventArgs e)
        {
            // The helper may change section index and caret through ref, e.g. to move on to the
            // next section when one fills up or back on Backspace.
            int sectionIndex = this.GetSectionIndexFromTextBox(textBoxCurrentSection);
            int cursorPosition = textBoxCurrentSection.SelectionStart;

            this.codeEntryHelper.FormatCodeText(textBoxCurrentSection.Text, ref sectionIndex, ref cursorPosition, e.KeyCode == Keys.Back);

            // All sections are rewritten because an edit in one box can change text in the others.
            this.DisplayProductKey();

            // Move focus to section text box
            TextBoxEx currentSection = this.GetTextBoxFromSectionIndex(sectionIndex);
            currentSection.Focus();

            // Move cursor
            currentSection.SelectionStart = cursorPosition;
        }

        /// <summary>
        /// An unknown box is treated as section 0.
        /// </summary>
        private int GetSectionIndexFromTextBox(TextBoxEx textBox)
        {
            if (textBox == this.textBoxProductKey0)
                return 0;
            if (textBox == this.textBoxProductKey1)
                return 1;
            if (textBox == this.textBoxProductKey2)
                return 2;
            
            return 0;
        }

        /// <summary>
        /// Indexes other than 0 to 2 fall back to the first box.
        /// </summary>
        private TextBoxEx GetTextBoxFromSectionIndex(int sectionIndex)
        {
            switch (sectionIndex)
            {
                case 0:
                    return this.textBoxProductKey0;
                case 1:
                    return this.textBoxProductKey1;
                case 2:
                    return this.textBoxProductKey2;
            }

            return this.textBoxProductKey0;
        }

        /// <summary>
        /// Setting each box's Text raises TextChanged, which re-runs UpdateView.
        /// </summary>
        private void DisplayProductKey()
        {
            this.textBoxProductKey0.Text = this.codeEntryHelper.CodeSectionList[0];
            this.textBoxProductKey1.Text = this.codeEntryHelper.CodeSectionList[1];
            this.textBoxProductKey2.Text = this.codeEntryHelper.CodeSectionList[2];
        }

        private void ClearErrorMessage()
        {
            this.pocketLabelError.Text = string.Empty;
        }

        /// <summary>
        /// Apply is enabled only when each box holds as many characters as its MaxLength, which
        /// comes from the form's resources.
        /// </summary>
        private void UpdateView()
        {
            this.buttonApply.Enabled = 
                this.textBoxProductKey0.TextLength == this.textBoxProductKey0.MaxLength &&
                this.textBoxProductKey1.TextLength == this.textBoxProductKey1.MaxLength &&
                this.textBoxProductKey2.TextLength == this.textBoxProductKey2.MaxLength;
        }
        #endregion
    }
}
