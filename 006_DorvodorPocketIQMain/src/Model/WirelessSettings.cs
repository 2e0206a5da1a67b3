using System.Net;

using NativeWifi;

namespace Dorvodor.PocketIQ.Main.Model
{
    /// <summary>
    /// Plain data holder for one wireless network; no value is checked when assigned.
    /// </summary>
    public class WirelessSettings
    {
        #region Profile

        /// <summary>
        /// Open network defaults: no key, WPA_None authentication and no cipher.
        /// </summary>
        public WirelessSettings(string ssid)
        {
            this.Ssid = ssid;
            this.Authentication = Wlan.Dot11AuthAlgorithm.WPA_None;
            this.Encryption = Wlan.Dot11CipherAlgorithm.None;
        }

        /// <summary>
        /// wepStatus becomes Encryption, which holds the cipher algorithm whatever the parameter
        /// name suggests.
        /// </summary>
        public WirelessSettings(string ssid, string key, Wlan.Dot11AuthAlgorithm authenticationMode, Wlan.Dot11CipherAlgorithm wepStatus)
        {
            this.Ssid = ssid;
            this.Key = key;
            this.Authentication = authenticationMode;
            this.Encryption = wepStatus;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the network is connected.
        /// </summary>
        public bool IsConnected
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the network is hidden.
        /// </summary>
        /// <value>
        ///     true, if the network is hidden; otherwise, false.
        /// </value>
        public bool IsHidden
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the network is in range.
        /// </summary>
        /// <value>
        ///     true, if the network is in range; otherwise, false.
        /// </value>
        public bool IsInRange
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the network is preferred.
        /// </summary>
        /// <value>
        ///     true, if the network is preferred; otherwise, false.
        /// </value>
        public bool IsPreferred
        {
            get; set;
        }

        public string Name
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the ssid.
        /// </summary>
        /// <value>
        ///     The ssid.
        /// </value>
        public string Ssid
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        ///     The key.
        /// </value>
        public string Key
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the key index.
        /// </summary>
        /// <value>
        ///     The key index.
        /// </value>
        public int KeyIndex
        {
            // No range is enforced; callers must supply an index the adapter accepts.
            get; set;
        }

        /// <summary>
        /// Gets or sets the authentication mode.
        /// </summary>
        /// <value>
        ///     The authentication mode.
        /// </value>
        public Wlan.Dot11AuthAlgorithm Authentication
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the wep status.
        /// </summary>
        /// <value>
        ///     The wep status.
        /// </value>
        public Wlan.Dot11CipherAlgorithm Encryption
        {
            get; set;
        }

        public IPAddress Address
        {
            get; set;
        }

        /// <summary>
        /// Gets the signal Quality.
        /// </summary>
        public int SignalQuality
        {
            // Settable even though the summary says "Gets"; no scale or range is enforced here.
            get; set;
        }

        #endregion Profile

        /// <summary>
        /// Key is left out of the text, so logging this object does not show it.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, IsPreferred={3}", this.Ssid, this.Authentication, this.Encryption, this.IsPreferred);
        }
    }
}
