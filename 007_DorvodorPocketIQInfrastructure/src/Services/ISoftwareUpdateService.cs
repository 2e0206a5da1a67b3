/*
 * Describes a service that lists the packages updating the installed software and reports how its
 * last refresh went.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Finds the packages that update the installed software.
    /// </summary>
    public interface ISoftwareUpdateService
    {
        event EventHandler UpdatesRefreshed;

        /// <summary>
        /// Values compare by number, so Failed and ServerNotReachable test equal.
        /// </summary>
        RefreshState RefreshState { get; }

        IList<ManifestItem> Updates { get; }

        void Refresh();

        void Refresh(bool refreshCabFiles);

        void Start();

        void Stop();
    }
}
