/*
 * Declares a screen that lists categories and module items and reports the user's pick of each. It
 * also accepts single-item removals and updates, so a caller can refresh one entry without
 * re-sending a whole list.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IChangeSessionView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;
        event EventHandler<GenericEventArgs<Category>> CategorySelected;

        string HeaderText { get; set; }

        void RemoveDisplayedCategory(Category category);
        void RemoveDisplayedModuleItem(ModuleItem moduleItem);

        void SetDisplayedCategories(IEnumerable<Category> displayedCategories);
        void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems);

        /// <summary>
        /// Sets the selection from outside. The user's own choice comes back through
        /// SelectedModuleItemChanged.
        /// </summary>
        void SetSelectedModuleItem(ModuleItem moduleItem);

        void UpdateModuleItem(ModuleItem moduleItem);
    }
}
