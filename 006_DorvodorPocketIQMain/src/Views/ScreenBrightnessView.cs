/*
 * Lets the user set two backlight levels, one for mains power and one for battery, with track bars
 * ranging from 55 to 255. Changes are reported through ACBacklightLevelChanged and
 * BatteryBacklightLevelChanged. Each bar has its own timer. While the user drags a bar, so that it
 * holds Capture, every value change restarts that bar's timer. The event fires only on a tick that
 * comes TrackBarTimerInterval milliseconds after the last change. Listeners then read the new
 * level through the matching property.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Controls;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class ScreenBrightnessView : PocketView, IScreenBrightnessView
    {
        /// <summary>
        /// This is the quiet period in milliseconds. For example, a drag from 55 to 130 in steps
        /// 100 ms apart raises one event about 300 ms after the last step.
        /// </summary>
        private const int TrackBarTimerInterval = 300;


        public ScreenBrightnessView()
        {
            InitializeComponent();

            // label fonts
            this.labelInstructions.Font = PocketIq2Style.HeadingFont;
            this.labelOnAc.Font = PocketIq2Style.SubHeadingFont;
            this.labelOnBattery.Font = PocketIq2Style.SubHeadingFont;

            // batteryBacklight timer
            this.batteryBacklightTimer.Interval = TrackBarTimerInterval;
            this.batteryBacklightTimer.Tick += new EventHandler(this.BatteryBacklightTimer_Tick);

            // acBacklightTimer
            this.acBacklightTimer.Interval = TrackBarTimerInterval;
            this.acBacklightTimer.Tick += new EventHandler(this.ACBacklightTimer_Tick);
        }

        #region Event Handlers
        /// <summary>
        /// A change made without capture, such as assigning ACBacklightLevel in code, starts no
        /// timer and so raises no event.
        /// </summary>
        private void TrackBarACBacklightLevel_ValueChanged(object sender, EventArgs e)
        {
            if (this.trackBarACBacklightLevel.Capture)
            {
                // Restart timer so that it fires only once the value stops changing.
                this.acBacklightTimer.Enabled = false;
                this.acBacklightTimer.Enabled = true;
            }
        }


        private void TrackBarBatteryBacklightLevel_ValueChanged(object sender, EventArgs e)
        {
            if (this.trackBarBatteryBacklightLevel.Capture)
            {
                // Restart timer so that it fires only once the value stops changing.
                this.batteryBacklightTimer.Enabled = false;
                this.batteryBacklightTimer.Enabled = true;
            }
        }


        /// <summary>
        /// The timer is disabled before the event is raised, so each burst of drag changes yields
        /// at most one event.
        /// </summary>
        private void BatteryBacklightTimer_Tick(object sender, EventArgs e)
        {
            this.batteryBacklightTimer.Enabled = false;
            
            if (this.BatteryBacklightLevelChanged != null)
            {
                this.BatteryBacklightLevelChanged(this, e);
            }
        }


        private void ACBacklightTimer_Tick(object sender, EventArgs e)
        {
            this.acBacklightTimer.Enabled = false;
            
            if (this.ACBacklightLevelChanged != null)
            {
                this.ACBacklightLevelChanged(this, e);
            }
        }
        #endregion


        #region IScreenBrightnessView Members

        public event EventHandler ACBacklightLevelChanged;
        public event EventHandler BatteryBacklightLevelChanged;


        /// <summary>
        /// The setter writes straight to the track bar, whose range is 55 to 255. The bar does not
        /// hold capture during such a write, so no change event follows.
        /// </summary>
        public Int32 ACBacklightLevel
        {
            get { return this.trackBarACBacklightLevel.Value; }
            set { this.trackBarACBacklightLevel.Value = value; }
        }


        public Int32 BatteryBacklightLevel
        {
            get { return this.trackBarBatteryBacklightLevel.Value; }
            set { this.trackBarBatteryBacklightLevel.Value = value; }
        }

        #endregion
    }
}
