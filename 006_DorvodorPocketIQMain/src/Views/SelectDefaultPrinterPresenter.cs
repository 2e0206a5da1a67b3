using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using OpenNETCF.Net;

namespace Dorvodor.PocketIQ.Main.Views
{
    class SelectDefaultPrinterPresenter
    {
        public SelectDefaultPrinterPresenter(ISelectDefaultPrinterView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ItemActivate += View_ItemActivate;
        }

        /// <summary>
        /// The view being presented by the presenter
        /// </summary>
        public ISelectDefaultPrinterView View { get; private set; }

        /// <summary>
        /// Printer settings service
        /// </summary>
        [ServiceDependency]
        private IPrinterSettings PrinterSettings { get; set; }

        #region SelectDefaultPrinterView events

        /// <summary>
        /// Shows the configured printers when the view is activated
        /// </summary>
        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The list is reloaded on every activation, so edits to the configured printers show
            // up when the view returns.
            View.DisplayItems(PrinterSettings.Printers);
        }

        /// <summary>
        /// Event handler for enter events on the view select default printer list
        /// </summary>
        void View_ItemActivate(object sender, GenericEventArgs<Printer> e)
        {
            foreach (Printer p in PrinterSettings.Printers)
            {
                // Matching is by name, so every printer whose name equals the chosen one becomes
                // default and all others are cleared.
                p.IsDefault = e.Value.Name == p.Name;
            }
            // Saved only after all flags are set, so the stored settings hold the complete new
            // default selection.
            PrinterSettings.Save();
            // Picking a printer saves and leaves at once; there is no separate confirm step.
            NavigationService.ShowPreviousView();
        }
        #endregion
    }
}
