/*
 * Lists files for a chosen vehicle and file type, and lets the user check files to copy or delete,
 * or open one file's details. The owner fills both combo boxes and the file list through the Set
 * methods. User actions come back only as events carrying a string or FileInfo objects; the view
 * itself does not copy or delete anything. Each list row keeps its FileInfo in Tag, and
 * RemoveDisplayedFile, GetSelectedFiles and the View-column click all read it back from there.
 * UpdateView runs after each list or selection change and each check toggle, and enables Copy and
 * Delete only while at least one row is checked.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using Dorvodor.IQ.AlphaControls;
    using Dorvodor.IQ.TouchControls;
    using Dorvodor.PocketIQ.Controls;
    using Dorvodor.PocketIQ.Infrastructure;
    using OpenNETCF.IoC;

    public class ManageFilesView : PocketView, IManageFilesView, IDisposable
    {
        /// <summary>
        /// Zero-based index of the third column added in the constructor (Date, Time, View); clicks
        /// on this sub-item open a file's details.
        /// </summary>
        private const int ViewColumnIndex = 2;
        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelChassis;
        private PocketButton pocketButtonCopy;
        private PocketButton pocketButtonDelete;
        private PocketList pocketList1;
        private PocketComboBox pocketComboBoxVehicles;
        private PocketComboBox pocketComboBoxFileTypes;
        private PocketLabel pocketLabelFileType;
        /// <summary>
        /// Created with the components container, so disposing that container in Dispose also
        /// disposes this list. Image index 0 is the magnifier added in the constructor.
        /// </summary>
        private AlphaImageList pocketImageList1;
        private System.Windows.Forms.Panel panel1;

        public ManageFilesView()
        {
            this.InitializeComponent();

            // The date column is marked Spring, while the time and view columns get fixed widths
            // of 220 and 120.
            PocketListColumnHeader nameColumnHeader = new PocketListColumnHeader(Strings.Date)
            {
                Spring = true
            };
            PocketListColumnHeader dateColumnHeader = new PocketListColumnHeader(Strings.Time)
            {
                Width = 220
            };
            PocketListColumnHeader viewColumnHeader = new PocketListColumnHeader(Strings.View)
            {
                Width = 120
            };

            // The order must stay Date, Time, View, to match the two sub-items added per row in
            // SetDisplayedFiles and the value of ViewColumnIndex.
            this.pocketList1.Columns.AddRange(new PocketListColumnHeader[] { nameColumnHeader, dateColumnHeader, viewColumnHeader });

            // Replaces the designer's 12x12 image size. The magnifier image is only loaded here, on
            // the device, and it is image index 0 used by the View column.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                this.pocketImageList1.ImageSize = new Size(32, 32);
                this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Main.Resources.magnifying_glass_HD.png"));
            }
        }

        public event EventHandler<GenericEventArgs<IEnumerable<FileInfo>>> CopyFiles;

        public event EventHandler<GenericEventArgs<IEnumerable<FileInfo>>> DeleteFiles;

        public event EventHandler<GenericEventArgs<string>> SelectedFileTypeChanged;

        public event EventHandler<GenericEventArgs<string>> SelectedIdChanged;

        public event EventHandler<GenericEventArgs<FileInfo>> ShowDetails;

        /// <summary>
        /// Disposing components also releases pocketImageList1, which was created inside that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageFilesView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelChassis = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonCopy = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonDelete = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
            this.pocketImageList1 = new Dorvodor.IQ.AlphaControls.AlphaImageList(this.components);
            this.pocketComboBoxVehicles = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketComboBoxFileTypes = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketLabelFileType = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketLabelChassis
            // 
            resources.ApplyResources(this.pocketLabelChassis, "pocketLabelChassis");
            this.pocketLabelChassis.Name = "pocketLabelChassis";
            // 
            // pocketButtonCopy
            // 
            resources.ApplyResources(this.pocketButtonCopy, "pocketButtonCopy");
            this.pocketButtonCopy.Name = "pocketButtonCopy";
            this.pocketButtonCopy.Click += new System.EventHandler(this.pocketButtonCopy_Click);
            // 
            // pocketButtonDelete
            // 
            resources.ApplyResources(this.pocketButtonDelete, "pocketButtonDelete");
            this.pocketButtonDelete.Name = "pocketButtonDelete";
            this.pocketButtonDelete.Click += new System.EventHandler(this.pocketButtonDelete_Click);
            // 
            // pocketList1
            // 
            this.pocketList1.AlphaImageList = this.pocketImageList1;
            resources.ApplyResources(this.pocketList1, "pocketList1");
            this.pocketList1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pocketList1.CheckBoxes = true;
            this.pocketList1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.SubItemClicked += new Dorvodor.IQ.TouchControls.TouchListSubItemClickedEventHandler(this.pocketList1_SubItemClicked);
            this.pocketList1.ItemChecked += new Dorvodor.IQ.TouchControls.TouchListItemCheckedEventHandler(this.pocketList1_ItemChecked);
            // 
            // pocketImageList1
            // 
            this.pocketImageList1.ImageSize = new System.Drawing.Size(12, 12);
            // 
            // pocketComboBoxVehicles
            // 
            resources.ApplyResources(this.pocketComboBoxVehicles, "pocketComboBoxVehicles");
            this.pocketComboBoxVehicles.Name = "pocketComboBoxVehicles";
            this.pocketComboBoxVehicles.SelectionChangeCommitted += new System.EventHandler(this.pocketComboBoxVehicles_SelectionChangeCommitted);
            // 
            // pocketComboBoxFileTypes
            // 
            resources.ApplyResources(this.pocketComboBoxFileTypes, "pocketComboBoxFileTypes");
            this.pocketComboBoxFileTypes.Name = "pocketComboBoxFileTypes";
            this.pocketComboBoxFileTypes.SelectionChangeCommitted += new System.EventHandler(this.pocketComboBoxFileType_SelectionChangeCommitted);
            // 
            // pocketLabelFileType
            // 
            resources.ApplyResources(this.pocketLabelFileType, "pocketLabelFileType");
            this.pocketLabelFileType.Name = "pocketLabelFileType";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelFileType);
            this.panel1.Controls.Add(this.pocketComboBoxFileTypes);
            this.panel1.Controls.Add(this.pocketComboBoxVehicles);
            this.panel1.Controls.Add(this.pocketList1);
            this.panel1.Controls.Add(this.pocketButtonDelete);
            this.panel1.Controls.Add(this.pocketButtonCopy);
            this.panel1.Controls.Add(this.pocketLabelChassis);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ManageFilesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ManageFilesView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        public override void OnActivated()
        {
            base.OnActivated();

            // Puts focus on the vehicle combo box each time the view is activated, after the base
            // activation has run.
            this.pocketComboBoxVehicles.Focus();
        }

        /// <summary>
        /// Removes the first row whose tagged FileInfo has the same FullName as file. Rows without
        /// a FileInfo tag are skipped, and nothing happens when no row matches. The match is by
        /// path string, so a new FileInfo for the same path also works.
        /// </summary>
        public void RemoveDisplayedFile(FileInfo file)
        {
            PocketListItem itemToRemove = null;
            foreach (PocketListItem listItem in this.pocketList1.Items)
            {
                FileInfo f = listItem.Tag as FileInfo;
                if (f != null && f.FullName == file.FullName)
                {
                    itemToRemove = listItem;
                    break;
                }
            }

            if (itemToRemove != null)
            {
                this.pocketList1.Items.Remove(itemToRemove);
            }
        }

        /// <summary>
        /// Rebuilds the list between BeginUpdate and EndUpdate, and a null sequence leaves it
        /// empty. For a file created at 14:05 on some day, the row text is that day's short date,
        /// the first sub-item is the short time, and the second is empty text with image 0.
        /// </summary>
        public void SetDisplayedFiles(IEnumerable<FileInfo> files)
        {
            this.pocketList1.BeginUpdate();
            this.pocketList1.Items.Clear();
            if (files != null)
            {
                foreach (FileInfo file in files)
                {
                    string itemName = file.CreationTime.ToShortDateString();
                    string itemDate = file.CreationTime.ToShortTimeString();

                    PocketListItem listItem = new PocketListItem(itemName);
                    listItem.SubItems.Add(itemDate);
                    listItem.SubItems.Add(string.Empty, 0);
                    listItem.Tag = file;

                    this.pocketList1.Items.Add(listItem);
                }
            }

            this.pocketList1.EndUpdate();
            // Recomputes the button state from the rebuilt list's checked rows.
            this.UpdateView();
        }

        /// <summary>
        /// Refills the file type combo with one item per string, and null leaves it empty. Choosing
        /// an item is left to SetSelectedFileType.
        /// </summary>
        public void SetDisplayedFileTypes(IEnumerable<string> items)
        {
            this.pocketComboBoxFileTypes.BeginUpdate();
            this.pocketComboBoxFileTypes.Items.Clear();
            if (items != null)
            {
                foreach (string vId in items)
                {
                    PocketListItem listItem = new PocketListItem(vId);
                    this.pocketComboBoxFileTypes.Items.Add(listItem);
                }
            }

            this.pocketComboBoxFileTypes.EndUpdate();
            this.UpdateView();
        }

        /// <summary>
        /// Clears the file list first, so no rows from the previous type remain until
        /// SetDisplayedFiles supplies new ones. Then it selects the first combo item whose text
        /// equals fileType; with no match, the combo selection is not changed.
        /// </summary>
        public void SetSelectedFileType(string fileType)
        {
            this.pocketList1.BeginUpdate();
            this.pocketList1.Items.Clear();
            this.pocketList1.EndUpdate();

            foreach (PocketListItem item in this.pocketComboBoxFileTypes.Items)
            {
                if (item.Text == fileType)
                {
                    this.pocketComboBoxFileTypes.SelectedItem = item;
                    break;
                }
            }

            this.UpdateView();
        }

        /// <summary>
        /// Same refill pattern as SetDisplayedFileTypes, applied to the vehicle combo.
        /// </summary>
        public void SetDisplayedVehicleIds(IEnumerable<string> items)
        {
            this.pocketComboBoxVehicles.BeginUpdate();
            this.pocketComboBoxVehicles.Items.Clear();
            if (items != null)
            {
                foreach (string vId in items)
                {
                    PocketListItem listItem = new PocketListItem(vId);
                    this.pocketComboBoxVehicles.Items.Add(listItem);
                }
            }

            this.pocketComboBoxVehicles.EndUpdate();
            this.UpdateView();
        }

        /// <summary>
        /// Empties the file list, then selects the first vehicle item with matching text; without a
        /// match the selection stays as it was.
        /// </summary>
        public void SetSelectedVehicleId(string vehicleId)
        {
            this.pocketList1.BeginUpdate();
            this.pocketList1.Items.Clear();
            this.pocketList1.EndUpdate();

            foreach (PocketListItem item in this.pocketComboBoxVehicles.Items)
            {
                if (item.Text == vehicleId)
                {
                    this.pocketComboBoxVehicles.SelectedItem = item;
                    break;
                }
            }

            this.UpdateView();
        }

        /// <summary>
        /// Raises CopyFiles with the checked files. UpdateView disables this button while nothing
        /// is checked.
        /// </summary>
        private void pocketButtonCopy_Click(object sender, EventArgs e)
        {
            List<FileInfo> selectedFiles = this.GetSelectedFiles();

            if (this.CopyFiles != null)
            {
                this.CopyFiles(this, new GenericEventArgs<IEnumerable<FileInfo>>(selectedFiles));
            }
        }

        private void pocketButtonDelete_Click(object sender, EventArgs e)
        {
            List<FileInfo> selectedFiles = this.GetSelectedFiles();

            if (this.DeleteFiles != null)
            {
                this.DeleteFiles(this, new GenericEventArgs<IEnumerable<FileInfo>>(selectedFiles));
            }
        }

        /// <summary>
        /// A SelectedIndex of -1 means no item is chosen, so no event is raised; otherwise the
        /// selected item's string form is sent.
        /// </summary>
        private void pocketComboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.pocketComboBoxFileTypes.SelectedIndex != -1)
            {
                var fileType = this.pocketComboBoxFileTypes.SelectedItem.ToString();
                if (this.SelectedFileTypeChanged != null)
                {
                    this.SelectedFileTypeChanged(this, new GenericEventArgs<string>(fileType));
                }
            }
        }

        private void pocketComboBoxVehicles_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.pocketComboBoxVehicles.SelectedIndex != -1)
            {
                var vehicle = this.pocketComboBoxVehicles.SelectedItem.ToString();
                if (this.SelectedIdChanged != null)
                {
                    this.SelectedIdChanged(this, new GenericEventArgs<string>(vehicle));
                }
            }
        }

        /// <summary>
        /// Each check toggle can change whether any row is checked, so the button state is
        /// recomputed.
        /// </summary>
        private void pocketList1_ItemChecked(object sender, TouchListItemCheckedEventArgs e)
        {
            this.UpdateView();
        }

        /// <summary>
        /// Only clicks on the View column act. e.ItemIndex indexes Items directly to reach the
        /// row's tagged FileInfo, and rows without one raise nothing.
        /// </summary>
        private void pocketList1_SubItemClicked(object sender, TouchListSubItemClickedEventArgs e)
        {
            if (e.SubItemIndex == ViewColumnIndex)
            {
                FileInfo fileInfo = this.pocketList1.Items[e.ItemIndex].Tag as FileInfo;
                if (fileInfo != null && this.ShowDetails != null)
                {
                    this.ShowDetails(this, new GenericEventArgs<FileInfo>(fileInfo));
                }
            }
        }

        /// <summary>
        /// Collects the FileInfo tags of checked rows in CheckedItems order, skipping rows without
        /// one. Returns an empty list when nothing is checked.
        /// </summary>
        private List<FileInfo> GetSelectedFiles()
        {
            var selectedFiles = new List<FileInfo>();

            PocketListItem[] items = this.pocketList1.CheckedItems;

            foreach (PocketListItem item in items)
            {
                FileInfo fileInfo = item.Tag as FileInfo;
                if (fileInfo != null)
                {
                    selectedFiles.Add(fileInfo);
                }
            }

            return selectedFiles;
        }

        /// <summary>
        /// Checked rows decide the state, not all rows: a list of 5 files with none checked keeps
        /// both buttons disabled.
        /// </summary>
        private void UpdateView()
        {
            bool hasItems = this.pocketList1.CheckedItems.Length > 0;
            this.pocketButtonCopy.Enabled = hasItems;
            this.pocketButtonDelete.Enabled = hasItems;
        }
    }
}
