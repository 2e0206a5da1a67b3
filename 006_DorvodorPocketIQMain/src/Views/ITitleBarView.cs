/*
 * Declares the title-bar view contract. It holds the connection type, power state, wireless link
 * and signal, hint text and software-update flags, and it raises click events for the Wi-Fi status
 * and update indicators.
 */
using System;

using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Xvds;

using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ITitleBarView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler WifiStatusClicked;
        event EventHandler UpdateClicked;

        ConnectionType ConnectionType { get; set; }
        PowerState PowerState { get; set; }
        Boolean WirelessConnected { get; set; }
        SignalQuality WirelessSignalQuality { get; set; }
        String Hint { get; set; }
        
        /// <summary>
        /// These two flags are independent booleans, and nothing here prevents both from being set
        /// at once.
        /// </summary>
        Boolean SoftwareUpdateDownloading { get; set; }
        Boolean SoftwareUpdateAvailable { get; set; }
    }
}
