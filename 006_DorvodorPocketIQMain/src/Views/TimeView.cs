/*
 * Shows hour and minute pickers with AM and PM buttons and raises ApplyClicked when Apply is
 * pressed; the presenter reads Hour and Minute and reports problems through ShowMessage. The hour
 * list holds only twelve rows, so Hour combines the row index with the PM button: the index
 * carries the hour modulo 12 and PM adds 12. Minute rows line up with their values, so the minute
 * index is the minute itself.
 */
using System;
using System.Globalization;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Sets the device time on a 12-hour clock: hour and minute lists with AM and PM buttons.
    /// Hour is read and written as 0 to 23; a list with no selection reads as -1.
    /// </summary>
    public class TimeView : PocketView, ITimeView
    {
        /// <summary>
        /// Never assigned here, so Dispose's null check is what keeps it from failing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelHour;
        private PocketLabel pocketLabelMinute;
        private PocketComboBox pocketComboBoxHour;
        private PocketComboBox pocketComboBoxMinute;
        private PocketRadioButton pocketRadioButtonAM;
        private PocketRadioButton pocketRadioButtonPM;
        private PocketLabel pocketLabelMessage;
        private PocketButton pocketButtonApply;

        public TimeView()
        {
            InitializeComponent();

            // Index 0 is 12 o'clock, then 1 to 11.
            for (int hour = 0; hour < 12; hour++)
            {
                // Row index equals the hour modulo 12: row 0 shows "12" and stands for 0 or 12
                // depending on AM or PM.
                pocketComboBoxHour.Items.Add(new PocketListItem(((hour == 0) ? 12 : hour).ToString(CultureInfo.CurrentCulture)));
            }

            for (int minute = 0; minute < 60; minute++)
            {
                // Rows 0 to 59 show two digits, "00" to "59", so SelectedIndex is the minute.
                pocketComboBoxMinute.Items.Add(new PocketListItem(minute.ToString("00", CultureInfo.CurrentCulture)));
            }
        }

        #region Event Handlers

        private void pocketButtonApply_Click(object sender, EventArgs e)
        {
            if (ApplyClicked != null)
            {
                ApplyClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ITimeView Members

        public event EventHandler ApplyClicked;

        /// <summary>
        /// Setting the hour also sets AM or PM.
        /// </summary>
        public int Hour
        {
            get
            {
                if (pocketComboBoxHour.SelectedIndex < 0)
                {
                    return -1;
                }
                // If neither AM nor PM is checked, IsPM is false and the hour reads as AM.
                // Example: row "12" (index 0) gives 12 with PM and 0 with AM; row "3" with PM
                // gives 15.
                return pocketComboBoxHour.SelectedIndex + (IsPM ? 12 : 0);
            }
            set
            {
                if ((value < 0) || (value > 23))
                {
                    // An out-of-range hour clears the row and leaves AM and PM as they were.
                    pocketComboBoxHour.SelectedIndex = -1;
                    return;
                }
                // Example: 15 selects index 3 ("3") and checks PM; 0 selects index 0 ("12") and
                // checks AM.
                pocketComboBoxHour.SelectedIndex = value % 12;
                IsPM = value >= 12;
            }
        }

        public int Minute
        {
            get { return pocketComboBoxMinute.SelectedIndex; }
            // Outside 0 to 59 the selection is cleared, so the getter then returns -1.
            set { pocketComboBoxMinute.SelectedIndex = ((value >= 0) && (value < 60)) ? value : -1; }
        }

        public bool IsAM
        {
            get { return pocketRadioButtonAM.Checked; }
        }

        public bool IsPM
        {
            get { return pocketRadioButtonPM.Checked; }
            set
            {
                // Both buttons are set, so exactly one is checked after any write; before the
                // first write both can be unchecked, and then IsAM and IsPM are both false.
                pocketRadioButtonPM.Checked = value;
                pocketRadioButtonAM.Checked = !value;
            }
        }

        public void ShowMessage(string message)
        {
            pocketLabelMessage.Text = message;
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
            this.pocketLabelHour = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelMinute = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketComboBoxHour = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketComboBoxMinute = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketRadioButtonAM = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketRadioButtonPM = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketLabelMessage = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonApply = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelHour);
            this.panel1.Controls.Add(this.pocketComboBoxHour);
            this.panel1.Controls.Add(this.pocketLabelMinute);
            this.panel1.Controls.Add(this.pocketComboBoxMinute);
            this.panel1.Controls.Add(this.pocketRadioButtonAM);
            this.panel1.Controls.Add(this.pocketRadioButtonPM);
            this.panel1.Controls.Add(this.pocketLabelMessage);
            this.panel1.Controls.Add(this.pocketButtonApply);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketLabelHour
            // 
            this.pocketLabelHour.Location = new System.Drawing.Point(40, 40);
            this.pocketLabelHour.Name = "pocketLabelHour";
            this.pocketLabelHour.Size = new System.Drawing.Size(200, 60);
            this.pocketLabelHour.Text = "Hour";
            // 
            // pocketComboBoxHour
            // 
            this.pocketComboBoxHour.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxHour.Location = new System.Drawing.Point(250, 40);
            this.pocketComboBoxHour.Name = "pocketComboBoxHour";
            this.pocketComboBoxHour.Size = new System.Drawing.Size(430, 60);
            this.pocketComboBoxHour.TabIndex = 0;
            // 
            // pocketLabelMinute
            // 
            this.pocketLabelMinute.Location = new System.Drawing.Point(40, 130);
            this.pocketLabelMinute.Name = "pocketLabelMinute";
            this.pocketLabelMinute.Size = new System.Drawing.Size(200, 60);
            this.pocketLabelMinute.Text = "Minute";
            // 
            // pocketComboBoxMinute
            // 
            this.pocketComboBoxMinute.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxMinute.Location = new System.Drawing.Point(250, 130);
            this.pocketComboBoxMinute.Name = "pocketComboBoxMinute";
            this.pocketComboBoxMinute.Size = new System.Drawing.Size(430, 60);
            this.pocketComboBoxMinute.TabIndex = 1;
            // 
            // pocketRadioButtonAM
            // 
            this.pocketRadioButtonAM.Location = new System.Drawing.Point(250, 220);
            this.pocketRadioButtonAM.Name = "pocketRadioButtonAM";
            this.pocketRadioButtonAM.Size = new System.Drawing.Size(200, 60);
            this.pocketRadioButtonAM.TabIndex = 2;
            this.pocketRadioButtonAM.Text = "AM";
            // 
            // pocketRadioButtonPM
            // 
            this.pocketRadioButtonPM.Location = new System.Drawing.Point(480, 220);
            this.pocketRadioButtonPM.Name = "pocketRadioButtonPM";
            this.pocketRadioButtonPM.Size = new System.Drawing.Size(200, 60);
            this.pocketRadioButtonPM.TabIndex = 3;
            this.pocketRadioButtonPM.Text = "PM";
            // 
            // pocketLabelMessage
            // 
            this.pocketLabelMessage.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelMessage.Location = new System.Drawing.Point(40, 320);
            this.pocketLabelMessage.Name = "pocketLabelMessage";
            this.pocketLabelMessage.Size = new System.Drawing.Size(640, 120);
            // 
            // pocketButtonApply
            // 
            this.pocketButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonApply.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonApply.Name = "pocketButtonApply";
            this.pocketButtonApply.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonApply.TabIndex = 4;
            this.pocketButtonApply.Text = "Apply";
            this.pocketButtonApply.Click += new System.EventHandler(this.pocketButtonApply_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Time";
            // 
            // TimeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "TimeView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
