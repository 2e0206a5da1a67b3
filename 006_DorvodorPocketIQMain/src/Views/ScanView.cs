/*
 * Form that shows progress while a vehicle is connected and scanned. A picture box blinks between
 * dim and yellow circles, driven by a 500 ms timer, and a list shows one row per visible module.
 * Outside callers drive it through three update methods, and the last connection type they report
 * is kept to decide whether scan updates apply and whether the view may be left. Image indexes 0
 * and 1 refer to the check and cross icons added to the image list in the constructor.
 */
using System.Collections.Generic;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class ScanView : PocketView, IScanView
    {
        ConnectionType connectionType;
        System.Drawing.Image imageDim;
        System.Drawing.Image imageGreen;
        System.Drawing.Image imageYellow;

        /// <summary>
        /// Stops the timer before disposing it and the circle images, so no Tick can assign an
        /// image that has already been disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timerUpdateView.Enabled = false;
                timerUpdateView.Dispose();
                imageDim.Dispose();
                imageGreen.Dispose();
                imageYellow.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pictureBoxVehicle = new System.Windows.Forms.PictureBox();
            this.pocketLabelVehicle = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.timerUpdateView = new System.Windows.Forms.Timer();
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pictureBoxVehicle
            // 
            this.pictureBoxVehicle.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pictureBoxVehicle, "pictureBoxVehicle");
            this.pictureBoxVehicle.Name = "pictureBoxVehicle";
            // 
            // pocketLabelVehicle
            // 
            resources.ApplyResources(this.pocketLabelVehicle, "pocketLabelVehicle");
            this.pocketLabelVehicle.BackColor = System.Drawing.Color.White;
            this.pocketLabelVehicle.Name = "pocketLabelVehicle";
            // 
            // timerUpdateView
            // 
            this.timerUpdateView.Interval = 500;
            this.timerUpdateView.Tick += new System.EventHandler(this.timerUpdateView_Tick);
            // 
            // pocketList1
            // 
            resources.ApplyResources(this.pocketList1, "pocketList1");
            this.pocketList1.ImageList = this.imageList1;
            this.pocketList1.Name = "pocketList1";
            // 
            // imageList1
            // 
            resources.ApplyResources(this.imageList1, "imageList1");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketList1);
            this.panel1.Controls.Add(this.pocketLabelVehicle);
            this.panel1.Controls.Add(this.pictureBoxVehicle);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ScanView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ScanView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// The connection type starts as Complete, so UpdateScanVehicleStatus acts even before any
        /// connection status has been reported. The order of the two image list additions fixes
        /// index 0 as the check and index 1 as the cross.
        /// </summary>
        public ScanView()
        {
            InitializeComponent();

            pocketLabelVehicle.Font = Dorvodor.PocketIQ.Controls.PocketIq2Style.HeadingFont;
            pocketList1.Font = Dorvodor.PocketIQ.Controls.PocketIq2Style.MenuListItemFont;
            pocketList1.ItemHeight = 100;

            connectionType = ConnectionType.Complete;

            imageList1.Images.Add(Dorvodor.PocketIQ.Main.Properties.Resources.Checked__Green_HD);
            imageList1.Images.Add(Dorvodor.PocketIQ.Main.Properties.Resources.Close__Red_HD);

            imageDim = Dorvodor.PocketIQ.Main.Properties.Resources.Circle_Grey_HD;
            imageGreen = Dorvodor.PocketIQ.Main.Properties.Resources.Circle_Green_HD;
            imageYellow = Dorvodor.PocketIQ.Main.Properties.Resources.Circle_Yellow_HD;
        }

        #region Public Methods

        /// <summary>
        /// Cancels deactivation while a scan connection is in progress, which keeps the user on
        /// this view until the scan state changes.
        /// </summary>
        public override void OnDeactivating(GenericCancelEventArgs<ISmartPart> e)
        {
            if (connectionType == ConnectionType.Scan)
                e.Cancel = true;

            base.OnDeactivating(e);
        }

        /// <summary>
        /// Alternates the image on each tick by reference comparison. Any image other than the dim
        /// one, including green or none, becomes dim on the next tick, and dim becomes yellow.
        /// </summary>
        void timerUpdateView_Tick(object sender, System.EventArgs e)
        {
            if (pictureBoxVehicle.Image == imageDim)
            {
                pictureBoxVehicle.Image = imageYellow;
            }
            else
                pictureBoxVehicle.Image = imageDim;
        }

        /// <summary>
        /// Stores the type for later checks. Scan only starts the blink, and if no image is set the
        /// first tick shows dim. Disconnect also clears the list. Any other type, including
        /// Complete, clears the label and image and stops the timer.
        /// </summary>
        public void UpdateConnectionStatus(ConnectionType connectionType)
        {
            this.connectionType = connectionType;
            switch (connectionType)
            {
                case ConnectionType.Scan:
                    this.pocketLabelVehicle.Text = Strings.ScanningFaults;
                    timerUpdateView.Enabled = true;
                    break;
                case ConnectionType.Disconnect:
                    this.pocketLabelVehicle.Text = Strings.Disconnecting;
                    pocketList1.Items.Clear();
                    pictureBoxVehicle.Image = imageDim;
                    timerUpdateView.Enabled = true;
                    break;
                default:
                    this.pocketLabelVehicle.Text = string.Empty;
                    pictureBoxVehicle.Image = null;
                    timerUpdateView.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// The module list is filled only on a Scanning call that finds it empty. Later Scanning
        /// calls only update the rows already shown, and the label depends on whether the scan mode
        /// is File.
        /// </summary>
        public void UpdateConnectVehicleState(ConnectVehicleState state, IList<Module> modules, AutoIdScanMode scanMode)
        {
            switch (state)
            {
                case ConnectVehicleState.Scanning:

                    if (scanMode == AutoIdScanMode.File)
                        pocketLabelVehicle.Text = Strings.DetectingModule;
                    else
                        pocketLabelVehicle.Text = Strings.ScanningFaults;

                    // Rows are matched to modules by comparing the row's Tag with == against each
                    // module. A registered module gets the check, a nonzero registration result
                    // gets the cross, and otherwise the icon is left unchanged.
                    if (pocketList1.Items.Count > 0)
                    {
                        if (modules == null) break;
                        foreach (Module module in modules)
                        {
                            foreach (PocketListItem pocketListItem in pocketList1.Items)
                            {
                                Module pktModule = pocketListItem.Tag as Module;
                                if (module == pktModule)
                                {
                                    if (module.Registered)
                                        pocketListItem.ImageIndex = 0;
                                    else if (module.RegistrationResult != 0)
                                        pocketListItem.ImageIndex = 1;

                                    pocketListItem.Text = module.Name;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only modules whose Visible is true get a row. Each row is not
                        // selectable, shows the application name as sub-text and keeps the module
                        // in Tag for later matching.
                        if (modules == null) break;
                        foreach (Module module in modules)
                        {
                            if (module.Visible == true)
                            {
                                PocketListItem pocketListItem = new PocketListItem(module.Name);
                                pocketListItem.Selectable = false;
                                pocketListItem.ShowSubText = true;
                                pocketListItem.SubText = module.ApplicationName;
                                pocketListItem.Tag = module;
                                pocketList1.Items.Add(pocketListItem);
                            }
                        }
                    }
                    break;
                // Complete sets the label and green image but leaves the timer's state unchanged.
                case ConnectVehicleState.Complete:
                    this.pocketLabelVehicle.Text = Strings.ScanComplete;
                    this.pictureBoxVehicle.Image = imageGreen;
                    break;
                case ConnectVehicleState.Failure:
                    pocketList1.Items.Clear();
                    break;
            }
        }

        /// <summary>
        /// Ignored while a scan or disconnect is in progress. Scanning resets the label, image and
        /// list and starts the blink, and any other state stops the timer.
        /// </summary>
        public void UpdateScanVehicleStatus(ScanVehicleState state)
        {
            if (connectionType == ConnectionType.Complete)
            {
                switch (state)
                {
                    case ScanVehicleState.Scanning:
                        pocketLabelVehicle.Text = Strings.ScanningVehicle;
                        pictureBoxVehicle.Image = imageDim;
                        pocketList1.Items.Clear();
                        timerUpdateView.Enabled = true;
                        break;
                    default:
                        timerUpdateView.Enabled = false;
                        break;
                }
            }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private System.Windows.Forms.PictureBox pictureBoxVehicle;
        private PocketLabel pocketLabelVehicle;
        /// <summary>
        /// Its Tick handler drives the blink at the 500 ms interval set in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdateView;
        private PocketList pocketList1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
    }
}
