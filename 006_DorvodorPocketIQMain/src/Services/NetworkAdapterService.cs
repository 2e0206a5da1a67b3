/*
 * Manages the device's network adapters and reports how connected they are. Adapter power and
 * protocol binding are changed through the registry, the power manager and the nested NDIS class,
 * which sends one driver control code per call. Connectivity checks go from interface status,
 * through screening of the current IP address, to optional DNS or HTTP probes. A WlanClient
 * created in the constructor tracks the one supported wireless interface: ACM notifications cache
 * or drop wlanInterface, and MSM notifications from that interface raise the connected and
 * disconnected events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IO;
using OpenNETCF.Net.NetworkInformation;
using NativeWifi;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using Rebex.Net;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class NetworkAdapterService : INetworkAdapterService
    {
        #region Global Variables

        /// <summary>
        /// Stays null when the platform check in the constructor fails or construction throws.
        /// </summary>
        private WlanClient wlanClient;
        /// <summary>
        /// The cached wireless interface. Every wireless member and the wireless check in
        /// IsAdapterConnected treat null as "no wireless adapter".
        /// </summary>
        private WlanClient.WlanInterface wlanInterface;
        private object networkLock;

        #endregion

        #region Internal Class Declarations

        /// <summary>
        /// Sends NDIS control codes to the "NDS0:" stream driver. Each static method opens its own
        /// exclusive handle (FileShare.None), issues a single DeviceIoControl and disposes the
        /// handle in finally. A second open while one is held may therefore fail.
        /// </summary>
        internal sealed class NDIS : StreamInterfaceDriver
        {
            // constants for NDIS driver
            public const uint IOCTL_NDIS_BIND_ADAPTER = 0x170032;
            public const uint IOCTL_NDIS_REBIND_ADAPTER = 0x17002E;
            public const uint IOCTL_NDIS_UNBIND_ADAPTER = 0x170036;
            public const uint IOCTL_NDIS_GET_ADAPTER_BINDINGS = 0x170042;

            #region Constructors

            /// <summary>
            /// Private, so drivers are only created inside the static helpers, which pair each Open
            /// with a Dispose.
            /// </summary>
            private NDIS() : base("NDS0:") { }

            #endregion

            #region Public Functions

            public static void BindInterface(string adapterName)
            {
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                try
                {
                    // The name is sent as UTF-16 followed by two null characters, so the driver
                    // receives a double-null-terminated string.
                    byte[] terminatedAdaptorName = System.Text.Encoding.Unicode.GetBytes(adapterName + "\0\0");
                    driver.DeviceIoControl(IOCTL_NDIS_BIND_ADAPTER, terminatedAdaptorName, null);
                }
                finally
                {
                    driver.Dispose();
                }
            }

            public static void UnbindInterface(string adapterName)
            {
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                try
                {
                    byte[] terminatedAdaptorName = System.Text.Encoding.Unicode.GetBytes(adapterName + "\0\0");
                    driver.DeviceIoControl(IOCTL_NDIS_UNBIND_ADAPTER, terminatedAdaptorName, null);
                }
                finally
                {
                    driver.Dispose();
                }
            }

            public static void RebindInterface(string adapterName)
            {
                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                try
                {
                    byte[] terminatedAdaptorName = System.Text.Encoding.Unicode.GetBytes(adapterName + "\0\0");
                    driver.DeviceIoControl(IOCTL_NDIS_REBIND_ADAPTER, terminatedAdaptorName, null);
                }
                finally
                {
                    driver.Dispose();
                }
            }

            /// <summary>
            /// Asks the driver which protocols are bound to the adapter and returns their names.
            /// </summary>
            public static List<string> GetBindings(string adapterName)
            {
                List<string> bindings = new List<string>();

                NDIS driver = new NDIS();
                driver.Open(System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                try
                {
                    int byteCount = System.Text.Encoding.Unicode.GetByteCount(adapterName);
                    // The four extra bytes stay zero and act as two UTF-16 null characters after
                    // the name, giving the same double termination as the other calls.
                    byte[] buffer = new byte[byteCount + 4];
                    byte[] adapterNameBytes = System.Text.Encoding.Unicode.GetBytes(adapterName);
                    adapterNameBytes.CopyTo(buffer, 0);

                    // The driver writes at most 1024 bytes (512 UTF-16 characters) of reply, and
                    // dataSize comes back holding the number of bytes it wrote.
                    byte[] data = new byte[1024];
                    int dataSize = 0;

                    driver.DeviceIoControl(IOCTL_NDIS_GET_ADAPTER_BINDINGS, buffer, data, ref dataSize);

                    // The reply is a null-separated list. For example, "TCPIP\0X\0\0" trims to
                    // "TCPIP\0X" and splits into ["TCPIP", "X"]. An empty reply still yields one
                    // empty string, because Split always returns at least one element.
                    string[] results = System.Text.Encoding.Unicode.GetString(data, 0, dataSize).Trim('\0').Split('\0');
                    if (results != null && results.Length > 0)
                    {
                        bindings.AddRange(results);
                    }
                }
                finally
                {
                    driver.Dispose();
                }

                return bindings;
            }

            #endregion
        }

        #endregion

        #region Constructors
        public NetworkAdapterService()
        {
            networkLock = new object();
            
            // On Windows CE a major version above 6 is taken as a platform that has the native Wifi
            // API. On older versions wlanClient and wlanInterface stay null, and every wireless member
            // reports false or null.
            if (Environment.OSVersion.Platform != PlatformID.WinCE || Environment.OSVersion.Version.Major > 6) // Requires Windows 7 or higher
            {
                try
                {
                    wlanClient = new WlanClient();

                    // monitor for device arrival/removal device events
                    wlanClient.WlanNotification += new WlanClient.WlanNotificationEventHandler(wlanClient_WlanNotification);

                    CreateWlanInterface();
                }
                catch (MissingMethodException)
                {
                    // do nothing
                }
                catch(Win32Exception)
                {
                    // do nothing
                }
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Raised from wlanInterface_WlanNotification with the cached interface as payload, and
        /// only while an interface is cached and subscribed.
        /// </summary>
        public event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> WirelessAdapterConnected;
        public event EventHandler<GenericEventArgs<WlanClient.WlanInterface>> WirelessAdapterDisconnected;

        #endregion

        #region Public Functions

        public INetworkInterface WirelessAdapter =>
            wlanInterface != null ? wlanInterface.NetworkInterface : null;

        /// <summary>
        /// Requires the WLAN state to be Connected and the adapter to pass the full IP-address
        /// screening in IsAdapterConnected.
        /// </summary>
        public bool WirelessConnected =>
            wlanInterface != null &&
            wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected &&
            IsAdapterConnected(wlanInterface.NetworkInterface);

        /// <summary>
        /// Weaker than WirelessConnected: it checks only the WLAN state and the interface status,
        /// not the IP address.
        /// </summary>
        public bool WirelessOperational =>
            wlanInterface != null &&
            wlanInterface.InterfaceState == Wlan.WlanInterfaceState.Connected &&
            IsAdapterOperational(wlanInterface.NetworkInterface);

        public bool CanFetchUrl(string uriString)
        {
            // A timeout of -1 tells the overload below to keep the request's default timeout.
            return CanFetchUrl(uriString, -1);
        }

        public bool CanFetchUrl(string uriString, int timeout)
        {
            // Create runs outside the try, so a malformed URI throws to the caller instead of
            // returning false.
            WebRequest request = WebRequest.Create(uriString);
            if (timeout != -1) { request.Timeout = timeout; }
           
            HttpResponse response = null;
            try
            {
                // Only an OK status counts as success. Any failure, including a non-HttpResponse
                // result that breaks the cast or a timeout, returns false, and finally closes any
                // response before that result is returned.
                response = (HttpResponse)request.GetResponse();
                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        public bool CanResolveHostName(string hostName)
        {
            try
            {
                // Only success or failure matters. The resolved entry is discarded, and any
                // exception, including one for a null or empty name, gives false.
                Dns.GetHostEntry(hostName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the "Wireless" value under HKLM\Comm\&lt;adapter&gt;. A missing key or value gives
        /// false, because the default is 0. Any non-zero number converts to true.
        /// </summary>
        public bool IsWireless(string adapterName)
        {
            RegistryKey regKey = null;
            try
            {
                string keyPath = string.Format(@"\Comm\{0}", adapterName);
                regKey = Registry.LocalMachine.OpenSubKey(keyPath);

                if (regKey != null)
                {
                    object value = regKey.GetValue("Wireless", 0);
                    return Convert.ToBoolean(value);
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if(regKey != null)
                {
                    regKey.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Undoes DisableAdapter in the same order: clear the stored NdisPower value, power to D0,
        /// bind, then flush the registry so the cleared value persists.
        /// </summary>
        public void EnableAdapter(string adapterName)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"\Comm\NdisPower", true);
            if (regKey != null)
            {
                // Passing false means a missing value is not an error, so enabling an adapter that
                // was never disabled still works.
                regKey.DeleteValue(adapterName, false);
                regKey.Close();
            }

            // Set the NDIS Device Power State
            PowerManagement.SetDevicePowerState(adapterName, DevicePowerState.D0);

            // Rebind the Adapter
            NDIS.BindInterface(adapterName);

            // Flush the Registry
            RegistryHelper.Flush(RegistryHandle.LocalMachine);
        }

        /// <summary>
        /// Stores a value for the adapter under NdisPower, powers it to D4 and unbinds it. The
        /// flush persists the stored value, which EnableAdapter deletes again.
        /// </summary>
        public void DisableAdapter(string adapterName)
        {
            // Disable the Interface
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey(@"\Comm\NdisPower");
            if (regKey != null)
            {
                regKey.SetValue(adapterName, 4);
                regKey.Close();
            }

            // Set the NDIS Device Power State
            PowerManagement.SetDevicePowerState(adapterName, DevicePowerState.D4);

            // Unbind the Adapter
            NDIS.UnbindInterface(adapterName);

            // Flush the Registry
            RegistryHelper.Flush(RegistryHandle.LocalMachine);
        }

        /// <summary>
        /// Enabled means two things: the adapter is at power state D0 and it has a TCPIP binding,
        /// matched case-insensitively. Being powered but unbound gives false.
        /// </summary>
        public bool IsAdapterEnabled(string adapterName)
        {
            // Is the Device On?
            DevicePowerState power = PowerManagement.GetDevicePowerState(adapterName);
            if (power != DevicePowerState.D0)
            {
                return false;
            }

            // Is it bound to TCPIP?
            List<string> bindings = NDIS.GetBindings(adapterName);
            foreach (string binding in bindings)
            {
                if (String.Compare(binding, "TCPIP", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public void UnbindInterface(string adapterName)
        {
            NDIS.UnbindInterface(adapterName);
        }

        public void BindInterface(string adapterName)
        {
            NDIS.BindInterface(adapterName);
        }

        public void RebindInterface(string adapterName)
        {
            NDIS.RebindInterface(adapterName);
        }

        /// <summary>
        /// Unbind and bind each open their own driver handle. If the bind throws, the adapter is
        /// left unbound.
        /// </summary>
        public void RestartAdapter(string adapterName)
        {
            NDIS.UnbindInterface(adapterName);
            NDIS.BindInterface(adapterName);
        }


        /// <summary>
        /// Screens the interface step by step and returns false at the first failing test. Any
        /// exception, such as a null ni or address, also gives false.
        /// </summary>
        public bool IsAdapterConnected(INetworkInterface ni)
        {
            try
            {
                if (ni.InterfaceOperationalStatus != InterfaceOperationalStatus.Operational)
                {
                    return false;
                }

                if (ni.OperationalStatus != OperationalStatus.Up)
                {
                    return false;
                }

                if (ni.CurrentIpAddress.Equals(IPAddress.Any))
                {
                    return false;
                }

                if (ni.CurrentIpAddress.Equals(IPAddress.Loopback))
                {
                    return false;
                }

                if (ni.CurrentIpAddress.Equals(IPAddress.None))
                {
                    return false;
                }

                byte[] ipAddressOctets = ni.CurrentIpAddress.GetAddressBytes();
                if (ipAddressOctets[0] == 169)
                {
                    return false; 
                }
                
                // For the cached wireless adapter, an IP address alone is not enough: the WLAN
                // state must also be Connected.
                if (wlanInterface != null && 
                    wlanInterface.NetworkInterface.Id == ni.Id &&
                    wlanInterface.InterfaceState != Wlan.WlanInterfaceState.Connected)
                {
                    return false;
                }
               
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsAdapterConnectedToInternet(INetworkInterface ni)
        {
            try
            {
                if (IsAdapterConnected(ni))
                {
                    // Probes a fixed public web address with a 2000 ms timeout. This catch also
                    // covers a throw from WebRequest.Create.
                    return CanFetchUrl("http://www.google.com", 2000);
                }
            }
            catch (Exception)
            {
                return false;
            }
            
            return false;
        }

        /// <summary>
        /// Same first two checks as IsAdapterConnected, without any IP-address or WLAN-state tests.
        /// </summary>
        public bool IsAdapterOperational(INetworkInterface ni)
        {
            try
            {

                if (ni.InterfaceOperationalStatus != InterfaceOperationalStatus.Operational)
                {
                    return false;
                }

                if (ni.OperationalStatus != OperationalStatus.Up)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Protected Functions

        protected virtual void OnWirelessAdapterConnected(GenericEventArgs<WlanClient.WlanInterface> e)
        {
            WirelessAdapterConnected?.Invoke(this, e);
        }

        protected virtual void OnWirelessAdapterDisconnected(GenericEventArgs<WlanClient.WlanInterface> e)
        {
            WirelessAdapterDisconnected?.Invoke(this, e);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Picks the wireless interface by checking two things: the first 802.11 network interface
        /// found, and a WLAN interface GUID that matches one of the two known GUIDs.
        /// </summary>
        private void CreateWlanInterface()
        {
            // Returning early when already cached keeps repeated arrival notifications from adding
            // a second notification handler.
            if (wlanInterface != null)
            {
                return;
            }

            INetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (INetworkInterface networkInterface in networkInterfaces)
            {
                try
                {
                    if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    {
                        foreach (WlanClient.WlanInterface wLanInterface in wlanClient.Interfaces)
                        {
                            if (wLanInterface.InterfaceGuid == WirelessInterfaceGuid.PocketIq2_WiFi_AR6K_SD ||
                                wLanInterface.InterfaceGuid == WirelessInterfaceGuid.PocketIq2_Wifi_QCA9377_SD)
                            {
                                wlanInterface = wLanInterface;

                                // monitor for wlan events
                                wlanInterface.WlanNotification += new WlanClient.WlanInterface.WlanNotificationEventHandler(wlanInterface_WlanNotification);
                                break;
                            }
                        }

                        // driver can only handle 1 connection
                        break;
                    }
                }
                catch (NullReferenceException)
                {
                    // do nothing
                }
            }
        }

        /// <summary>
        /// Only drops the cached reference. The next arrival notification then runs the search in
        /// CreateWlanInterface again.
        /// </summary>
        private void DestroyWlanInterface()
        {
            if (wlanInterface != null)
            {
                wlanInterface = null;
            }
        }

        #endregion

        #region Event Functions
        /// <summary>
        /// Handles client-level ACM notifications: adapter arrival caches the interface and removal
        /// clears it. All other sources and codes are ignored.
        /// </summary>
        private void wlanClient_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            // listen for ACM notifications
            Wlan.WlanNotificationSource notificationSource = notifyData.notificationSource;
            if (notificationSource != Wlan.WlanNotificationSource.ACM)
            {
                return;
            }
            Wlan.WlanNotificationCodeAcm notificationCode = (Wlan.WlanNotificationCodeAcm)notifyData.notificationCode;

            // Enable/Disable of wireless nic
            switch (notificationCode)
            {
                case Wlan.WlanNotificationCodeAcm.InterfaceArrival:
                {
                    CreateWlanInterface();
                    break;
                }

                case Wlan.WlanNotificationCodeAcm.InterfaceRemoval:
                {
                    DestroyWlanInterface();
                    break;
                }

                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Turns MSM connect and disconnect notifications from the cached interface into the public
        /// events. The payload is whatever wlanInterface holds when the notification is handled.
        /// </summary>
        private void wlanInterface_WlanNotification(Wlan.WlanNotificationData notifyData)
        {

            // listen for MSM notifications
            Wlan.WlanNotificationSource notificationSource = notifyData.notificationSource;
            if (notificationSource != Wlan.WlanNotificationSource.MSM)
            {
                return;
            }
            Wlan.WlanNotificationCodeMsm notificationCode = (Wlan.WlanNotificationCodeMsm)notifyData.notificationCode;

            switch (notificationCode)
            {
                case Wlan.WlanNotificationCodeMsm.Connected:
                {
                    OnWirelessAdapterConnected(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
                    break;
                }
                case Wlan.WlanNotificationCodeMsm.Disconnected:
                {
                    OnWirelessAdapterDisconnected(new GenericEventArgs<WlanClient.WlanInterface>(wlanInterface));
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        #endregion
    }
}
