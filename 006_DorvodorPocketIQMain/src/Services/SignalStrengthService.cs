using System;
using System.ComponentModel;
using System.Threading;
using NativeWifi;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Signal Strength Service
    /// </summary>
    public class SignalStrengthService : ISignalStrengthService
    {
        /// <summary>
        /// This is the poll period, and also the longest Stop waits for the thread to see the exit
        /// event.
        /// </summary>
        private const int MonitorSignalStrengthInterval = 5000;     // milliseconds

        private WlanClient wlanClient;
        private WlanClient.WlanInterface wlanInterface;
        private SignalQuality signalQuality;
        private Thread thread;
        private object networkLock;
        private bool running;
        private AutoResetEvent exitThreadEvent;

        /// <summary>
        /// Initializes a new instance of the SignalStrengthService class.
        /// </summary>
        public SignalStrengthService()
        {
            exitThreadEvent = new AutoResetEvent(false);
            networkLock = new object();

            // On Windows CE the native Wi-Fi client is only attempted on major version above 6. On
            // older versions wlanInterface stays null and quality always reads Poor.
            if (Environment.OSVersion.Platform != PlatformID.WinCE || Environment.OSVersion.Version.Major > 6)
            {
                try
                {
                    wlanClient = new WlanClient();
                    // The handler is attached before the interface lookup, so later adapter
                    // arrival and removal keep wlanInterface current.
                    wlanClient.WlanNotification += wlanClient_WlanNotification;
                    CreateWlanInterface();
                }
                catch (MissingMethodException)
                {
                    // WlanClient.WlanInterface not supported by this operating system
                }
                catch (Win32Exception)
                {
                    // WlanClient.WlanInterface not supported by this operating system
                }
            }
        }

        /// <summary>
        /// Signal strength changed
        /// </summary>
        public event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> SignalStrengthChanged;

        /// <summary>
        /// Gets the running state
        /// </summary>
        public bool Running { get { return running; } }

        /// <summary>
        /// Gets the Wi-Fi signal quality
        /// </summary>
        public SignalQuality SignalQuality { get { return signalQuality; } }

        /// <summary>
        /// Converts the signal quality measured as a percentage to a SignalQuality enumeration
        /// </summary>
        /// <param name="quality">Signal quality measured as a percentage</param>
        /// <returns>SignalQuality enumeration</returns>
        public SignalQuality GetSignalQuality(uint quality)
        {
            // The percentage is bucketed with exclusive lower bounds. For example, 87 and above is
            // Excellent, 71 to 86 is VeryGood, 55 to 70 is Good, 39 to 54 is Fair, and 38 or less
            // is Poor.
            if (quality > 86) return SignalQuality.Excellent;
            if (quality > 70) return SignalQuality.VeryGood;
            if (quality > 54) return SignalQuality.Good;
            if (quality > 38) return SignalQuality.Fair;
            return SignalQuality.Poor;
        }

        /// <summary>
        /// Starts monitoring the network signal strength
        /// </summary>
        public void Start()
        {
            if (!running)
            {
                running = true;
                // The first reading is taken on the caller's thread, so SignalQuality is current
                // when Start returns.
                CheckSignalStrength();

                thread = new Thread(MonitorSignalStrengthThread);
                thread.IsBackground = true;
                thread.Name = "Monitor Wireless Signal Strength Thread";
                thread.Start();
            }
        }

        /// <summary>
        /// Stops monitoring the network signal strength
        /// </summary>
        public void Stop()
        {
            if (running)
            {
                running = false;
                // Setting the event wakes the thread from its wait immediately, so Join does not
                // wait up to a full interval.
                exitThreadEvent.Set();

                // Wait for the thread to exit
                thread.Join();
                thread = null;
            }
        }

        /// <summary>
        /// Creates the wireless LAN interface
        /// </summary>
        private void CreateWlanInterface()
        {
            // An existing interface is kept, so repeated arrival notifications do not replace it.
            if (wlanInterface != null) return;

            INetworkInterface[] adapters = OpenNETCF.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (INetworkInterface adapter in adapters)
            {
                try
                {
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    {
                        // Use the first wireless interface that matches a known interface GUID
                        foreach (WlanClient.WlanInterface wlanInterface in wlanClient.Interfaces)
                        {
                            // Only interfaces whose GUID is one of the two listed values are used.
                            // Any other wireless adapter leaves wlanInterface null.
                            if (wlanInterface.InterfaceGuid == WirelessInterfaceGuid.PocketIq2_WiFi_AR6K_SD ||
                                wlanInterface.InterfaceGuid == WirelessInterfaceGuid.PocketIq2_Wifi_QCA9377_SD)
                            {
                                this.wlanInterface = wlanInterface;
                                break;
                            }
                        }
                        // Only the first Wireless80211 adapter is examined, whether or not a GUID
                        // matched.
                        break;
                    }
                }
                catch (NullReferenceException)
                {
                    // Wireless client not available
                }
            }
        }

        /// <summary>
        /// Destroys the wireless LAN interface
        /// </summary>
        private void DestroyWlanInterface()
        {
            if (wlanInterface != null)
            {
                wlanInterface = null;
            }
        }

        /// <summary>
        /// Monitor signal strength thread
        /// </summary>
        private void MonitorSignalStrengthThread()
        {
            // The loop re-checks running after each wait, so clearing it before setting the event
            // ends the thread after at most one more check.
            while (running)
            {
                lock (networkLock)
                {
                    CheckSignalStrength();
                }

                exitThreadEvent.WaitOne(MonitorSignalStrengthInterval);
            }
        }

        /// <summary>
        /// Raises the SignalStrengthChanged event
        /// </summary>
        /// <param name="e">GenericEventArgs</param>
        protected virtual void OnSignalStrengthChanged(GenericEventArgs<WlanClient.WlanInterface> e)
        {
            if (SignalStrengthChanged != null)
            {
                SignalStrengthChanged(this, e);
            }
        }

        /// <summary>
        /// Wireless notification
        /// </summary>
        /// <param name="notifyData">WLAN_NOTIFICATION_DATA</param>
        private void wlanClient_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            var notificationSource = notifyData.notificationSource;
            // Only ACM notifications are handled. The code is cast to the ACM enum only after the
            // source has been confirmed.
            if (notificationSource != Wlan.WlanNotificationSource.ACM) return;

            var notificationCode = (Wlan.WlanNotificationCodeAcm)notifyData.notificationCode;
            switch (notificationCode)
            {
                case Wlan.WlanNotificationCodeAcm.InterfaceArrival:
                    CreateWlanInterface();
                    break;

                case Wlan.WlanNotificationCodeAcm.InterfaceRemoval:
                    DestroyWlanInterface();
                    break;
            }
        }

        /// <summary>
        /// Checks the network signal strength
        /// </summary>
        private void CheckSignalStrength()
        {
            // Any failure, a missing interface, or a disconnected state all count as Poor.
            SignalQuality newSignalQuality = SignalQuality.Poor;

            try
            {
                if ((wlanInterface != null) && (wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected))
                {
                    newSignalQuality = GetSignalQuality(wlanInterface.CurrentConnection.wlanAssociationAttributes.wlanSignalQuality);
                }
            }
            catch (Exception)
            {
                // Ignore errors while reading the wireless interface properties
            }

            // The event fires only when the bucket changes, not on every poll. A null interface
            // may be passed in the event arguments.
            if (signalQuality != newSignalQuality)
            {
                signalQuality = newSignalQuality;
                OnSignalStrengthChanged(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
            }
        }
    }
}
