/*
 * Lets a view edit two backlight brightness levels, one for external power and one for battery,
 * through the built-in backlight stream driver. The constructor subscribes to the view's events.
 * On activation the presenter opens the driver, reads the allowed level range from the registry
 * and loads the driver's current levels into the view. Every level change from the view rebuilds
 * the whole settings struct, clamps both levels into the range, enables both, and writes it back.
 * Deactivation closes the driver if it is open.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Dorvodor.PocketIQ.Infrastructure;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class ScreenBrightnessPresenter
    {
        #region Public implementation

        /// <summary>
        /// Only creates the driver wrapper here; the device is not opened until the view is
        /// activated.
        /// </summary>
        public ScreenBrightnessPresenter(IScreenBrightnessView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.ACBacklightLevelChanged += View_ACBacklightLevelChanged;
            View.BatteryBacklightLevelChanged += View_BatteryBacklightLevelChanged;
            View.Deactivated += View_Deactivated;
            backlightDriver = new BacklightDriver();
        }

        public IScreenBrightnessView View { get; private set; }

        #endregion

        #region Private implementation

        /// <summary>
        /// Allowed level range, reloaded on each activation and used by CheckBacklightLevelRange;
        /// both are 0 until the first activation.
        /// </summary>
        private int maxBacklightLevel;
        private int minBacklightLevel;
        private const string BrightnessKey = @"HKEY_LOCAL_MACHINE\Drivers\BuiltIn\Backlight";
        private const string MinBrightnessValue = "MinBrightness";
        private const string MaxBrightnessValue = "MaxBrightness";
        private BacklightDriver backlightDriver;

        private void View_Activated(object sender, EventArgs e)
        {
            backlightDriver.Open(FileAccess.ReadWrite, FileShare.ReadWrite);

            // GetValue returns the given default when the value name is missing, and the ?? covers
            // the null it returns when the key itself is absent, so the range falls back to
            // 0..255.
            minBacklightLevel = (int)(Microsoft.Win32.Registry.GetValue(BrightnessKey, MinBrightnessValue, 0) ?? 0);
            maxBacklightLevel = (int)(Microsoft.Win32.Registry.GetValue(BrightnessKey, MaxBrightnessValue, 255) ?? 255);

            // Reads the live settings so the view starts from the driver's current levels, not
            // from whatever the view held before.
            BKL_SETTINGS_INFO info = backlightDriver.GetBacklightSettings();

            View.BatteryBacklightLevel = info.dwBrightness_Battery;
            View.ACBacklightLevel = info.dwBrightness_ExPower;
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Guarded by IsOpen so that a deactivation with no matching open does not call Close.
            if (backlightDriver.IsOpen)
            {
                backlightDriver.Close();
            }
        }

        private void View_ACBacklightLevelChanged(object sender, EventArgs e)
        {
            UpdateBacklightSettings();
        }

        private void View_BatteryBacklightLevelChanged(object sender, EventArgs e)
        {
            UpdateBacklightSettings();
        }

        /// <summary>
        /// Clamps into the registry range; with 0..255, a level of 300 becomes 255 and -5 becomes
        /// 0.
        /// </summary>
        private int CheckBacklightLevelRange(int level)
        {
            if (level < minBacklightLevel)
            {
                return minBacklightLevel;
            }

            if (level > maxBacklightLevel)
            {
                return maxBacklightLevel;
            }

            return level;
        }

        /// <summary>
        /// Both change handlers end here, so changing either level also rewrites the other from the
        /// view's current value, and both enable flags are always sent as true.
        /// </summary>
        private void UpdateBacklightSettings()
        {
            BKL_SETTINGS_INFO info = new BKL_SETTINGS_INFO();
            info.dwBrightness_Battery = CheckBacklightLevelRange(View.BatteryBacklightLevel);
            info.dwBrightness_ExPower = CheckBacklightLevelRange(View.ACBacklightLevel);
            info.fEnable_Battery = true;
            info.fEnable_ExPower = true;

            backlightDriver.SetBacklightSettings(info);
        }

        /// <summary>
        /// Sequential layout fixes the field order, and each bool is marshalled as a 4-byte value,
        /// so reordering fields changes the bytes passed to the driver.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct BKL_SETTINGS_INFO
        {
            public int dwBrightness_ExPower;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fEnable_ExPower;
            public int dwBrightness_Battery;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fEnable_Battery;
        }

        /// <summary>
        /// Wrapper over the stream driver named BKL1: that re-exposes the base class's open, close
        /// and state members and adds the two settings calls.
        /// </summary>
        private class BacklightDriver : OpenNETCF.IO.StreamInterfaceDriver
        {
            #region Public implementation

            public BacklightDriver()
                : base("BKL1:")
            {
            }

            public bool IsOpen
            {
                get
                {
                    return base.IsOpen;
                }
            }

            public string PortName
            {
                get
                {
                    return base.PortName;
                }
            }

            public void Close()
            {
                base.Close();
            }

            public void Open(FileAccess access, FileShare share)
            {
                base.Open(access, share);
            }

            public BKL_SETTINGS_INFO GetBacklightSettings()
            {
                // The struct is passed by reference so the driver can fill it in; the byte count
                // it reports is discarded.
                BKL_SETTINGS_INFO info = new BKL_SETTINGS_INFO();
                int bytesRead;

                base.DeviceIoControl<BKL_SETTINGS_INFO>(18023432, ref info, out bytesRead);

                return info;
            }

            public void SetBacklightSettings(BKL_SETTINGS_INFO info)
            {
                // Sends the struct as input only; nothing is read back.
                base.DeviceIoControl<BKL_SETTINGS_INFO>(18023436, info);
            }

            #endregion

            #region Private implementation

            private const int IOCTL_BKL_GET_SETTINGS = 18023432;
            private const int IOCTL_BKL_SET_SETTINGS = 18023436;

            #endregion
        }

        #endregion
    }
}
