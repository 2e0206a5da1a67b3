/*
 * Live-data list for one module and session. The caller sets the modules, the datapoints and the
 * session name, and can then refresh single entries with UpdateDatapoint and UpdateModuleItem. The
 * view reports module selection and a request for one datapoint's details, plus payload-free
 * requests to change session, show the graph or save a report.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ILiveDataView : ISmartPart, IPocketView
    {
        event EventHandler ChangeSession;
        event EventHandler DisplayedDatapointsChanged;
        event EventHandler DisplayedDatapointsChanging;
        event EventHandler SaveReport;
        event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;
        event EventHandler<GenericEventArgs<Datapoint>> ShowDatapointDetails;
        event EventHandler ShowGraph;

        /// <summary>
        /// Exposes the listed set that DisplayedDatapointsChanging and DisplayedDatapointsChanged
        /// bracket.
        /// </summary>
        IEnumerable<Datapoint> DisplayedDatapoints { get; }

        void SetDisplayedDatapoints(IEnumerable<Datapoint> displayedDatapoints);
        void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems);
        void SetDisplayedSessionName(string session);
        void SetSelectedModuleItem(ModuleItem moduleItem);

        void UpdateDatapoint(Datapoint datapoint);
        void UpdateModuleItem(ModuleItem moduleItem);
    }
}
