/*
 * Draws a title bar with icons for connection, battery, wireless signal and software updates, plus
 * a text label exposed as Hint. The state lives in private fields set through the public
 * properties. Every setter that stores a new value calls UpdateView, which recomputes all icons
 * from those fields at once, and OnActivated does the same. While a download is in progress, a
 * timer steps the update icon through fifteen frames and a blank one. Clicks on the wireless and
 * update icons are passed on as the WifiStatusClicked and UpdateClicked events.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Controls;
    using Infrastructure.Entities;
    using Infrastructure.Views;
    using IQ.Xvds;
    using PowerState = Dorvodor.IQ.Xvds.PowerState;
    using Properties;

    public class TitleBarView : PocketView, ITitleBarView
    {
        #region Member variables

        private IContainer components;
        private PictureBox pictureBoxConnectionStatus;
        private PictureBox pictureBoxWifiStatus;
        private PictureBox pictureBoxBattery;
        private PocketLabel pocketLabel1;
        private PictureBox pictureBoxUpdate;
        private Timer timerAnimateDownload;
        private bool wirelessAdapterConnected = false;
        private bool softwareUpdateDownloading = false;
        private bool softwareUpdateAvailable = false;
        private ConnectionType connectionType = ConnectionType.Disconnected;
        /// <summary>
        /// Stays null until PowerState is assigned; while it is null, UpdateView leaves the battery
        /// icon as it is.
        /// </summary>
        private PowerState powerState = null;
        private SignalQuality wirelessSignalQuality = SignalQuality.NoSignal;
        /// <summary>
        /// Index of the next animation frame to show, 0 to 15; 15 means the next tick shows a blank
        /// icon.
        /// </summary>
        private int downloadIndex = 0;

        #endregion

        #region Events

        /// <summary>
        /// This event is fired when the wifi status icon is clicked.
        /// </summary>
        public event EventHandler WifiStatusClicked;

        /// <summary>
        /// This event is fired when the update status icon is clicked.
        /// </summary>
        public event EventHandler UpdateClicked;

        #endregion

        #region Constructor

        public TitleBarView()
        {
            this.InitializeComponent();
            // Applied after InitializeComponent so the heading font overrides whatever the
            // resources set.
            this.pocketLabel1.Font = PocketIq2Style.HeadingFont;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TitleBarView));
            this.pictureBoxConnectionStatus = new PictureBox();
            this.pictureBoxWifiStatus = new PictureBox();
            this.pictureBoxBattery = new PictureBox();
            this.pocketLabel1 = new PocketLabel();
            this.pictureBoxUpdate = new PictureBox();
            this.timerAnimateDownload = new Timer();
            this.SuspendLayout();
            // 
            // pictureBoxConnectionStatus
            // 
            resources.ApplyResources(this.pictureBoxConnectionStatus, "pictureBoxConnectionStatus");
            this.pictureBoxConnectionStatus.Name = "pictureBoxConnectionStatus";
            // 
            // pictureBoxWifiStatus
            // 
            resources.ApplyResources(this.pictureBoxWifiStatus, "pictureBoxWifiStatus");
            this.pictureBoxWifiStatus.Name = "pictureBoxWifiStatus";
            this.pictureBoxWifiStatus.Click += new EventHandler(this.pictureBoxWifiStatus_Click);
            // 
            // pictureBoxBattery
            // 
            resources.ApplyResources(this.pictureBoxBattery, "pictureBoxBattery");
            this.pictureBoxBattery.Name = "pictureBoxBattery";
            // 
            // pocketLabel1
            // 
            resources.ApplyResources(this.pocketLabel1, "pocketLabel1");
            this.pocketLabel1.BackColor = Color.White;
            this.pocketLabel1.Name = "pocketLabel1";
            // 
            // pictureBoxUpdate
            // 
            resources.ApplyResources(this.pictureBoxUpdate, "pictureBoxUpdate");
            this.pictureBoxUpdate.Name = "pictureBoxUpdate";
            this.pictureBoxUpdate.Click += new EventHandler(this.pictureBoxUpdate_Click);
            // 
            // timerAnimateDownload
            // 
            this.timerAnimateDownload.Tick += new EventHandler(this.timerAnimateDownload_Tick);
            // 
            // TitleBarView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureBoxUpdate);
            this.Controls.Add(this.pocketLabel1);
            this.Controls.Add(this.pictureBoxBattery);
            this.Controls.Add(this.pictureBoxWifiStatus);
            this.Controls.Add(this.pictureBoxConnectionStatus);
            this.Name = "TitleBarView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion

        #region Methods

        public override void OnActivated()
        {
            // Redraws every icon from the stored fields before the base activation logic runs.
            this.UpdateView();
            base.OnActivated();
        }

        /// <summary>
        /// Recomputes every icon from the fields each time, so calling it repeatedly is harmless.
        /// An icon whose case is not matched keeps the image it had before.
        /// </summary>
        private void UpdateView()
        {
            // ConnectionType
            switch (this.connectionType)
            {
                // Only Connected and Disconnected are handled; any other value leaves the previous
                // connection image in place.
                case ConnectionType.Connected:
                    this.pictureBoxConnectionStatus.Image = Resources.connectedHD;
                    break;

                case ConnectionType.Disconnected:
                    this.pictureBoxConnectionStatus.Image = Resources.disconnectedHD;
                    break;                    
            }

            // Battery
            if (this.powerState != null)
            {
                // Any power source other than BatteryPower shows the charging icon, whatever the
                // charge level.
                if (this.powerState.PowerSource == PowerSource.BatteryPower)
                {
                    // The thresholds are strict, so a boundary value falls into the lower band.
                    // For example, exactly 90 shows battery_80, 31 shows battery_40 and 10 or
                    // below shows battery_critical.
                    if (this.powerState.BatteryChargePercent > 90)
                    {
                        this.pictureBoxBattery.Image = Resources.battery_100;
                    }
                    else if (this.powerState.BatteryChargePercent > 70)
                    {
                        this.pictureBoxBattery.Image = Resources.battery_80;
                    }
                    else if (this.powerState.BatteryChargePercent > 50)
                    {
                        this.pictureBoxBattery.Image = Resources.battery_60;
                    }
                    else if (this.powerState.BatteryChargePercent > 30)
                    {
                        this.pictureBoxBattery.Image = Resources.battery_40;
                    }
                    else if (this.powerState.BatteryChargePercent > 10)
                    {
                        this.pictureBoxBattery.Image = Resources.battery_20;
                    }
                    else 
                    {
                        this.pictureBoxBattery.Image = Resources.battery_critical;
                    }
                }
                else
                {
                    this.pictureBoxBattery.Image = Resources.battery_charging;                    
                }
            }

            // Wifi
            if (this.wirelessAdapterConnected)
            {
                // Signal quality only matters while the adapter is connected; a value not listed
                // keeps the previous wireless image.
                switch (this.wirelessSignalQuality)
                {
                    case SignalQuality.NoSignal:
                        this.pictureBoxWifiStatus.Image = Resources.wifihd_nosignal;
                        break;

                    case SignalQuality.Poor:
                        this.pictureBoxWifiStatus.Image = Resources.wifihd_poor;
                        break;

                    case SignalQuality.Fair:
                        this.pictureBoxWifiStatus.Image = Resources.wifihd_fair;
                        break;

                    case SignalQuality.Good:
                        this.pictureBoxWifiStatus.Image = Resources.wifihd_good;
                        break;

                    case SignalQuality.Excellent:
                        this.pictureBoxWifiStatus.Image = Resources.wifihd_excellent;
                        break;
                }
            }
            else
            {
                // A disconnected adapter shows this icon whatever the stored signal quality.
                this.pictureBoxWifiStatus.Image = Resources.wifihd_missing;
            }

            // Software Updates
            this.timerAnimateDownload.Enabled = this.softwareUpdateDownloading;
            // The icon reacts to clicks only while a download is running or an update is
            // available.
            this.pictureBoxUpdate.Enabled = this.softwareUpdateDownloading || this.softwareUpdateAvailable;
            // While downloading, the image is left to the timer, which sets it on each tick.
            if (!this.softwareUpdateDownloading)
            {
                if (this.softwareUpdateAvailable)
                {
                    this.pictureBoxUpdate.Image = Resources.warninghd;
                }
                else
                {
                    // Resetting here means the next download starts at the first frame. An update
                    // that is available but not downloading does not reset the index, so the next
                    // animation resumes where the last one stopped.
                    this.downloadIndex = 0;
                    this.pictureBoxUpdate.Image = null;
                }
            }
        }

        #endregion

        #region Events handlers

        private void pictureBoxUpdate_Click(object sender, EventArgs e)
        {
            // Raised only when a handler is attached.
            if (this.UpdateClicked != null)
            {
                this.UpdateClicked(this, EventArgs.Empty);
            }
        }

        private void pictureBoxWifiStatus_Click(object sender, EventArgs e)
        {
            // Raised only when a handler is attached.
            if (this.WifiStatusClicked != null)
            {
                this.WifiStatusClicked(this, EventArgs.Empty);
            }
        }

        private void timerAnimateDownload_Tick(object sender, EventArgs e)
        {
            // Indices 0 to 14 show frames 1 to 15 and advance by one. Index 15 reaches the default
            // case, which blanks the icon and wraps back to 0. This gives a repeating 16-tick
            // cycle: for example, index 3 shows downloadhd4 and stores 4.
            switch (this.downloadIndex)
            {
                case 0:
                    this.pictureBoxUpdate.Image = Resources.downloadhd1;
                    this.downloadIndex = 1;
                    break;

                case 1:
                    this.pictureBoxUpdate.Image = Resources.downloadhd2;
                    this.downloadIndex = 2;
                    break;

                case 2:
                    this.pictureBoxUpdate.Image = Resources.downloadhd3;
                    this.downloadIndex = 3;
                    break;

                case 3:
                    this.pictureBoxUpdate.Image = Resources.downloadhd4;
                    this.downloadIndex = 4;
                    break;

                case 4:
                    this.pictureBoxUpdate.Image = Resources.downloadhd5;
                    this.downloadIndex = 5;
                    break;

                case 5:
                    this.pictureBoxUpdate.Image = Resources.downloadhd6;
                    this.downloadIndex = 6;
                    break;

                case 6:
                    this.pictureBoxUpdate.Image = Resources.downloadhd7;
                    this.downloadIndex = 7;
                    break;

                case 7:
                    this.pictureBoxUpdate.Image = Resources.downloadhd8;
                    this.downloadIndex = 8;
                    break;

                case 8:
                    this.pictureBoxUpdate.Image = Resources.downloadhd9;
                    this.downloadIndex = 9;
                    break;

                case 9:
                    this.pictureBoxUpdate.Image = Resources.downloadhd10;
                    this.downloadIndex = 10;
                    break;

                case 10:
                    this.pictureBoxUpdate.Image = Resources.downloadhd11;
                    this.downloadIndex = 11;
                    break;

                case 11:
                    this.pictureBoxUpdate.Image = Resources.downloadhd12;
                    this.downloadIndex = 12;
                    break;

                case 12:
                    this.pictureBoxUpdate.Image = Resources.downloadhd13;
                    this.downloadIndex = 13;
                    break;

                case 13:
                    this.pictureBoxUpdate.Image = Resources.downloadhd14;
                    this.downloadIndex = 14;
                    break;

                case 14:
                    this.pictureBoxUpdate.Image = Resources.downloadhd15;
                    this.downloadIndex = 15;
                    break;

                default:
                    this.pictureBoxUpdate.Image = null;
                    this.downloadIndex = 0;
                    break;
            }

        }
        #endregion
        
        #region ApplicationTitleBarView properties

        public ConnectionType ConnectionType
        {
            get { return this.connectionType; }
            set
            {
                // The view redraws only when the value actually changes, so repeated assignments
                // of the same value are cheap.
                if (this.connectionType != value)
                {
                    this.connectionType = value;
                    this.UpdateView();
                }
            }
        }

        public bool WirelessConnected
        {
            get { return this.wirelessAdapterConnected; }
            set 
            {
                // Switching the adapter off makes the next redraw show the missing icon,
                // regardless of signal quality.
                if (this.wirelessAdapterConnected != value)
                {
                    this.wirelessAdapterConnected = value;
                    this.UpdateView();
                }
            }
        }

        public SignalQuality WirelessSignalQuality
        {
            get { return this.wirelessSignalQuality; }
            set
            {
                // A new quality changes the icon only while WirelessConnected is true, although
                // the value is stored and redrawn either way.
                if (this.wirelessSignalQuality != value)
                {
                    this.wirelessSignalQuality = value;
                    this.UpdateView();
                }
            }
        }

        public PowerState PowerState
        {
            get { return this.powerState; }
            set
            {
                // There is no comparison here, so every assignment, even of the same object,
                // triggers a full redraw. Assigning null keeps whatever battery icon was last
                // shown.
                this.powerState = value;
                this.UpdateView();
            }
        }

        public bool SoftwareUpdateDownloading
        {
            get { return this.softwareUpdateDownloading; }
            set
            {
                if (this.softwareUpdateDownloading != value)
                {
                    // Turning this on starts the animation timer in UpdateView. Turning it off
                    // stops the timer and shows either the warning icon or no icon.
                    this.softwareUpdateDownloading = value;
                    this.UpdateView();
                }
            }
        }

        public bool SoftwareUpdateAvailable
        {
            get { return this.softwareUpdateAvailable; }
            set
            {
                if (this.softwareUpdateAvailable != value)
                {
                    // Takes visual effect only while no download is running, because the animation
                    // owns the icon during a download.
                    this.softwareUpdateAvailable = value;
                    this.UpdateView();
                }
            }
        }

        public string Hint
        {
            // Reads and writes the label text directly; nothing is stored in a field or redrawn.
            get { return this.pocketLabel1.Text; }
            set { this.pocketLabel1.Text = value; }
        }

        #endregion
    }
}
