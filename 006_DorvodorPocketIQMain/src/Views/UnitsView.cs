/*
 * Lets the user pick English or Metric units and raises SaveClicked when Save is pressed; the
 * presenter writes Units to show the stored choice and reads it back on save. Units maps the two
 * radio buttons to a nullable value, so a screen with nothing chosen can be told apart from a real
 * choice.
 */
using System;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Chooses the unit of measure with two radio buttons; neither checked reads as null.
    /// </summary>
    public class UnitsView : PocketView, IUnitsView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private PocketHeader pocketHeader1;
        private PocketRadioButton pocketRadioButtonEnglish;
        private PocketRadioButton pocketRadioButtonMetric;
        private PocketButton pocketButtonSave;

        public UnitsView()
        {
            InitializeComponent();
        }

        #region Event Handlers

        private void pocketButtonSave_Click(object sender, EventArgs e)
        {
            if (SaveClicked != null)
            {
                SaveClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IUnitsView Members

        public event EventHandler SaveClicked;

        public UnitOfMeasure? Units
        {
            get
            {
                // English is tested first, so if both buttons were checked the getter would return
                // English.
                if (pocketRadioButtonEnglish.Checked)
                {
                    return UnitOfMeasure.English;
                }
                if (pocketRadioButtonMetric.Checked)
                {
                    return UnitOfMeasure.Metric;
                }
                return null;
            }
            set
            {
                // Lifted comparisons make null unequal to both values, so writing null unchecks
                // both buttons and the getter then returns null.
                pocketRadioButtonEnglish.Checked = (value == UnitOfMeasure.English);
                pocketRadioButtonMetric.Checked = (value == UnitOfMeasure.Metric);
            }
        }

        #endregion

        #region Component Initialization

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketRadioButtonEnglish = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketRadioButtonMetric = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketButtonSave = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketRadioButtonEnglish);
            this.panel1.Controls.Add(this.pocketRadioButtonMetric);
            this.panel1.Controls.Add(this.pocketButtonSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketRadioButtonEnglish
            // 
            this.pocketRadioButtonEnglish.Location = new System.Drawing.Point(40, 40);
            this.pocketRadioButtonEnglish.Name = "pocketRadioButtonEnglish";
            this.pocketRadioButtonEnglish.Size = new System.Drawing.Size(640, 70);
            this.pocketRadioButtonEnglish.TabIndex = 0;
            this.pocketRadioButtonEnglish.Text = "English";
            // 
            // pocketRadioButtonMetric
            // 
            this.pocketRadioButtonMetric.Location = new System.Drawing.Point(40, 130);
            this.pocketRadioButtonMetric.Name = "pocketRadioButtonMetric";
            this.pocketRadioButtonMetric.Size = new System.Drawing.Size(640, 70);
            this.pocketRadioButtonMetric.TabIndex = 1;
            this.pocketRadioButtonMetric.Text = "Metric";
            // 
            // pocketButtonSave
            // 
            this.pocketButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonSave.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonSave.Name = "pocketButtonSave";
            this.pocketButtonSave.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonSave.TabIndex = 2;
            this.pocketButtonSave.Text = "Save";
            this.pocketButtonSave.Click += new System.EventHandler(this.pocketButtonSave_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Units";
            // 
            // UnitsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "UnitsView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
