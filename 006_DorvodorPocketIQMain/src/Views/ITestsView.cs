/*
 * Test selection per module and session. The caller sets the modules, the parameter items and the
 * session name. The view reports module changes, a chosen ParameterItem and change-session
 * requests.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ITestsView : ISmartPart, IPocketView
    {
        event EventHandler ChangeSession;
        event EventHandler<GenericEventArgs<ParameterItem>> ParameterItemSelected;
        event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;

        void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems);
        void SetDisplayedParameterItems(IEnumerable<ParameterItem> parameterItems);
        void SetDisplayedSessionName(string session);
        void SetSelectedModuleItem(ModuleItem moduleItem);

        /// <summary>
        /// Takes HTML and a caption for a safety notice.
        /// </summary>
        void ShowSafetyMessage(string html, string caption);
    }
}
