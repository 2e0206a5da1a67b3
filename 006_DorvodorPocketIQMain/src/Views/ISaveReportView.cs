/*
 * Report-contents picker. The caller lists SelectableItem entries and module items and can refresh
 * single entries. The view reports each item selection change and module switch, and
 * ContinueClicked or CancelClicked ends the choice.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface ISaveReportView : ISmartPart, IPocketView
    {
        event EventHandler CancelClicked;
        event EventHandler ContinueClicked;
        event EventHandler<GenericEventArgs<SelectableItem>> ItemSelectionChanged;
        event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;

        void SetDisplayedItems(IEnumerable<SelectableItem> items);
        void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems);
        void SetSelectedModuleItem(ModuleItem moduleItem);
        void UpdateItem(SelectableItem item);
        void UpdateModuleItem(ModuleItem moduleItem);

        /// <summary>
        /// These two calls are parameterless refreshes for the live-data and trip sections.
        /// </summary>
        void UpdateLiveDataCategoryDatapoints();
        void UpdateTripLifeData();

    }
}
