// Stand-in for the NativeWifi managed wrapper of the Windows Native Wifi API: the data types.
using System;

namespace NativeWifi
{
    /// <summary>
    /// Native Wifi data types. The authentication enum carries both naming schemes the code uses.
    /// </summary>
    public static class Wlan
    {
        public enum Dot11AuthAlgorithm : uint
        {
            IEEE80211_Open = 1,
            IEEE80211_SharedKey = 2,
            WPA = 3,
            WPA_PSK = 4,
            WPA_None = 5,
            WPA2 = 6,
            RSNA_PSK = 7,
            WPA2_PSK = RSNA_PSK,
            Open80211 = IEEE80211_Open,
            SharedKey = IEEE80211_SharedKey,
            WPAPSK = WPA_PSK,
            WPA2PSK = RSNA_PSK
        }

        public enum Dot11CipherAlgorithm : uint
        {
            None = 0x00,
            WEP40 = 0x01,
            TKIP = 0x02,
            CCMP = 0x04,
            WEP104 = 0x05,
            WEP = 0x101
        }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        [Flags]
        public enum WlanAvailableNetworkFlags
        {
            None = 0,
            Connected = 1,
            HasProfile = 2
        }

        [Flags]
        public enum WlanGetAvailableNetworkFlags
        {
            None = 0,
            IncludeAllAdhocProfiles = 1,
            IncludeAllManualHiddenProfiles = 2
        }

        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
            public bool networkConnectable;
            public uint wlanSignalQuality;
            public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
            public Dot11CipherAlgorithm dot11DefaultCipherAlgorithm;
            public WlanAvailableNetworkFlags flags;
        }

        /// <summary>
        /// Only three of the Native Wifi interface states exist in this stub; the real enum also
        /// has ad hoc network formed, disconnecting, associating, discovering and authenticating.
        /// </summary>
        public enum WlanInterfaceState
        {
            NotReady = 0,
            Connected = 1,
            Disconnected = 4
        }

        public struct WlanAssociationAttributes
        {
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
        }

        public struct WlanConnectionAttributes
        {
            public WlanInterfaceState isState;
            public WlanAssociationAttributes wlanAssociationAttributes;
        }

        public enum WlanNotificationSource
        {
            None = 0,
            ACM = 0x08,
            MSM = 0x10
        }

        public enum WlanNotificationCodeAcm
        {
            ScanComplete = 7,
            InterfaceArrival = 13,
            InterfaceRemoval = 14,
            Disconnected = 21
        }

        public enum WlanNotificationCodeMsm
        {
            /// <summary>
            /// Connected is 6 in this stub, while the Native Wifi API gives 4 for the MSM connected
            /// notification and 6 for roaming end; Disconnected, 10, matches.
            /// </summary>
            Connected = 6,
            Disconnected = 10
        }

        public struct WlanNotificationData
        {
            public WlanNotificationSource notificationSource;
            public int notificationCode;
            public Guid interfaceGuid;
        }
    }
}
