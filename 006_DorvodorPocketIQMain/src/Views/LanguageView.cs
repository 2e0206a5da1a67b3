/*
 * Lists language names and reports the one the user activates, as plain text, through
 * ItemActivate. The row whose text equals CurrentLanguage is painted yellow, so CurrentLanguage
 * must be set before DisplayItems. Changing it later leaves the list as it is until the next
 * DisplayItems call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class LanguageView : PocketView, ILanguageView
    {
        public LanguageView()
        {
            InitializeComponent();
            pocketList1.Font = PocketIq2Style.DefaultListItemFont;
            pocketList1.ItemHeight = 80;
        }

        /// <summary>
        /// Read only while rows are built in DisplayItems.
        /// </summary>
        private string currentLanguage;
        public string CurrentLanguage
        {
            get { return currentLanguage; }
            set { currentLanguage = value; }
        }

        public event EventHandler<GenericEventArgs<String>> ItemActivate;

        public void DisplayItems(IEnumerable<string> items)
        {
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();

            foreach (var text in items)
            {
                var newItem = new PocketListItem(text);
                newItem.ShowSelectionBox = false;
                newItem.ShowRightArrow = true;

                // String == is an exact, case-sensitive match, so "de" would not highlight a row
                // reading "DE".
                if (text == CurrentLanguage)
                {
                    newItem.BackColor = System.Drawing.Color.Yellow;
                }

                pocketList1.Items.Add(newItem);
            }

            pocketList1.EndUpdate();
        }

        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            // The activated row's own text is passed on, not its index.
            var lang = pocketList1.SelectedItem.Text;

            if (ItemActivate != null)
            {
                ItemActivate(this, new GenericEventArgs<string>(lang));
            }
        }
    }
}
