using System.Collections;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Views;
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
    #region About View

    /// <summary>
    /// An object that displays the details of the PocketIQ application.
    /// </summary>
    public interface IAboutView : IPocketView, ISmartPart, IDisposable
    {
        /// <summary>
        /// Shows the application details as a list of selectable items.
        /// </summary>
        void DisplayItems(IEnumerable<SelectableItem> items);
    }

    #endregion
}
