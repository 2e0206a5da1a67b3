/*
 * Fault list grouped by module. The caller supplies module items and fault codes, can update or
 * remove single faults, and can clear all faults or only one Module's faults. The view reports
 * module selection, a request to open one fault's details, and payload-free requests to clear
 * faults or save a report.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IFaultsView : ISmartPart, IPocketView
    {
        event EventHandler ClearFaults;
        event EventHandler SaveReport;
        event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;
        event EventHandler<GenericEventArgs<FaultCode>> ShowFaultDetails;

        void SetClearFaultsText(string text);

        void SetDisplayedFaults(IEnumerable<FaultCode> displayedFaults);
        void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems);
        void SetSelectedModuleItem(ModuleItem moduleItem);

        /// <summary>
        /// The parameterless overload clears every displayed fault. The Module overload narrows
        /// clearing to that module.
        /// </summary>
        void ClearDisplayedFaults();
        void ClearDisplayedFaults(Module module);
        void UpdateFault(FaultCode fault);
        void RemoveFault(FaultCode fault);
        void UpdateModuleItem(ModuleItem moduleItem);

        /// <summary>
        /// A single flag chooses the fault set to show, and its meaning follows the parameter name.
        /// </summary>
        void ShowFaults(bool active);
    }
}
