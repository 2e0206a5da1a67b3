/*
 * Holds a fault code and its freeze-frame datapoints, set by the caller, and shows them on the
 * view when the view is activated. The view is refreshed only when the fault differs from the one
 * shown last time, so repeat activations for the same fault do no work.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class FreezeFramePresenter
    {
        FaultCode faultCode;
        FaultCode displayedFaultCode;
        IEnumerable<Datapoint> freezeFrameDatapoints;

        public FreezeFramePresenter(IFreezeFrameView freezeFrameView)
        {
            this.View = freezeFrameView;
            View.Activated += View_Activated;
        }

        public IFreezeFrameView View { get; private set; }

        public FaultCode FaultCode
        {
            get { return faultCode; }
            set
            {
                faultCode = value;
            }
        }

        public IEnumerable<Datapoint> FreezeFrameDatapoints
        {
            get { return freezeFrameDatapoints; }
            set { freezeFrameDatapoints = value; }
        }

        void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            // The comparison uses only the fault code, so new datapoints given with an unchanged
            // fault code are not shown until a different fault is set.
            if (displayedFaultCode != faultCode)
            {
                displayedFaultCode = faultCode;
                View.SetDisplayedFault(faultCode);
                View.SetDisplayedFreezeFrameData(freezeFrameDatapoints);
            }
        }
    }
}
