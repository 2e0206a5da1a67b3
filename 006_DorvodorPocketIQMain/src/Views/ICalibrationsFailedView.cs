/*
 * Declares a view that shows a set of datapoints and raises Back or Retry for a presenter to act
 * on.
 */
using OpenNETCF.IoC.UI;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Views;
using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    #region CalibrationsFailed View

    internal interface ICalibrationsFailedView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler Back;

        event EventHandler Retry;

        void SetDisplayedDatapoints(IEnumerable<Datapoint> datapoints);
    }

    #endregion
}
