/*
 * Lists wireless network options and reports which one the user activates. DisplayItems rebuilds
 * the list from NetworkItem objects. Activating a row raises ItemActivate with that row's
 * displayed text, so subscribers identify the chosen entry by its text rather than by an object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class WirelessOptionsView: PocketView, IWirelessOptionsView
    {
        public event EventHandler<GenericEventArgs<string>> ItemActivate;
        
        private Container components ;
        private PocketHeader pocketHeader1;
        private PocketList pocketList1;

		public WirelessOptionsView()
        {
            InitializeComponent();
            // These assignments run after InitializeComponent, so the row height and font override
            // the resource values for the list.
            pocketList1.ItemHeight = 120;
            pocketList1.Font = PocketIq2Style.MenuListItemFont;           
        }

        private void pocketList1_ItemActivate( object sender, EventArgs e )
        {
            // The event carries only the row's main text, not its subtext.
            var text = pocketList1.SelectedItem.Text;
            if (ItemActivate != null)
            {
                ItemActivate(this, new GenericEventArgs<string>(text));
            }
        }

        public void DisplayItems(IEnumerable<NetworkItem> items)
        {
            // Each call replaces the whole list by clearing the existing rows first. BeginUpdate
            // and EndUpdate wrap the rebuild as one batch of changes. An empty sequence leaves the
            // list empty.
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();
            foreach (var network in items)
            {
                // Each row shows a right arrow and the network's subtext in the sub font, with no
                // selection box.
                var item = new PocketListItem(network.Text);
                item.ShowSelectionBox = false;
                item.ShowRightArrow = true;
                item.ShowSubText = true;
                item.SubFont=PocketIq2Style.MenuListItemSubFont;
                item.SubText = network.SubText;
                pocketList1.Items.Add(item);
            }
            pocketList1.EndUpdate();
        }

        #region Component Designer generated code
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        #region Windows CE Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WirelessOptionsView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketList1
            // 
            resources.ApplyResources(this.pocketList1, "pocketList1");
            this.pocketList1.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.ItemActivate += new System.EventHandler(this.pocketList1_ItemActivate);
            // 
            // WirelessOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ManageWirelessView";
            this.ResumeLayout(false);

        }
        #endregion

		#endregion
	}
}
