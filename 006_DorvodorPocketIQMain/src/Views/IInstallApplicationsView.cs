/*
 * Lists SelectableItem entries but reports installs as ManifestItem payloads. The implementation
 * therefore has to get from a shown item to its ManifestItem.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IInstallApplicationsView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<ManifestItem>> InstallItem;

        void DisplayItems(IEnumerable<SelectableItem> items);
    }
}
