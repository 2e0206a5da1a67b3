/*
 * Declares the calibrations view. A presenter sets the module list, selected module, parameter
 * items, session name and pending datapoints, and updates single items or the program button. The
 * view raises events for module and parameter selection, session change, report saving and
 * update-all.
 */
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    #region Calibrations View

    /// <summary>
    /// Three outcomes a caller can tell apart: update every pending change, discard the changes, or
    /// go back.
    /// </summary>
    public enum CalibrationsPendingResult
    {
        UpdateAll,
        Discard,
        Back
    }

    public interface ICalibrationsView : IPocketView, ISmartPart, IDisposable
    {
        void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems);

        void SetDisplayedParameterItems(IEnumerable<ParameterItem> parameterItems);

        void SetDisplayedSessionName(string session);

        void SetPendingDatapoints(IEnumerable<Datapoint> pendingDatapoints);

        void SetSelectedModuleItem(ModuleItem moduleItem);

        void UpdateModuleItem(ModuleItem moduleItem);

        void UpdateDisplayedParameterItem(ParameterItem parameterItem);

        void UpdateProgramButton(bool batchUpdate);

        event EventHandler ChangeSession;

        event EventHandler<GenericEventArgs<ParameterItem>> ParameterItemSelected;

        event EventHandler SaveReport;

        event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;

        event EventHandler UpdateAll;
    }

    #endregion
}
