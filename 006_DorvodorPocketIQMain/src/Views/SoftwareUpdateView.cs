/*
 * Shows a list of installers, each with a version or status line and an icon, plus an Install All
 * button that raises the Install event. ShowInstallers rebuilds the rows, and each row's Tag holds
 * its ICabItem. UpdateInstaller refreshes one row's text and icon when its status changes. Setting
 * TaskRunning starts or stops a timer that cycles waiting frames on rows still in progress, and it
 * also re-evaluates whether the button is enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Presenters;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Main.Entities;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Common;
using Dorvodor.IQ.CabSupport;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class SoftwareUpdateView : PocketView, ISoftwareUpdateView
    {
        /// <summary>
        /// Index of the last waiting frame; the constructor adds the waiting images first, so
        /// frames 0 to 7 are the eight waiting images.
        /// </summary>
        private const int WaitingIndexEnd = 7;

        public event EventHandler Install;

        bool taskRunning;
        /// <summary>
        /// Current animation frame, shared by every animating row so they all move in step.
        /// </summary>
        int waitingIndex;

        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketButton buttonInstall;
        private PocketList pocketList1;
        private AlphaImageList pocketImageList1;
        private System.Windows.Forms.Timer timerAnimate;
        private Panel panel1;

        #region Ctors
        public SoftwareUpdateView()
        {
            InitializeComponent();

            pocketList1.Font = PocketIq2Style.MenuListItemFont;
            pocketList1.ItemHeight = 100;

            // The order images are added here fixes their indices: the timer uses indices 0 to 7
            // directly as waiting frames, so new images must go after these.
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_1_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_2_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_3_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_4_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_5_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_6_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_7_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Waiting_8_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Checked__Green_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Close__Red_HD.png"));
            this.pocketImageList1.Images.Add(AlphaImage.CreateFromResource(@"Dorvodor.PocketIQ.Main.Resources.Empty_48x48.png"));
            this.pocketImageList1.ImageSize = new System.Drawing.Size(48, 48);
        }
        #endregion

        /// <summary>
        /// Does nothing if either argument is null; otherwise replaces the version subtext with a
        /// status description and picks the icon from the status.
        /// </summary>
        private void UpdateListItem(PocketListItem item, ICabItem cabItem)
        {
            if (item != null && cabItem != null)
            {
                item.SubText = CabItemStatusHelper.GetStatusDescription(cabItem);
                item.Tag = cabItem;

                switch (cabItem.Status)
                {
                    // Any status not listed below gets the empty image.
                    default:
                        item.ImageIndex = (int)PreInstallStatusImages.Empty;
                        break;

                    // Running, Queued and Preinstalled leave ImageIndex untouched because
                    // timerAnimate_Tick sets those rows to the current waiting frame.
                    case CabStatus.Running:
                    case CabStatus.Queued:
                    case CabStatus.Preinstalled:
                        break;

                    case CabStatus.Installed:
                        item.ImageIndex = (int)PreInstallStatusImages.InstallSuccess;
                        break;

                    case CabStatus.Skipped:
                    case CabStatus.InstallFailure:
                    case CabStatus.InstallFailed:
                        item.ImageIndex = (int)PreInstallStatusImages.InstallFail;
                        break;
                }
            }
        }

        /// <summary>
        /// While a task runs the button is always disabled; otherwise it is enabled only if some
        /// row's status is not Installed, so an empty list disables it.
        /// </summary>
        private void UpdateView()
        {
            if (this.taskRunning)
            {
                this.buttonInstall.Enabled = false;
            }
            else
            {
                bool pendingInstallers = false;
                foreach(PocketListItem item in pocketList1.Items)
                {
                    ICabItem cabItem = item.Tag as ICabItem;
                    if(cabItem.Status != CabStatus.Installed)
                    {
                        pendingInstallers = true;
                        break;
                    }
                }

                this.buttonInstall.Enabled = pendingInstallers;
            }
        }

        #region ISoftwareUpdateView Members

        public bool TaskRunning
        {
            get { return this.taskRunning; }
            // Acts only on a real change, so repeated sets neither restart the timer nor recompute
            // the button.
            set 
            {
                if (this.taskRunning != value)
                {
                    this.taskRunning = value;
                    this.timerAnimate.Enabled = value;
                    this.UpdateView();
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds every row; the subtext starts as the version and is replaced by a
        /// status description once UpdateInstaller is called for that item.
        /// </summary>
        public void ShowInstallers(IEnumerable<ICabItem> installers)
        {
            pocketList1.BeginUpdate();

            pocketList1.Items.Clear();

            // A null sequence leaves the list empty, and UpdateView then disables the button.
            if (installers != null)
            {
                foreach (ICabItem item in installers)
                {
                    PocketListItem listItem = new PocketListItem();
                    listItem.Selectable = false;
                    listItem.ShowSeparator = true;
                    listItem.ShowSubText = true;
                    listItem.SubFont = PocketIq2Style.MenuListItemSubFont;
                    listItem.SubText = item.ManifestItem.Version.ToString();
                    listItem.Tag = item;
                    listItem.Text = item.ManifestItem.Description;
                    pocketList1.Items.Add(listItem);
                }
            }

            pocketList1.EndUpdate();
            UpdateView();
        }

        /// <summary>
        /// Finds the row by reference comparison of Tag with installer, so it must be the same
        /// instance passed to ShowInstallers; an unknown installer is ignored. The button state is
        /// not recomputed here.
        /// </summary>
        public void UpdateInstaller(ICabItem installer)
        {
            foreach (PocketListItem item in pocketList1.Items)
            {
                if (item.Tag == installer)
                {
                    this.UpdateListItem(item, installer);
                    break;
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raises Install only when a handler is attached.
        /// </summary>
        private void buttonInstall_Click(object sender, EventArgs e)
        {
            if( this.Install != null)
                this.Install( this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Runs every 200 ms while TaskRunning is true. For example, at frame 7 the increment gives
        /// 8, which exceeds WaitingIndexEnd and wraps to 0, so a full cycle takes 8 ticks, or 1.6
        /// s.
        /// </summary>
        private void timerAnimate_Tick(object sender, EventArgs e)
        {
            ++this.waitingIndex;

            if( this.waitingIndex > WaitingIndexEnd)
                this.waitingIndex = 0;

            foreach( PocketListItem item in this.pocketList1.Items)
            {
                ICabItem cabItem = item.Tag as ICabItem;
                // Only in-progress rows animate; finished rows keep the icon set by
                // UpdateListItem.
                if (cabItem.Status == CabStatus.Running ||
                    cabItem.Status == CabStatus.Preinstalled ||
                    cabItem.Status == CabStatus.Queued)
                {
                    item.ImageIndex = this.waitingIndex;
                }
            }
        }

        #region Designer
        /// <summary>
        /// Disposes the container, which holds the image list created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header docks at the top with a height of 60. The panel fills the remaining space,
        /// with the list at 920 high above the button at y 930. Both are anchored so they stretch
        /// with the view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pocketHeader1 = new PocketHeader();
            this.buttonInstall = new PocketButton();
            this.pocketList1 = new PocketList();
            this.pocketImageList1 = new AlphaImageList(this.components);
            this.timerAnimate = new System.Windows.Forms.Timer();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Install Updates";
            // 
            // buttonInstall
            // 
            this.buttonInstall.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.buttonInstall.Location = new System.Drawing.Point(10, 930);
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.Size = new System.Drawing.Size(700, 100);
            this.buttonInstall.TabIndex = 1;
            this.buttonInstall.Text = "Install All";
            this.buttonInstall.Click += new EventHandler(this.buttonInstall_Click);
            // 
            // pocketList1
            // 
            this.pocketList1.AlphaImageList = this.pocketImageList1;
            this.pocketList1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.pocketList1.GridLines = true;
            this.pocketList1.Location = new System.Drawing.Point(0, 0);
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.Size = new System.Drawing.Size(720, 920);
            this.pocketList1.TabIndex = 3;
            // 
            // timerAnimate
            // 
            this.timerAnimate.Interval = 200;
            this.timerAnimate.Tick += new EventHandler(this.timerAnimate_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketList1);
            this.panel1.Controls.Add(this.buttonInstall);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // SoftwareUpdateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "SoftwareUpdateView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
