/*
 * Turns the two button clicks on this screen into the view's own events, raised with the view as
 * sender and empty arguments, so the subscribed listeners decide what each choice does.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.PocketIQ.Controls;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class MigrateToUrsView : PocketView, IMigrateToUrsView
    {
        public event EventHandler CreateNewAccount;
        public event EventHandler RemindMeLater;

        public MigrateToUrsView()
        {
            InitializeComponent();
        }

        private void pocketButtonCreateNewAccount_Click(object sender, EventArgs e)
        {
            // Raise only when something has subscribed, since invoking a null delegate throws.
            if (CreateNewAccount != null)
            {
                CreateNewAccount(this, EventArgs.Empty);
            }
        }

        private void pocketButtonRemindMeLater_Click(object sender, EventArgs e)
        {
            if (RemindMeLater != null)
            {
                RemindMeLater(this, EventArgs.Empty);
            }
        }
    }
}
