/*
 * Scans for wireless networks, caches the results, and manages stored Connection Manager Wi-Fi
 * configurations for a device with one of two known WLAN adapters. The constructor creates the
 * WLAN client and binds a matching interface, and client notifications of interface arrival or
 * removal bind it again or drop it. Start runs a background thread that requests a scan every
 * ScanInterval milliseconds, or sooner when a disconnect or Stop signals the event. A ScanComplete
 * notification replaces the cached list under lockObject and then raises AccessPointsRefreshed.
 * Connection Manager calls share the same lock and turn CmException into a false or null result;
 * Dispose releases only the session, while Stop ends the scan thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;

using Dorvodor.CE.Net;
using Dorvodor.CE.Net.CM;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;

using NativeWifi;
using static NativeWifi.Wlan;

using OpenNETCF.Net.NetworkInformation;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class AccessPointService : IAccessPointService, IDisposable
    {
        public AccessPointService()
        {
            // One lock guards the cached network list, the scan request and every cmSession call,
            // and LockObject hands it out so callers can hold the same lock.
            lockObject = new Object();
            // Starts unsignaled; each Set wakes the scan thread once, which lets Stop and a
            // Disconnected notification cut the wait short.
            scanNetworksEvent = new AutoResetEvent(false);
            // Starts empty so AvailableNetworks and ConnectedNetwork have a list before the first
            // scan completes.
            availableNetworks = new List<WlanAvailableNetwork>();

			// On Windows CE the WLAN client is only created from CE 7 (major version above 6). On
			// CE 6 wlanInterface stays null, so scanning does nothing and AssociatedNetwork
			// returns null.
			if (Environment.OSVersion.Platform != PlatformID.WinCE || Environment.OSVersion.Version.Major > 6)
			{
				// Both exceptions are swallowed, so fields not yet assigned stay null; cmSession
				// is created only inside CreateWlanInterface, so it stays null whenever that
				// method is not reached, including on CE 6.
				try
				{
					wlanClient = new WlanClient();
					// The client handler is attached before binding so a later InterfaceArrival
					// can still bind an adapter that did not match now.
					wlanClient.WlanNotification += new WlanClient.WlanNotificationEventHandler(wlanClient_WlanNotification);

					CreateWlanInterface();
				}
				catch (MissingMethodException)
				{
				}
				catch (Win32Exception)
				{
				}
			}
        }

        /// <summary>
        /// Raised from the interface notification handler after the cache has been replaced, on
        /// whichever thread delivers that notification.
        /// </summary>
        public event EventHandler AccessPointsRefreshed;
        /// <summary>
        /// Receives each notification from the current cmSession unchanged.
        /// </summary>
        public event CmNotificationHandler ConnectionManagerNotification;

        public Object LockObject
        {
            get { return lockObject; }
        }

        public List<WlanAvailableNetwork> AvailableNetworks
        {
            get
            {
                List<WlanAvailableNetwork> list;
                lock (lockObject)
                {
                    // Returns the list reference itself, not a copy. UpdateAvailableNetworks
                    // builds a new list and filters it while holding the lock, so a reference
                    // taken here is either the old finished list or the new finished one, and
                    // later refreshes do not modify it.
                    list = availableNetworks;
                }

                return list;
            }
        }

        public String AssociatedNetwork
        {
            get
            {
				// Asks the interface directly instead of the cache; null results when there is no
				// interface, it is not in the Connected state, or a Win32Exception occurs.
				if (wlanInterface != null)
				{
					try
					{
						if (wlanInterface.InterfaceState == WlanInterfaceState.Connected)
						{
							Dot11Ssid ssid = wlanInterface.CurrentConnection.wlanAssociationAttributes.dot11Ssid;
							// Decodes only the first SSIDLength bytes; for example, a length of 4
							// reads bytes 0 to 3, and any byte above 127 becomes '?' under ASCII
							// decoding.
							return Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
						}
					}
					catch (Win32Exception)
					{
					}
				}

				return null;
            }
        }

        public WlanAvailableNetwork ConnectedNetwork
        {
            // This reads the field while holding lockObject. SingleOrDefault throws if more than
            // one entry carries the Connected flag, and it returns the default struct when no
            // entry does.
            get
            {
                lock (lockObject)
                {
                    return availableNetworks.SingleOrDefault(n => (n.flags & WlanAvailableNetworkFlags.Connected) == WlanAvailableNetworkFlags.Connected);
                }
            }
        }

        public List<String> PreferredNetworks
        {
            get
            {
                List<String> preferredNetworks;
                lock (lockObject)
                {
                    // Holds the lock so this query cannot overlap an add, update, acquire or
                    // delete on the same session.
                    preferredNetworks = cmSession.GetConnectionNames();
                }

                return preferredNetworks;
            }
        }

		private void CreateWlanInterface()
		{
			// Returning early also skips creating a new session, so a repeated InterfaceArrival
			// keeps the existing cmSession.
			if (wlanInterface != null)
			{
				return;
			}

			// Only the first adapter of type Wireless80211 starts the search; the WLAN client's
			// interfaces are then matched against the two known GUIDs, whichever adapter that was.
			INetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
			foreach (INetworkInterface networkInterface in networkInterfaces)
			{
				if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
				{
					// The loop variable has the same name as the field, which is why the
					// assignment below uses this.
					foreach (WlanClient.WlanInterface wlanInterface in wlanClient.Interfaces)
					{
						if (wlanInterface.InterfaceGuid == WirelessInterfaceGuid.PocketIq2_WiFi_AR6K_SD ||
							wlanInterface.InterfaceGuid == WirelessInterfaceGuid.PocketIq2_Wifi_QCA9377_SD)
						{
							this.wlanInterface = wlanInterface;
							// Per-interface notifications deliver ScanComplete and Disconnected to
							// wlanInterface_WlanNotification.
							this.wlanInterface.WlanNotification += new WlanClient.WlanInterface.WlanNotificationEventHandler(wlanInterface_WlanNotification);
							break;
						}
					}

					// Stops after the first wireless adapter even when no GUID matched, leaving
					// wlanInterface null.
					break;
				}
			}

			// Now that we have a wlan interface, create a Connection Manager session
			if (cmSession != null)
			{
				// Removing with a new delegate instance works because delegate removal compares
				// the target and method, so the old session stops forwarding notifications.
				this.cmSession.CmNotification -= new CmNotificationHandler(cmSession_CmNotification);
				cmSession = null;
			}

			// A new session is created on every call that gets past the early return, even when no
			// interface matched.
			cmSession = new ConnectionManagerSession();
			cmSession.SetPriority(CM.CM_PRIORITY.NORMAL_IF_NETWORK_IS_WIFI);
			cmSession.CmNotification += new CmNotificationHandler(cmSession_CmNotification);
		}

		private void DestroyWlanInterface()
		{
			// Only the interface and its handler are dropped, and cmSession is kept. The scan loop
			// then skips scanning, and the cleared field lets the next InterfaceArrival bind
			// again.
			if (this.wlanInterface != null)
			{
				this.wlanInterface.WlanNotification -= new WlanClient.WlanInterface.WlanNotificationEventHandler(wlanInterface_WlanNotification);
				this.wlanInterface = null;
			}
		}

        //
        // Public API
        //

        public Boolean AddNetwork(String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden)
        {
            // ConfigureNetwork decides on its own whether to add or update, so AddNetwork and
            // UpdateNetwork behave the same. Only CmException becomes false; the
            // InvalidOperationException for a missing key reaches the caller.
            try
            {
                lock (lockObject)
                {
                    ConfigureNetwork(ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
                }
            }
            catch (CmException)
            {
                return false;
            }

            return true;
        }

        public Boolean AcquireNetwork(String ssid)
        {
            // Asks the Connection Manager to connect using the stored configuration named by the
            // SSID; CmException gives false.
            try
            {
                lock (lockObject)
                {
                    cmSession.AcquireConnection(ssid);
                }
            }
            catch (CmException)
            {
                return false;
            }

            return true;
        }

        public Boolean ForgetNetwork(String ssid)
        {
            // Deletes the stored configuration named by the SSID; CmException gives false.
            try
            {
                lock (lockObject)
                {
                    cmSession.DeleteConnectionConfiguration(ssid);
                }
            }
            catch (CmException)
            {
                return false;
            }

            return true;
        }

        public CM_CONNECTION_DETAILS GetConnectionDetails(String ssid)
        {
            // Gives null on CmException. ConfigureNetwork calls the session directly instead, so
            // there an exception reaches the public caller's catch.
            try
            {
                lock (lockObject)
                {
                    return cmSession.GetConnectionDetails(ssid);
                }
            }
            catch (CmException)
            {
                return null;
            }
        }

        public Boolean UpdateNetwork(String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden)
        {
            // Same path as AddNetwork; an SSID with no stored configuration is added rather than
            // rejected.
            try
            {
                lock (lockObject)
                {
                    ConfigureNetwork(ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);
                }
            }
            catch (CmException)
            {
                return false;
            }

            return true;
        }

        private CM_CONNECTION_CONFIG CreateConnectionConfig(String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden)
        {
            // Create WiFi Profile
            String wifiProfile = CreateWiFiProfileXml(null, ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);

            // Convert profile to Unicode characters (2 bytes per char)
            Byte[] ba = Encoding.Unicode.GetBytes(wifiProfile);

            Byte[] connectionDetailsBuf = new Byte[968];
            Int32 connectionDetailsBufSize = connectionDetailsBuf.Length;

            CM_CONNECTION_DETAILS connectionDetails = new CM_CONNECTION_DETAILS(connectionDetailsBuf);
            connectionDetails.Version = 1;

            // Counts bytes, not characters: the UTF-16 bytes plus 2 for a terminating null
            // character. For example, a 500-character profile gives 1000 + 2 = 1002.
            var cchWiFiProfile = ba.Length + sizeof(UInt16);

            // place the custom data after the WiFi profile
            var cbUserInterfaceData = cchWiFiProfile;

            // the WiFi profile is copied right after the parent structure
            var cbTotalSize = (cbUserInterfaceData);

            // allocate enough space for the parent structure and our custom data
            var newBuffer = new Byte[348 + cbTotalSize];
            // With the 1002-byte example, the buffer is 348 + 1002 = 1350 bytes.
            var cmConnectionConfig = new CM_CONNECTION_CONFIG(newBuffer);
            cmConnectionConfig.Version = 1;
            cmConnectionConfig.szDescription = ssid;
            cmConnectionConfig.Type = CM.CM_CSP_WIFI_TYPE;
            cmConnectionConfig.Characteristic1 = (Int32)CM.CM_CHARACTERISTIC.CM_NO_CHARACTERISTIC;
            cmConnectionConfig.Characteristic2 = (Int32)CM.CM_CHARACTERISTIC.CM_NO_CHARACTERISTIC;
            cmConnectionConfig.Characteristic3 = (Int32)CM.CM_CHARACTERISTIC.CM_NO_CHARACTERISTIC;
            cmConnectionConfig.ConnectBehavior = CM_CONNECTION_CONNECT_BEHAVIOR.MANUAL;
            cmConnectionConfig.ReconnectAlg = CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM.ZERO_TO_TRIES_TO_INFINITY;
            cmConnectionConfig.DelaySec = 120; // Min 120 required if the Attempts was 0, 120 is arbitrary value
            cmConnectionConfig.Attempts = 3; // 3 is the arbitrary value from a config.xml sample
            cmConnectionConfig.AttemptsExceededDelaySec = 120; // 120 is the arbitrary value from a config.xml sample
            cmConnectionConfig.fEnabled = true; // enabled is setup as default

            // Make type specific information length parent structure (sizeof(CM_CONNECTION_CONFIG) and cchWiFiProfile)
            cmConnectionConfig.cbTypeSpecificInfo = 32 + cchWiFiProfile;

            cmConnectionConfig.WiFiSpecificInfo.Version = 1;
            cmConnectionConfig.WiFiSpecificInfo.InterfaceSpecific = true;
            // Dereferences wlanInterface, so a bound interface is required here.
            cmConnectionConfig.WiFiSpecificInfo.InterfaceGuid = this.wlanInterface.InterfaceGuid;
            cmConnectionConfig.WiFiSpecificInfo.cbDevConfig = cchWiFiProfile;
            // The user-data offset equals the profile's byte length, so that data starts right
            // after the profile.
            cmConnectionConfig.WiFiSpecificInfo.cbUserDataOffset = cmConnectionConfig.WiFiSpecificInfo.cbDevConfig;
            cmConnectionConfig.WiFiSpecificInfo.DevConfigXml = wifiProfile;

            return cmConnectionConfig;
        }

        private void ConfigureNetwork(String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden)
        {
            CM_CONNECTION_CONFIG connectionConfig = null;

            CM_CONNECTION_CONFIG sourceConfig = null;

            String wifiProfile = null;
            Int32 cchWiFiProfile = 0;
            Int32 cbUserInterfaceData = 0;
            Int32 cbTotalSize = 0;

            // Whether details exist for this SSID chooses the path: details found means update
            // from the stored configuration, and null means a new configuration with defaults.
            CM_CONNECTION_DETAILS connectionDetails = cmSession.GetConnectionDetails(ssid);
            if (connectionDetails != null)
            {
                // Get current connection configuration
                sourceConfig = cmSession.GetConnectionConfiguration(ssid);

                // Create WiFi Profile
                wifiProfile = CreateWiFiProfileXml(null, ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);

                // Convert profile to Unicode characters (2 bytes per char)
                Byte[] ba = Encoding.Unicode.GetBytes(wifiProfile);

                cchWiFiProfile = ba.Length + sizeof(UInt16);
                cbUserInterfaceData = cchWiFiProfile;
                // For example, a 400-character profile gives 800 + 2 = 802 bytes, so the buffer is
                // 348 + 802 = 1150 bytes.
                cbTotalSize = 348 + cbUserInterfaceData;

                Byte[] newBuffer = new Byte[cbTotalSize];
                connectionConfig = new CM_CONNECTION_CONFIG(newBuffer);

                // Copy over the source values to the updated connection config
                connectionConfig.Version = sourceConfig.Version;
                connectionConfig.szDescription = sourceConfig.szDescription;
                connectionConfig.Type = sourceConfig.Type;
                connectionConfig.Characteristic1 = sourceConfig.Characteristic1;
                connectionConfig.Characteristic2 = sourceConfig.Characteristic2;
                connectionConfig.Characteristic3 = sourceConfig.Characteristic3;
                connectionConfig.ConnectBehavior = sourceConfig.ConnectBehavior;
                connectionConfig.ReconnectAlg = sourceConfig.ReconnectAlg;
                connectionConfig.DelaySec = sourceConfig.DelaySec;
                connectionConfig.Attempts = sourceConfig.Attempts;
                connectionConfig.AttemptsExceededDelaySec = sourceConfig.AttemptsExceededDelaySec;
                connectionConfig.fEnabled = sourceConfig.fEnabled;

                // Make type specific information length parent structure (sizeof(CM_CONNECTION_CONFIG) and cchWiFiProfile)
                connectionConfig.cbTypeSpecificInfo = 32 + cchWiFiProfile;
            }
            else
            {
                // Create WiFi Profile
                wifiProfile = CreateWiFiProfileXml(null, ssid, authentication, encryption, networkKey, networkKeyIndex, hidden);

                // Convert profile to Unicode characters (2 bytes per char)
                Byte[] ba = Encoding.Unicode.GetBytes(wifiProfile);

                cchWiFiProfile = ba.Length + sizeof(UInt16);
                cbUserInterfaceData = cchWiFiProfile;
                cbTotalSize = 348 + cbUserInterfaceData;

                Byte[] newBuffer = new Byte[cbTotalSize];
                connectionConfig = new CM_CONNECTION_CONFIG(newBuffer);

                // Setup connection config values
                connectionConfig.Version = 1;
                connectionConfig.szDescription = ssid;
                connectionConfig.Type = CM.CM_CSP_WIFI_TYPE;
                connectionConfig.Characteristic1 = (Int32)CM.CM_CHARACTERISTIC.CM_NO_CHARACTERISTIC;
                connectionConfig.Characteristic2 = (Int32)CM.CM_CHARACTERISTIC.CM_NO_CHARACTERISTIC;
                connectionConfig.Characteristic3 = (Int32)CM.CM_CHARACTERISTIC.CM_NO_CHARACTERISTIC;
                connectionConfig.ConnectBehavior = CM_CONNECTION_CONNECT_BEHAVIOR.MANUAL;
                connectionConfig.ReconnectAlg = CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM.ZERO_TO_TRIES_TO_INFINITY;
                connectionConfig.DelaySec = 120; // Min 120 required if the Attempts was 0, 120 is arbitrary value
                connectionConfig.Attempts = 3; // 3 is the arbitrary value from a config.xml sample
                connectionConfig.AttemptsExceededDelaySec = 120; // 120 is the arbitrary value from a config.xml sample
                connectionConfig.fEnabled = true; // enabled is setup as default

                // Make type specific information length parent structure (sizeof(CM_CONNECTION_CONFIG) and cchWiFiProfile)
                connectionConfig.cbTypeSpecificInfo = 32 + cchWiFiProfile;
            }

            // Shared by both branches; it needs a non-null wlanInterface and fills the Wi-Fi block
            // with the same byte count used to size the buffer.
            connectionConfig.WiFiSpecificInfo.Version = 1;
            connectionConfig.WiFiSpecificInfo.InterfaceSpecific = true;
            connectionConfig.WiFiSpecificInfo.InterfaceGuid = this.wlanInterface.InterfaceGuid;
            connectionConfig.WiFiSpecificInfo.cbDevConfig = cchWiFiProfile;
            connectionConfig.WiFiSpecificInfo.cbUserDataOffset = connectionConfig.WiFiSpecificInfo.cbDevConfig;
            connectionConfig.WiFiSpecificInfo.DevConfigXml = wifiProfile;

            // sourceConfig is set only in the branch where details were found, so this repeats
            // that decision.
            if (sourceConfig != null)
            {
                cmSession.UpdateConnectionConfiguration(ssid, connectionConfig);
            }
            else
            {
                cmSession.AddConnectionConfiguration(ssid, connectionConfig);
            }
        }

        public Boolean Running
        {
            get { return running; }
        }

        public void Start()
        {
            // A second Start while running does nothing, so at most one scan thread is started
            // this way.
            if (running == false)
            {
                running = true;

                thread = new Thread(ScanNetworksThread);
                // As a background thread it does not keep the process alive on exit.
                thread.IsBackground = true;
                thread.Name = "Scan Wireless Networks Thread";
                thread.Start();
            }
        }

        public void Stop()
        {
            if (running)
            {
                // The flag is cleared before Set, so the woken loop sees false and exits. Join
                // then waits for any scan request in progress.
                running = false;

                // Without this Set, Stop could block for up to ScanInterval (5000 ms) while the
                // thread waits.
                scanNetworksEvent.Set();

                thread.Join();
                thread = null;
            }
        }

        //
        // Private helper methods
        //

        private String ConvertAuthenticationToString(Dot11AuthAlgorithm authentication)
        {
            // Any algorithm not listed maps to an empty string, which is written as an empty
            // authentication element.
            switch (authentication)
            {
                case Dot11AuthAlgorithm.IEEE80211_Open:
                    return "open";
                case Dot11AuthAlgorithm.IEEE80211_SharedKey:
                    return "shared";
                case Dot11AuthAlgorithm.WPA:
                    return "WPA";
                case Dot11AuthAlgorithm.WPA_PSK:
                    return "WPAPSK";
                case Dot11AuthAlgorithm.WPA2:
                    return "WPA2";
                case Dot11AuthAlgorithm.WPA2_PSK:
                    return "WPA2PSK";
            }

            return String.Empty;
        }

        private String ConvertEncryptionToString(Dot11CipherAlgorithm encryption)
        {
            // WEP40, WEP104 and WEP all map to "WEP", and CCMP maps to "AES"; other values give an
            // empty string.
            switch (encryption)
            {
                case Dot11CipherAlgorithm.None:
                    return "none";
                case Dot11CipherAlgorithm.WEP40:
                case Dot11CipherAlgorithm.WEP104:
                case Dot11CipherAlgorithm.WEP:
                    return "WEP";
                case Dot11CipherAlgorithm.TKIP:
                    return "TKIP";
                case Dot11CipherAlgorithm.CCMP:
                    return "AES";
            }

            return String.Empty;
        }

        private String CreateWiFiProfileXml(String name, String ssid, Dot11AuthAlgorithm authentication, Dot11CipherAlgorithm encryption, String networkKey, Int32 networkKeyIndex, Boolean hidden)
        {
            // A key is required only for CCMP, TKIP and plain WEP, not for WEP40 or WEP104. The
            // InvalidOperationException is not caught by the public methods.
            if ((encryption == Dot11CipherAlgorithm.CCMP) || (encryption == Dot11CipherAlgorithm.TKIP) || (encryption == Dot11CipherAlgorithm.WEP))
            {
                if (String.IsNullOrEmpty(networkKey))
                {
                    throw new InvalidOperationException();
                }
            }

            String authenticationString = ConvertAuthenticationToString(authentication);
            String encryptionString = ConvertEncryptionToString(encryption);

            String keyType = "networkKey";
            // A CCMP or TKIP key of 8 to 63 characters is written as a passphrase. For example, 12
            // characters gives passPhrase, while 64 characters keeps networkKey.
            if ((encryption == Dot11CipherAlgorithm.CCMP) || (encryption == Dot11CipherAlgorithm.TKIP))
            {
                if ((networkKey.Length >= 8) && (networkKey.Length <= 63))
                {
                    keyType = "passPhrase";
                }
            }

            // Only plain WEP writes the caller's index; WEP40 and WEP104 get "0" like every other
            // cipher.
            String keyIndex = (encryption == Dot11CipherAlgorithm.WEP) ? networkKeyIndex.ToString() : "0";

            String hiddenString = hidden ? "true" : "false";

            StringBuilder sb = new StringBuilder();
            // An XmlWriter over a StringBuilder declares utf-16 encoding, which matches the
            // Encoding.Unicode bytes the callers compute.
            XmlWriter xw = XmlWriter.Create(sb);
            xw.WriteStartDocument();
            xw.WriteStartElement("WLANProfile", "http://www.microsoft.com/networking/WLAN/profile/v1");
            // Every shown call passes a null name, so each profile gets a fresh random GUID as its
            // name.
            xw.WriteElementString("name", String.IsNullOrEmpty(name) ? Guid.NewGuid().ToString() : name);
                xw.WriteStartElement("SSIDConfig");
                    xw.WriteStartElement("SSID");
                        xw.WriteElementString("name", ssid);
                    xw.WriteEndElement();
                    xw.WriteElementString("nonBroadcast", hiddenString);
                xw.WriteEndElement();
                xw.WriteElementString("connectionType", "ESS");
                xw.WriteElementString("connectionMode", "manual");
                xw.WriteStartElement("MSM");
                    xw.WriteStartElement("security");
                        xw.WriteStartElement("authEncryption");
                            xw.WriteElementString("authentication", authenticationString);
                            xw.WriteElementString("encryption", encryptionString);
                            xw.WriteElementString("useOneX", "false");
                        xw.WriteEndElement();
                        xw.WriteStartElement("sharedKey");
                            xw.WriteElementString("keyType", keyType);
                            // keyMaterial holds the key exactly as given, with protected set to
                            // false.
                            xw.WriteElementString("protected", "false");
                            xw.WriteElementString("keyMaterial", networkKey);
                        xw.WriteEndElement();
                        xw.WriteElementString("keyIndex", keyIndex);
                    xw.WriteEndElement();
                xw.WriteEndElement();
            xw.WriteEndElement();
            xw.WriteEndDocument();
            // Close flushes the writer into sb; ToString before this could return incomplete XML.
            xw.Close();

            return sb.ToString();
        }

        private void ScanNetworksThread()
        {
            while (running)
            {
                // Scan only issues the request under the lock; the results arrive later through
                // the ScanComplete notification.
                lock (lockObject)
                {
                    if (wlanInterface != null)
                    {
                        wlanInterface.Scan();
                    }
                }

                // Waits for ScanInterval or until the event is set, whichever comes first, and the
                // AutoResetEvent resets itself after waking.
                scanNetworksEvent.WaitOne(ScanInterval);
            }
        }

        //
        // Event handlers
        //

        private void OnAccessPointsRefreshed(EventArgs e)
        {
            if (AccessPointsRefreshed != null)
            {
                AccessPointsRefreshed(this, e);
            }
        }

		/// <summary>
		/// Client-level notifications keep wlanInterface in step with the hardware; an arrival
		/// while an interface is already bound does nothing because CreateWlanInterface returns
		/// early.
		/// </summary>
		void wlanClient_WlanNotification(WlanNotificationData notifyData)
		{
			// Get notifications from ACM
			if (notifyData.notificationSource == WlanNotificationSource.ACM)
			{
				switch (((WlanNotificationCodeAcm)notifyData.notificationCode))
				{
					case WlanNotificationCodeAcm.InterfaceArrival:
						CreateWlanInterface();
						break;

					case WlanNotificationCodeAcm.InterfaceRemoval:
						DestroyWlanInterface();
						break;
				}
			}
		}

        void wlanInterface_WlanNotification(WlanNotificationData notifyData)
        {
            // Get notifications from ACM
            if (notifyData.notificationSource == WlanNotificationSource.ACM)
            {
                switch ((WlanNotificationCodeAcm)notifyData.notificationCode)
                {
                    case WlanNotificationCodeAcm.ScanComplete:
                        // The cache is replaced before the event is raised, so handlers that read
                        // AvailableNetworks see the new scan.
                        UpdateAvailableNetworks();
                        OnAccessPointsRefreshed(EventArgs.Empty);
                        break;

                    case WlanNotificationCodeAcm.Disconnected:
                        // Wakes the scan thread so a disconnect triggers an immediate rescan
                        // instead of waiting out the interval.
                        scanNetworksEvent.Set();
                        break;
                }
            }
        }

        void cmSession_CmNotification(CM_NOTIFICATION notification)
        {
            if (ConnectionManagerNotification != null)
            {
                ConnectionManagerNotification(notification);
            }
        }

        private void UpdateAvailableNetworks()
        {
            lock (lockObject)
            {
                if (wlanInterface != null)
                {
                    try
                    {
                        // When this call throws Win32Exception the assignment does not happen, so
                        // the previous list is kept.
                        availableNetworks = wlanInterface.GetAvailableNetworkList(0).ToList();
                        // Walking from the end keeps the indices of entries not yet visited valid
                        // after a removal.
                        for (var i = availableNetworks.Count - 1; i >= 0; --i)
                        {
                            WlanAvailableNetwork network = availableNetworks[i];
                            // An entry is dropped when its SSID has length 0 or starts with a zero
                            // byte; for example, length 5 with a first byte of 0 is removed.
                            if ((network.dot11Ssid.SSIDLength == 0) || (network.dot11Ssid.SSID[0] == 0))
                            {
                                // Remove networks with empty SSIDs from the list
                                availableNetworks.Remove(network);
                            }
                        }
                    }
                    catch (Win32Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Calls to this method take effect only in builds that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private void OutputAvailableNetworks()
        {
            Debug.IndentLevel = 1;

            List<WlanAvailableNetwork> networks = wlanInterface.GetAvailableNetworkList(0).ToList();
            foreach (WlanAvailableNetwork network in networks)
            {
                if ((network.dot11Ssid.SSIDLength > 0) && (network.dot11Ssid.SSID[0] != 0))
                {
                    String networkSsid = Encoding.ASCII.GetString(network.dot11Ssid.SSID, 0, (Int32)network.dot11Ssid.SSIDLength);
                }
            }

            Debug.IndentLevel = 0;
        }

        public void Dispose()
        {
            // Disposes only the Connection Manager session; the scan thread is ended by Stop, not
            // here.
            if (cmSession != null)
			{
				cmSession.Dispose();
			}
        }

        /// <summary>
        /// Checked by the scan loop on each pass and written by Start and Stop.
        /// </summary>
        private Boolean running;
        /// <summary>
        /// Replaced with a new list on each refresh instead of being changed in place after
        /// publication.
        /// </summary>
        private List<WlanAvailableNetwork> availableNetworks;
        private Thread thread;
        private Object lockObject;
        private AutoResetEvent scanNetworksEvent;
        private WlanClient wlanClient;
        /// <summary>
        /// Null when no adapter matched, on CE 6, or after an InterfaceRemoval.
        /// </summary>
        private WlanClient.WlanInterface wlanInterface;
        /// <summary>
        /// Static, so every instance waits the same 5000 ms between scans.
        /// </summary>
        private static Int32 ScanInterval = 5000;
        private ConnectionManagerSession cmSession;
    }
}
