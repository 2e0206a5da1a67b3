/*
 * Offers a choice between printing and saving a report: Print and Save read and write the two
 * radio buttons directly, with Print checked when the view is built. Clicking Cancel or Continue
 * raises the matching event, and the caller reads the choice from the properties.
 */
using System;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class PrintOrSaveView : PocketView, IPrintOrSaveView
    {
        public PrintOrSaveView()
        {
            InitializeComponent();
        }

        private void pocketButtonCancel_Click(object sender, EventArgs e)
        {
            // Raises Cancel only if a handler is attached, so with none the click does nothing.
            if (Cancel != null)
            {
                Cancel(this, EventArgs.Empty);
            }
        }

        private void pocketButtonContinue_Click(object sender, EventArgs e)
        {
            // As with Cancel, Continue is skipped when no handler is attached.
            if (Continue != null)
            {
                Continue(this, EventArgs.Empty);
            }
        }

        #region IPrintOrSaveView Members

        public event EventHandler Cancel;
        public event EventHandler Continue;

        public bool Print
        {
            get
            {
                return radioButtonPrint.Checked;
            }
            set
            {
                radioButtonPrint.Checked = value;
            }
        }

        public bool Save
        {
            get
            {
                return radioButtonSave.Checked;
            }
            set
            {
                radioButtonSave.Checked = value;
            }
        }
        #endregion
    }
}
