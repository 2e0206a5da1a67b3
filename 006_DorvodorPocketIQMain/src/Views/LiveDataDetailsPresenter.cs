/*
 * Shows one live datapoint only while its view is active. Activation displays it, hooks the owning
 * module's DatapointReceived event and subscribes the datapoint, and deactivation unhooks and
 * unsubscribes in the same way. A null Datapoint makes both handlers do nothing.
 */
using System;

using Dorvodor.IQ.Xvds;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class LiveDataDetailsPresenter
    {
        public LiveDataDetailsPresenter(ILiveDataDetailsView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
        } // LiveDataDetailsPresenter constructor

        public ILiveDataDetailsView View { get; private set; }
        public Datapoint Datapoint { get; set; }


        #region Event handlers

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (Datapoint != null)
            {
                View.SetDisplayedDatapoint(Datapoint);

                Datapoint.Module.DatapointReceived += Module_DatapointReceived;
                Datapoint.Subscribe();
            }
        } // View_Activated

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (Datapoint != null)
            {
                Datapoint.Module.DatapointReceived -= Module_DatapointReceived;
                Datapoint.Unsubscribe();
            }
        } // View_Deactivated

        /// <summary>
        /// The module raises this event for any datapoint it receives, so the reference comparison
        /// drops the others. The matching update goes through RootWorkItem.Invoke rather than
        /// calling the view directly.
        /// </summary>
        private void Module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            if (e.Datapoint == Datapoint)
            {
                Action action = () => View.UpdateDisplayedDatapoint(e.Datapoint);

                RootWorkItem.Invoke(action);
            }
        } // Module_DatapointReceived

        #endregion
    } // class LiveDataDetailsPresenter
} // namespace Dorvodor.PocketIQ.Main.Views
