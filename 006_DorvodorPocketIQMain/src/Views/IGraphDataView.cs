/*
 * Pairs a datapoint list with a graph and keeps two sets: the listed datapoints
 * (DisplayedDatapoints) and the plotted ones (GraphedDatapoints). Requests to add or remove a plot
 * arrive as events carrying the Datapoint, while AddPlot and RemovePlot change the plotted set.
 * DisplayedDatapointsChanging and DisplayedDatapointsChanged bracket changes to the listed set,
 * and UpdateDatapoint refreshes a single value.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IGraphDataView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<Datapoint>> AddDatapointToGraph;
        event EventHandler<GenericEventArgs<Datapoint>> RemoveDatapointFromGraph;
        event EventHandler DisplayedDatapointsChanged;
        event EventHandler DisplayedDatapointsChanging;
        event EventHandler SaveGraph;

        IEnumerable<Datapoint> DisplayedDatapoints { get; }
        IEnumerable<Datapoint> GraphedDatapoints { get; }

        void AddPlot(Datapoint datapoint);
        void RemovePlot(Datapoint datapoint);

        void SetDisplayedDatapoints(IEnumerable<Datapoint> datapoints);
        void SetGraphedDatapoints(IEnumerable<Datapoint> datapoints);

        void HideToolTip();
        void ShowToolTip(string message, int duration);

        void UpdateDatapoint(Datapoint datapoint);
    }
}
