/*
 * Declares the server manifest as ManifestItem entries with a RefreshState and a
 * ManifestItemsRefreshed event. Beside Start and Stop, it adds an explicit Refresh call.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Fetches the package manifest from the server.
    /// </summary>
    public interface IRemoteManifestDiscoveryService
    {
        event EventHandler ManifestItemsRefreshed;

        List<ManifestItem> ManifestItems { get; }

        RefreshState RefreshState { get; }

        void Refresh();

        void Start();

        void Stop();
    }
}
