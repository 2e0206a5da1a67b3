/*
 * Shows one file's details: its creation date, a vehicle id and a zoomable preview image. Copy,
 * Print and Delete requests are not handled here; they are raised as events carrying the FileInfo
 * last passed to SetFile, or null if SetFile has not been called. SetPreviewImage fits the image
 * to the viewer's width and records that zoom as the lower bound. The zoom buttons then step
 * within that bound and MaxZoomFactor, and UpdateView disables whichever button has reached its
 * limit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class FileDetailsView : PocketView, IFileDetailsView
    {
        /// <summary>
        /// Upper zoom bound; Zoom In stops here.
        /// </summary>
        private const double MaxZoomFactor = 2;
        
        private IContainer components;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonDelete;
        private PocketButton pocketButtonPrint;
        private PocketButton pocketButtonCopy;
        private TouchImageViewer pocketImageViewer1;
        private PocketLabel pocketLabelDate;
        private PocketLabel pocketLabelVehicleId;
        private Panel panel1;
        private PocketButton pocketButtonZoomOut;
        private PocketButton pocketButtonZoomIn;

        private FileInfo fileInfo;
        /// <summary>
        /// Zoom reached by FitWidth in SetPreviewImage; stays 0 until an image is set.
        /// </summary>
        private double minZoomFactor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileDetailsView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketButtonDelete = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonPrint = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonCopy = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketImageViewer1 = new Dorvodor.IQ.TouchControls.TouchImageViewer();
            this.pocketLabelDate = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelVehicleId = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketButtonZoomIn = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonZoomOut = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonDelete
            // 
            resources.ApplyResources(this.pocketButtonDelete, "pocketButtonDelete");
            this.pocketButtonDelete.Name = "pocketButtonDelete";
            this.pocketButtonDelete.Click += new System.EventHandler(this.pocketButtonDelete_Click);
            // 
            // pocketButtonPrint
            // 
            resources.ApplyResources(this.pocketButtonPrint, "pocketButtonPrint");
            this.pocketButtonPrint.Name = "pocketButtonPrint";
            this.pocketButtonPrint.Click += new System.EventHandler(this.pocketButtonPrint_Click);
            // 
            // pocketButtonCopy
            // 
            resources.ApplyResources(this.pocketButtonCopy, "pocketButtonCopy");
            this.pocketButtonCopy.Name = "pocketButtonCopy";
            this.pocketButtonCopy.Click += new System.EventHandler(this.pocketButtonCopy_Click);
            // 
            // pocketImageViewer1
            // 
            resources.ApplyResources(this.pocketImageViewer1, "pocketImageViewer1");
            this.pocketImageViewer1.BackColor = System.Drawing.Color.White;
            this.pocketImageViewer1.Name = "pocketImageViewer1";
            this.pocketImageViewer1.RestrictedScroll = true;
            // 
            // pocketLabelDate
            // 
            resources.ApplyResources(this.pocketLabelDate, "pocketLabelDate");
            this.pocketLabelDate.BackColor = System.Drawing.Color.White;
            this.pocketLabelDate.Name = "pocketLabelDate";
            // 
            // pocketLabelVehicleId
            // 
            resources.ApplyResources(this.pocketLabelVehicleId, "pocketLabelVehicleId");
            this.pocketLabelVehicleId.BackColor = System.Drawing.Color.White;
            this.pocketLabelVehicleId.Name = "pocketLabelVehicleId";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonZoomIn);
            this.panel1.Controls.Add(this.pocketButtonZoomOut);
            this.panel1.Controls.Add(this.pocketLabelVehicleId);
            this.panel1.Controls.Add(this.pocketLabelDate);
            this.panel1.Controls.Add(this.pocketImageViewer1);
            this.panel1.Controls.Add(this.pocketButtonDelete);
            this.panel1.Controls.Add(this.pocketButtonPrint);
            this.panel1.Controls.Add(this.pocketButtonCopy);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // pocketButtonZoomIn
            // 
            resources.ApplyResources(this.pocketButtonZoomIn, "pocketButtonZoomIn");
            this.pocketButtonZoomIn.Name = "pocketButtonZoomIn";
            this.pocketButtonZoomIn.Click += new System.EventHandler(this.pocketButtonZoomIn_Click);
            // 
            // pocketButtonZoomOut
            // 
            resources.ApplyResources(this.pocketButtonZoomOut, "pocketButtonZoomOut");
            this.pocketButtonZoomOut.Name = "pocketButtonZoomOut";
            this.pocketButtonZoomOut.Click += new System.EventHandler(this.pocketButtonZoomOut_Click);
            // 
            // FileDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "FileDetailsView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public FileDetailsView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Sets Cancel before calling base, then raises PrintFile, the same as tapping the Print
        /// button.
        /// </summary>
        protected override void OnPrintKeyPressed(CancelEventArgs e)
        {
            e.Cancel = true;
            if (PrintFile != null)
                PrintFile(this, new GenericEventArgs<FileInfo>(fileInfo));
            base.OnPrintKeyPressed(e);
        }

        #region IFileDetailsView Members

        public event EventHandler<GenericEventArgs<FileInfo>> CopyFile;

        public event EventHandler<GenericEventArgs<FileInfo>> PrintFile;

        public event EventHandler<GenericEventArgs<FileInfo>> DeleteFile;

        public void SetFile(FileInfo fileInfo)
        {
            this.fileInfo = fileInfo;
            // "g" gives short date plus short time, formatted with the application's culture
            // instead of the thread's.
            pocketLabelDate.Text = string.Format("{0}: {1}", Strings.Date, fileInfo.CreationTime.ToString("g", CustomResourceManager.Instance.Culture.DateTimeFormat));
        }
        
        public void SetPreviewImage(Image image)
        {
            pocketImageViewer1.Image = image;
            pocketImageViewer1.FitWidth();
            // Taken after FitWidth, so zooming out never makes the image narrower than the viewer.
            minZoomFactor = pocketImageViewer1.ZoomFactor;
            UpdateView();
        }

        public void SetVehicleId(string vehicleId)
        {
            pocketLabelVehicleId.Text = string.Format("{0}: {1}", Strings.TruckId, vehicleId);
        }

        #endregion

        private void panel1_Resize(object sender, EventArgs e)
        {
            // Viewer fills the panel below the button row, with a 10px gap. For example, panel
            // height 300 and copy button bottom 40 give top 50 and height 250.
            pocketImageViewer1.Bounds = new Rectangle(0, pocketButtonCopy.Bottom + 10, panel1.Width, panel1.Height - 10 - pocketButtonCopy.Bottom);
        }

        private void pocketButtonDelete_Click(object sender, EventArgs e)
        {
            if (DeleteFile != null)
                DeleteFile(this, new GenericEventArgs<FileInfo>(fileInfo));
        }
        
        private void pocketButtonPrint_Click(object sender, EventArgs e)
        {
            if (PrintFile != null)
                PrintFile(this, new GenericEventArgs<FileInfo>(fileInfo));
        }

        private void pocketButtonCopy_Click(object sender, EventArgs e)
        {
            if (CopyFile != null)
                CopyFile(this, new GenericEventArgs<FileInfo>(fileInfo));
        }

        private void pocketButtonZoomOut_Click(object sender, EventArgs e)
        {
            double zoomFactor = pocketImageViewer1.ZoomFactor;
            // For example, min 0.45 and zoom 0.5 give 0.4, which is clamped to 0.45; UpdateView
            // then disables Zoom Out.
            zoomFactor -= 0.1F;
            pocketImageViewer1.ZoomFactor = Math.Max(zoomFactor, minZoomFactor);
            UpdateView();
        }

        private void pocketButtonZoomIn_Click(object sender, EventArgs e)
        {
            double zoomFactor = pocketImageViewer1.ZoomFactor;
            // For example, 1.95 becomes about 2.05, which is clamped to 2; UpdateView then
            // disables Zoom In.
            zoomFactor += 0.1F;
            pocketImageViewer1.ZoomFactor = Math.Min(zoomFactor, MaxZoomFactor);
            UpdateView();
        }
        
        /// <summary>
        /// Called after every zoom change so button states follow the clamped factor.
        /// </summary>
        private void UpdateView()
        {
            pocketButtonZoomIn.Enabled = pocketImageViewer1.ZoomFactor < MaxZoomFactor;
            pocketButtonZoomOut.Enabled = pocketImageViewer1.ZoomFactor > minZoomFactor;
        }
    }
}
