/*
 * Shows a red label over a list of datapoints, each shown by its long description, with Retry and
 * Back buttons. Whoever drives the view fills the list through SetDisplayedDatapoints and listens
 * for the Back and Retry events. The button clicks raise these events only when they have
 * subscribers.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Controls;

    using IQ.Xvds;

    public class CalibrationsFailedView : PocketView, ICalibrationsFailedView
    {
        private IContainer components;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonRetry;
        private PocketButton pocketButtonBack;
        private PocketLabel pocketLabel1;
        private PocketList pocketList1;
        private Panel panel1;

        public CalibrationsFailedView()
        {
            InitializeComponent();
            // Set after InitializeComponent so it overrides any font applied from resources.
            this.pocketLabel1.Font = PocketIq2Style.SubHeadingFont;
        }

        #region ICalibrationsFailedView Members

        public event System.EventHandler Back;

        private void pocketButtonBack_Click(object sender, System.EventArgs e)
        {
            // Raised only when a handler is attached; otherwise the click does nothing.
            if (this.Back != null)
            {
                this.Back(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler Retry;

        private void pocketButtonRetry_Click(object sender, System.EventArgs e)
        {
            if (this.Retry != null)
            {
                this.Retry(this, System.EventArgs.Empty);
            }
        }

        public void SetDisplayedDatapoints(IEnumerable<Datapoint> datapoints)
        {
            // Each call replaces the whole list, with BeginUpdate and EndUpdate batching the
            // redraw. Each item's Tag keeps its Datapoint so a selected row can be mapped back to
            // it. Passing null throws at the foreach after the list has already been cleared.
            this.pocketList1.BeginUpdate();
            this.pocketList1.Items.Clear();
            foreach (Datapoint datapoint in datapoints)
            {
                PocketListItem item = new PocketListItem(datapoint.LongDescription);
                item.Tag = datapoint;
                this.pocketList1.Items.Add(item);
            }
            this.pocketList1.EndUpdate();
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CalibrationsFailedView));
            this.pocketHeader1 = new PocketHeader();
            this.pocketButtonRetry = new PocketButton();
            this.pocketButtonBack = new PocketButton();
            this.pocketLabel1 = new PocketLabel();
            this.pocketList1 = new PocketList();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonRetry
            // 
            resources.ApplyResources(this.pocketButtonRetry, "pocketButtonRetry");
            this.pocketButtonRetry.Name = "pocketButtonRetry";
            this.pocketButtonRetry.Click += new System.EventHandler(this.pocketButtonRetry_Click);
            // 
            // pocketButtonBack
            // 
            resources.ApplyResources(this.pocketButtonBack, "pocketButtonBack");
            this.pocketButtonBack.Name = "pocketButtonBack";
            this.pocketButtonBack.Click += new System.EventHandler(this.pocketButtonBack_Click);
            // 
            // pocketLabel1
            // 
            resources.ApplyResources(this.pocketLabel1, "pocketLabel1");
            this.pocketLabel1.ForeColor = Color.Red;
            this.pocketLabel1.Name = "pocketLabel1";
            // 
            // pocketList1
            // 
            resources.ApplyResources(this.pocketList1, "pocketList1");
            this.pocketList1.Name = "pocketList1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonRetry);
            this.panel1.Controls.Add(this.pocketButtonBack);
            this.panel1.Controls.Add(this.pocketList1);
            this.panel1.Controls.Add(this.pocketLabel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // CalibrationsFailedView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "CalibrationsFailedView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
