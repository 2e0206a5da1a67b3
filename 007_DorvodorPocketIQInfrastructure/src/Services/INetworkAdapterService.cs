using OpenNETCF.Net.NetworkInformation;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Network adapter state.
    /// </summary>
    public interface INetworkAdapterService
    {
        /// <summary>
        /// Null when the device has no wireless adapter.
        /// </summary>
        INetworkInterface WirelessAdapter { get; }

        bool CanFetchUrl(string uriString, int timeout);

        bool IsWireless(string adapterName);

        bool IsAdapterConnectedToInternet(INetworkInterface ni);

        /// <summary>
        /// Binds the adapter again, so that it takes its TCP/IP settings afresh.
        /// </summary>
        void RebindInterface(string adapterName);
    }
}
