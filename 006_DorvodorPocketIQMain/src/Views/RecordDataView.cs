/*
 * Shows the live state of a recording session: vehicle id, session name, elapsed and remaining
 * time, and fault and flag counts. Its two buttons raise FlagEvent and StopRecording for whoever
 * subscribes. Each property keeps its value only as label text, so each getter parses that text
 * back. The TimeRemaining setter also runs a one-shot warning: once the remaining time has been
 * above five minutes, the first value at or below five minutes starts timerFlashView. The timer
 * then flips the background between red and the saved colour for six 500 ms ticks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Main.Properties;
using Dorvodor.PocketIQ.Common;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class RecordDataView : PocketView, IRecordDataView
    {
        #region events

        /// <summary>
        /// Notify the presenter(s) that the user has pressed the flag button
        /// </summary>
        public event EventHandler FlagEvent; 
        public event EventHandler StopRecording;

        #endregion

        #region flash state

        /// <summary>
        /// Colour saved when flashing starts; each tick compares the current colour with it to pick
        /// the next phase.
        /// </summary>
        private Color backColor;
        /// <summary>
        /// Ticks since flashing began; the timer stops at 6, which is three red-and-back cycles.
        /// </summary>
        private int flashCount;

        #endregion

        #region members

        /// <summary>
        /// Set only once the remaining time exceeds 300 seconds, so a session that starts with five
        /// minutes or less never flashes.
        /// </summary>
        private bool armFiveMinuteWarning = false;
        private bool fiveMinuteWarningTriggered = false;

        #endregion

        #region ctor/dtor

        /// <summary>
        /// The fonts are set after InitializeComponent so they replace any font applied from the
        /// resources; the button images are added only on Windows Embedded Compact.
        /// </summary>
        public RecordDataView()
        {
            InitializeComponent();
            pocketLabelCategoryHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelChassisHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelTimeHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelRemainingHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelFlagsHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelFaultsHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketButtonFlagEvent.Font = new Font("Tahoma", 40f, FontStyle.Regular);
            pocketButtonStop.Font = new Font("Tahoma", 40f, FontStyle.Regular);

            if (DevicePlatform.Instance.IsWindowsEmbeddedCompact)
            {
                pocketButtonFlagEvent.Image = Resources.flag_white;
                pocketButtonFlagEvent.TextImageRelation = Dorvodor.PocketIQ.Controls.TextImageRelation.ImageAboveText; 
                pocketButtonStop.Image = Resources.stop_white;
                pocketButtonStop.TextImageRelation = Dorvodor.PocketIQ.Controls.TextImageRelation.ImageAboveText; 
            }
        }

        #endregion

        #region working methods

        private void FlashBackground()
        {
            backColor = BackColor;
            flashCount = 0;
            timerFlashView.Enabled = true;
        }

        /// <summary>
        /// Recolours the view itself and only those PocketLabel controls that are its direct
        /// children.
        /// </summary>
        private void SetBackgroundColor(Color color)
        {
            this.BackColor = color;

            foreach (Control c in this.Controls)
            {
                if(c is PocketLabel)
                {
                    c.BackColor = color;
                }
            }
        }

        #endregion

        #region event handlers

        private void pocketButtonFlagEvent_Click(object sender, EventArgs e)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // value, even if a handler unsubscribes in between.
            var handler = FlagEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void pocketButtonStop_Click(object sender, EventArgs e)
        {
            var handler = StopRecording;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void timerFlashView_Tick(object sender, EventArgs e)
        {
            // The colours are compared through ToArgb because Color equality also compares the
            // colour name, not just its value.
            if (BackColor.ToArgb() == backColor.ToArgb())
            {
                SetBackgroundColor(Color.Red);
            }
            else
            {
                SetBackgroundColor(backColor);
            }
            flashCount++;
            // Trace: ticks 1, 3 and 5 set red and ticks 2, 4 and 6 restore the saved colour, so
            // the view ends in its original colour.
            if (flashCount == 6)
            {
                timerFlashView.Enabled = false;
            }
        }

        #endregion

        #region IRecordDataView Members

        public string VehicleId
        {
            get { return this.pocketLabelChassis.Text; }
            set { this.pocketLabelChassis.Text = value; }
        }

        public string SessionName
        {
            get { return this.pocketLabelCategory.Text; }
            set { this.pocketLabelCategory.Text = value; }
        }

        public TimeSpan TimeElapsed
        {
            get 
            {
                TimeSpan result = TimeSpan.Zero;
                try
                {
                    // The "0:" prefix turns the "m:ss" label text into hours:minutes:seconds, so
                    // "12:05" parses as 12 minutes 5 seconds; any text that fails to parse yields
                    // zero.
                    result = TimeSpan.Parse("0:" + this.pocketLabelTime.Text);
                }
                catch (Exception) { }
                return result;
            }
            // Hours are dropped: 1 h 2 m 3 s is shown as "2:03" and reads back as 2 minutes 3
            // seconds.
            set { this.pocketLabelTime.Text = string.Format("{0}:{1:00}",value.Minutes, value.Seconds); }
        }

        public TimeSpan TimeRemaining
        {
            get 
            {
                TimeSpan result = TimeSpan.Zero;
                try
                {
                    result = TimeSpan.Parse("0:" + this.pocketLabelRemaining.Text);
                }
                catch (Exception) { }
                return result;
            }
            set 
            { 
                this.pocketLabelRemaining.Text = string.Format("{0}:{1:00}",value.Minutes, value.Seconds);

                // The test is strict, so exactly 300 s counts as inside the warning. Trace: 5:01
                // arms the warning, the next value 5:00 flashes once, and 4:59 does nothing.
                // Rising above 300 s again re-arms it.
                if (value.TotalSeconds > 300)
                {
                    armFiveMinuteWarning = true;
                    fiveMinuteWarningTriggered = false;
                }
                else
                {
                    if (armFiveMinuteWarning && !fiveMinuteWarningTriggered)
                    {
                        armFiveMinuteWarning = false;
                        fiveMinuteWarningTriggered = true;

                        FlashBackground();
                    }
                }
            }
        }

        public int FaultCount
        {
            get
            {
                int result = 0;
                // result is 0 before the call; the label text is written only by the setter below.
                Dorvodor.IQ.Common.ParseHelper.TryParse(this.pocketLabelFaults.Text, out result);
                return result;
            }
            set { this.pocketLabelFaults.Text = value.ToString(); }
        }

        public int FlagCount
        {
            get
            {
                int result = 0;
                Dorvodor.IQ.Common.ParseHelper.TryParse(this.pocketLabelFlags.Text, out result);
                return result;
            }
            set { this.pocketLabelFlags.Text = value.ToString(); }
        }

        #endregion
    }
}
