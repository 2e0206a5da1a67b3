/*
 * Declares the package list found on storage cards: ManifestItem entries, a RefreshState, a
 * refreshed event, and Start and Stop but no Refresh call.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Finds packages on attached storage cards.
    /// </summary>
    public interface ILocalManifestDiscoveryService
    {
        event EventHandler ManifestItemsRefreshed;

        List<ManifestItem> ManifestItems { get; }

        RefreshState RefreshState { get; }

        void Start();

        void Stop();
    }
}
