using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Lets the user pick a module and one of its sessions (categories). The chosen category
    /// becomes the module item's data list, programmable or test category, which the Live data,
    /// Parameters and Tests screens read.
    /// </summary>
    internal class ChangeSessionPresenter
    {
        public ChangeSessionPresenter(IChangeSessionView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.SelectedModuleItemChanged += View_SelectedModuleItemChanged;
            View.CategorySelected += View_CategorySelected;
        }

        public IChangeSessionView View { get; private set; }

        /// <summary>
        /// Kind of session listed: Parameter sets ProgrammableCategory, Test sets TestCategory,
        /// any other kind sets DataListCategory.
        /// </summary>
        public CategoryType CategoryType { get; set; }

        /// <summary>
        /// Called after a category is chosen and the previous view is shown again; null returns
        /// to the previous view only.
        /// </summary>
        public Action<CategoryType, Category> CategorySelectedCallback { get; set; }

        [ServiceDependency]
        private ModuleService ModuleService { get; set; }

        #region Event Handlers

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            ModuleService.ModuleItemChanged += ModuleService_ModuleItemChanged;

            // The module list is rebuilt on each visit, since a new connection may have changed it.
            View.SetDisplayedModuleItems(ModuleService.ModuleItems);
            if (ModuleService.SelectedModuleItem != null)
            {
                View.SetSelectedModuleItem(ModuleService.SelectedModuleItem);
            }

            DisplayCategories(ModuleService.SelectedModuleItem);
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            ModuleService.ModuleItemChanged -= ModuleService_ModuleItemChanged;
        }

        private void View_SelectedModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            ModuleService.SelectedModuleItem = e.Value;
            DisplayCategories(e.Value);
        }

        private void View_CategorySelected(object sender, GenericEventArgs<Category> e)
        {
            Category category = e.Value;
            ModuleItem moduleItem = FindModuleItem(category);
            if (moduleItem == null)
            {
                return;
            }

            ModuleService.SelectedModuleItem = moduleItem;
            switch (CategoryType)
            {
                case CategoryType.Parameter:
                    moduleItem.ProgrammableCategory = category;
                    break;
                case CategoryType.Test:
                    moduleItem.TestCategory = category;
                    break;
                default:
                    moduleItem.DataListCategory = category;
                    break;
            }

            // The previous view is shown first, so a callback that opens another screen makes it
            // return there rather than to this one.
            Action<CategoryType, Category> callback = CategorySelectedCallback;
            if (View.PreviousView != null)
            {
                CommonWorkspaces.Body.Show(View.PreviousView);
            }

            if (callback != null)
            {
                callback(CategoryType, category);
            }
        }

        private void ModuleService_ModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
        {
            RootWorkItem.Invoke(new Action(() => View.UpdateModuleItem(e.Value)));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lists the categories of the given kind that the module offers; none without a module.
        /// </summary>
        private void DisplayCategories(ModuleItem moduleItem)
        {
            IList<Category> categories = null;
            if ((moduleItem != null) && (moduleItem.Module != null))
            {
                categories = moduleItem.Module.GetCategories(CategoryType);
            }

            View.SetDisplayedCategories(categories);
        }

        private ModuleItem FindModuleItem(Category category)
        {
            if (category == null)
            {
                return null;
            }

            ModuleItem selected = ModuleService.SelectedModuleItem;
            if ((selected != null) && (selected.Module == category.Module))
            {
                return selected;
            }

            foreach (ModuleItem moduleItem in ModuleService.ModuleItems)
            {
                if (moduleItem.Module == category.Module)
                {
                    return moduleItem;
                }
            }

            return null;
        }

        #endregion
    }
}
