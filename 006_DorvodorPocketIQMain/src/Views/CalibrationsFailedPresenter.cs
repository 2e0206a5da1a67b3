/*
 * Presenter for a view of pending datapoint updates: the constructor subscribes to the view's
 * events, each activation displays PendingUpdates, Back returns to the previous view, and Retry
 * calls the caller's OnRetry callback.
 */
using System;
using System.Collections.Generic;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class CalibrationsFailedPresenter
    {
        public CalibrationsFailedPresenter( ICalibrationsFailedView view )
        {
            View = view;
            View.Activated += View_Activated;
            View.Back += View_Back;
            View.Retry += View_Retry;
        }

        public ICalibrationsFailedView View { get; private set; }
        public Action OnRetry { get; set; }
        /// <summary>
        /// Read on every activation, so set it before the view is shown; later changes appear at
        /// the next activation.
        /// </summary>
        public IEnumerable<Datapoint> PendingUpdates { get; set; }

        #region event handlers ----------------------------------

        private void View_Activated( object sender, GenericEventArgs<ISmartPart> e )
        {
            View.SetDisplayedDatapoints( PendingUpdates );
        }

        private void View_Back( object sender, EventArgs e )
        {
            NavigationService.ShowPreviousView();
        }

        private void View_Retry( object sender, EventArgs e )
        {
            // Without an assigned callback, Retry does nothing.
            if( OnRetry != null )
                OnRetry();
        }
        #endregion
    }
}
