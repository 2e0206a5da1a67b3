/*
 * Sets the date through three drop-down lists for year, month and day, which are filled once in
 * the constructor. The Year, Month and Day properties convert between list indexes and calendar
 * numbers in both directions. The Apply button only raises ApplyClicked. Whoever handles that
 * event reads the properties, applies the date and can report back through ShowMessage.
 */
using System;
using System.Globalization;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Sets the device date from three lists (year, month, day). A list with no selection reads
    /// as 0, so the presenter can ask for it.
    /// </summary>
    public class DateView : PocketView, IDateView
    {
        /// <summary>
        /// Range of years offered.
        /// </summary>
        private const int FirstYear = 2000;
        /// <summary>
        /// List index 0 holds FirstYear, so the list has 2037 - 2000 + 1 = 38 entries, and Year
        /// maps index i to 2000 + i.
        /// </summary>
        private const int LastYear = 2037;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelYear;
        private PocketLabel pocketLabelMonth;
        private PocketLabel pocketLabelDay;
        private PocketComboBox pocketComboBoxYear;
        private PocketComboBox pocketComboBoxMonth;
        private PocketComboBox pocketComboBoxDay;
        private PocketLabel pocketLabelMessage;
        private PocketButton pocketButtonApply;

        public DateView()
        {
            InitializeComponent();

            for (int year = FirstYear; year <= LastYear; year++)
            {
                pocketComboBoxYear.Items.Add(new PocketListItem(year.ToString(CultureInfo.CurrentCulture)));
            }

            // Month names follow the current culture. The loop takes only the first 12 entries of
            // MonthNames, because that array carries a 13th entry, which is empty for 12-month
            // calendars.
            string[] monthNames = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;
            for (int month = 1; month <= 12; month++)
            {
                pocketComboBoxMonth.Items.Add(new PocketListItem(monthNames[month - 1]));
            }

            // The day list always offers 31 days whatever the month, so a combination such as 31
            // February can be selected. Checking the date is left to the ApplyClicked handler.
            for (int day = 1; day <= 31; day++)
            {
                pocketComboBoxDay.Items.Add(new PocketListItem(day.ToString(CultureInfo.CurrentCulture)));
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

        #region IDateView Members

        public event EventHandler ApplyClicked;

        public int Year
        {
            // An index of -1 (no selection) reads as 0. Otherwise the index is added to FirstYear,
            // so index 5 gives 2005.
            get { return (pocketComboBoxYear.SelectedIndex < 0) ? 0 : FirstYear + pocketComboBoxYear.SelectedIndex; }
            // A year outside 2000 to 2037, such as 1999 or 2038, clears the selection instead of
            // throwing.
            set { pocketComboBoxYear.SelectedIndex = ((value >= FirstYear) && (value <= LastYear)) ? value - FirstYear : -1; }
        }

        public int Month
        {
            // No selection gives -1 + 1 = 0, which matches the 0 that Year returns, and index 0
            // gives January as 1.
            get { return pocketComboBoxMonth.SelectedIndex + 1; }
            set { pocketComboBoxMonth.SelectedIndex = ((value >= 1) && (value <= 12)) ? value - 1 : -1; }
        }

        public int Day
        {
            get { return pocketComboBoxDay.SelectedIndex + 1; }
            // A value outside 1 to 31, such as 0 or 32, clears the selection, and the getter then
            // reads 0.
            set { pocketComboBoxDay.SelectedIndex = ((value >= 1) && (value <= 31)) ? value - 1 : -1; }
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
            this.pocketLabelYear = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelMonth = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelDay = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketComboBoxYear = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketComboBoxMonth = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketComboBoxDay = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketLabelMessage = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonApply = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelYear);
            this.panel1.Controls.Add(this.pocketComboBoxYear);
            this.panel1.Controls.Add(this.pocketLabelMonth);
            this.panel1.Controls.Add(this.pocketComboBoxMonth);
            this.panel1.Controls.Add(this.pocketLabelDay);
            this.panel1.Controls.Add(this.pocketComboBoxDay);
            this.panel1.Controls.Add(this.pocketLabelMessage);
            this.panel1.Controls.Add(this.pocketButtonApply);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketLabelYear
            // 
            this.pocketLabelYear.Location = new System.Drawing.Point(40, 40);
            this.pocketLabelYear.Name = "pocketLabelYear";
            this.pocketLabelYear.Size = new System.Drawing.Size(200, 60);
            this.pocketLabelYear.Text = "Year";
            // 
            // pocketComboBoxYear
            // 
            this.pocketComboBoxYear.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxYear.Location = new System.Drawing.Point(250, 40);
            this.pocketComboBoxYear.Name = "pocketComboBoxYear";
            this.pocketComboBoxYear.Size = new System.Drawing.Size(430, 60);
            this.pocketComboBoxYear.TabIndex = 0;
            // 
            // pocketLabelMonth
            // 
            this.pocketLabelMonth.Location = new System.Drawing.Point(40, 130);
            this.pocketLabelMonth.Name = "pocketLabelMonth";
            this.pocketLabelMonth.Size = new System.Drawing.Size(200, 60);
            this.pocketLabelMonth.Text = "Month";
            // 
            // pocketComboBoxMonth
            // 
            this.pocketComboBoxMonth.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxMonth.Location = new System.Drawing.Point(250, 130);
            this.pocketComboBoxMonth.Name = "pocketComboBoxMonth";
            this.pocketComboBoxMonth.Size = new System.Drawing.Size(430, 60);
            this.pocketComboBoxMonth.TabIndex = 1;
            // 
            // pocketLabelDay
            // 
            this.pocketLabelDay.Location = new System.Drawing.Point(40, 220);
            this.pocketLabelDay.Name = "pocketLabelDay";
            this.pocketLabelDay.Size = new System.Drawing.Size(200, 60);
            this.pocketLabelDay.Text = "Day";
            // 
            // pocketComboBoxDay
            // 
            this.pocketComboBoxDay.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxDay.Location = new System.Drawing.Point(250, 220);
            this.pocketComboBoxDay.Name = "pocketComboBoxDay";
            this.pocketComboBoxDay.Size = new System.Drawing.Size(430, 60);
            this.pocketComboBoxDay.TabIndex = 2;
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
            this.pocketButtonApply.TabIndex = 3;
            this.pocketButtonApply.Text = "Apply";
            this.pocketButtonApply.Click += new System.EventHandler(this.pocketButtonApply_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Date";
            // 
            // DateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "DateView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
