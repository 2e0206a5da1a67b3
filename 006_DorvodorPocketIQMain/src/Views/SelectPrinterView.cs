/*
 * Lets the user choose one of a set of Printer objects and a copy count, then raises Print or
 * Cancel for subscribers. A caller fills the printer list with SetDisplayedPrinters and may
 * preselect one with SetDefaultPrinter; each list item carries its Printer in Tag. The two lists'
 * commit handlers store the chosen printer and the parsed copy count in fields that the Printer
 * and Copies properties return. UpdateView keeps Print disabled while no printer is selected, and
 * runs on activation and after either setter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views {
	public class SelectPrinterView : PocketView, ISelectPrinterView {
		/// <summary>
		/// Assigned only by the copies list's commit handler, and reset to 0 when that list has no
		/// selection.
		/// </summary>
		private int copies = 0;
		/// <summary>
		/// Assigned only by the printers list's commit handler, from the selected item's Tag.
		/// </summary>
		private Printer printerParameters = null;

		public SelectPrinterView() {
			InitializeComponent();
			pocketComboBoxPrinters.Font = PocketIq2Style.DefaultListItemFont;
			pocketComboBoxPrinters.ItemHeight = 80;
			pocketComboBoxCopies.Font = PocketIq2Style.DefaultListItemFont;
			pocketComboBoxCopies.ItemHeight = 80;
			// Preselects the first copy-count entry; the copies field is not assigned here.
			pocketComboBoxCopies.SelectedIndex = 0;
		}

		public override void OnActivated() {
			UpdateView();
			base.OnActivated();
		}

		private void UpdateView() {
			pocketButtonPrint.Enabled = pocketComboBoxPrinters.SelectedItem != null;
		}

		private void pocketButtonPrint_Click(object sender, EventArgs e) {
			if (Print != null) {
				Print(this, EventArgs.Empty);
			}
		}

		private void pocketButtonCancel_Click(object sender, EventArgs e) {
			if (Cancel != null) {
				Cancel(this, EventArgs.Empty);
			}
		}

		public event EventHandler Cancel;

		public event EventHandler Print;

        public string Caption
        {
			get { return pocketHeader1.Text; }
            set { pocketHeader1.Text = value; }
        }

		public Printer Printer {
			get { return printerParameters; }
		}

		public int Copies {
			get { return copies; }
		}

		private void pocketComboBoxCopies_SelectionChangeCommitted(object sender, EventArgs e) {
			if (pocketComboBoxCopies.SelectedIndex == -1) {
				copies = 0;
			} else {
				// Parses the chosen entry's text into copies.
				ParseHelper.TryParse(pocketComboBoxCopies.SelectedItem.ToString(), out copies);
			}
		}

		private void pocketComboBoxPrinters_SelectionChangeCommitted(object sender, EventArgs e) {
			if (pocketComboBoxPrinters.SelectedIndex == -1) {
				printerParameters = null;
			} else {
				// Tag holds the Printer that SetDisplayedPrinters attached, so this cast recovers
				// it.
				printerParameters = (Printer)pocketComboBoxPrinters.SelectedItem.Tag;
			}
		}

		public void SetDefaultPrinter(Printer printer) {
			if (printer == null) {
				pocketComboBoxPrinters.SelectedIndex = -1;
			} else {
				// Compares each item's Tag with == and stops at the first match; with no match the
				// selection stays unchanged.
				foreach (PocketListItem item in pocketComboBoxPrinters.Items) {
					Printer itemPrinter = (Printer)item.Tag;
					if (itemPrinter == printer) {
						pocketComboBoxPrinters.SelectedItem = item;
						break;
					}
				}
			}

			UpdateView();
		}

		public void SetDisplayedPrinters(IEnumerable<Printer> printers) {
			// Batches the clear and refill so the list redraws once.
			pocketComboBoxPrinters.BeginUpdate();
			pocketComboBoxPrinters.Items.Clear();

			foreach (Printer printer in printers) {
				PocketListItem item = new PocketListItem(printer.Name);
				item.Tag = printer;
				pocketComboBoxPrinters.Items.Add(item);
			}

			pocketComboBoxPrinters.EndUpdate();

			// Rechecks the Print button, since Clear can remove the previous selection.
			UpdateView();
		}


		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPrinterView));
			PocketListItem pocketListItem1 = new PocketListItem();
			PocketListItem pocketListItem2 = new PocketListItem();
			PocketListItem pocketListItem3 = new PocketListItem();
			PocketListItem pocketListItem4 = new PocketListItem();
			PocketListItem pocketListItem5 = new PocketListItem();
			pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			pocketLabelPrinter = new Dorvodor.PocketIQ.Controls.PocketLabel();
			pocketLabelCopies = new Dorvodor.PocketIQ.Controls.PocketLabel();
			pocketButtonPrint = new Dorvodor.PocketIQ.Controls.PocketButton();
			pocketButtonCancel = new Dorvodor.PocketIQ.Controls.PocketButton();
			pocketComboBoxPrinters = new Dorvodor.PocketIQ.Controls.PocketComboBox();
			pocketComboBoxCopies = new Dorvodor.PocketIQ.Controls.PocketComboBox();
			panel1 = new System.Windows.Forms.Panel();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(pocketHeader1, "pocketHeader1");
			pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketLabelPrinter
			// 
			pocketLabelPrinter.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(pocketLabelPrinter, "pocketLabelPrinter");
			pocketLabelPrinter.Name = "pocketLabelPrinter";
			// 
			// pocketLabelCopies
			// 
			pocketLabelCopies.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(pocketLabelCopies, "pocketLabelCopies");
			pocketLabelCopies.Name = "pocketLabelCopies";
			// 
			// pocketButtonPrint
			// 
			resources.ApplyResources(pocketButtonPrint, "pocketButtonPrint");
			pocketButtonPrint.Name = "pocketButtonPrint";
			pocketButtonPrint.Click += new System.EventHandler(pocketButtonPrint_Click);
			// 
			// pocketButtonCancel
			// 
			resources.ApplyResources(pocketButtonCancel, "pocketButtonCancel");
			pocketButtonCancel.Name = "pocketButtonCancel";
			pocketButtonCancel.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Secondary;
			pocketButtonCancel.Click += new System.EventHandler(pocketButtonCancel_Click);
			// 
			// pocketComboBoxPrinters
			// 
			resources.ApplyResources(pocketComboBoxPrinters, "pocketComboBoxPrinters");
			pocketComboBoxPrinters.Name = "pocketComboBoxPrinters";
			pocketComboBoxPrinters.SelectionChangeCommitted += new EventHandler(pocketComboBoxPrinters_SelectionChangeCommitted);
			// 
			// pocketComboBoxCopies
			// 
			resources.ApplyResources(pocketComboBoxCopies, "pocketComboBoxCopies");
			resources.ApplyResources(pocketListItem1, "pocketListItem1");
			resources.ApplyResources(pocketListItem2, "pocketListItem2");
			resources.ApplyResources(pocketListItem3, "pocketListItem3");
			resources.ApplyResources(pocketListItem4, "pocketListItem4");
			resources.ApplyResources(pocketListItem5, "pocketListItem5");
			pocketComboBoxCopies.Items.AddRange(new Dorvodor.PocketIQ.Controls.PocketListItem[] {
            pocketListItem1,
            pocketListItem2,
            pocketListItem3,
            pocketListItem4,
            pocketListItem5});
			pocketComboBoxCopies.Name = "pocketComboBoxCopies";
			pocketComboBoxCopies.SelectionChangeCommitted += new EventHandler(pocketComboBoxCopies_SelectionChangeCommitted);
			// 
			// panel1
			// 
			panel1.Controls.Add(pocketComboBoxCopies);
			panel1.Controls.Add(pocketComboBoxPrinters);
			panel1.Controls.Add(pocketButtonCancel);
			panel1.Controls.Add(pocketButtonPrint);
			panel1.Controls.Add(pocketLabelCopies);
			panel1.Controls.Add(pocketLabelPrinter);
			resources.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			// 
			// SelectPrinterView
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(panel1);
			Controls.Add(pocketHeader1);
			Name = "SelectPrinterView";
			resources.ApplyResources(this, "$this");
			panel1.ResumeLayout(false);
			ResumeLayout(false);

		}


		#endregion

		private System.ComponentModel.IContainer components = null;
		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelPrinter;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCopies;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonPrint;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonCancel;
		private Dorvodor.PocketIQ.Controls.PocketComboBox pocketComboBoxPrinters;
		private Dorvodor.PocketIQ.Controls.PocketComboBox pocketComboBoxCopies;
		private Panel panel1;
	}
}
