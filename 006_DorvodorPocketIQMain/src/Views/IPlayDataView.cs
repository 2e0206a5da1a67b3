/*
 * Playback screen built on snapshot types rather than live Datapoints. The caller supplies
 * bookmarks, parameters, faults and the plotted subset, and InitializeGraph is a separate
 * parameterless setup call. Add and remove requests carry a SnapshotParameterDetail, AddPlot and
 * RemovePlot change the plot, and ShowFaultDetails hands over a SnapshotFault.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Snapshot;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IPlayDataView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<SnapshotParameterDetail>> AddDatapointToGraph;
        event EventHandler<GenericEventArgs<SnapshotParameterDetail>> RemoveDatapointFromGraph;
        event EventHandler<GenericEventArgs<SnapshotFault>> ShowFaultDetails;

        string VehicleId { get; set; }

        void AddPlot(SnapshotParameterDetail datapoint);
        void RemovePlot(SnapshotParameterDetail datapoint);

        void InitializeGraph();

        void SetDisplayedBookmarks(IEnumerable<SnapshotBookmark> bookmarks);
        void SetDisplayedDatapoints(IEnumerable<SnapshotParameterDetail> datapoints);
        void SetDisplayedFaults(IEnumerable<SnapshotFault> faults);
        void SetGraphedDatapoints(IEnumerable<SnapshotParameterDetail> datapoints);
    }
}
