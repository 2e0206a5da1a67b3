/*
 * Drives a live-data graph view and records the values it shows into a snapshot. On activation it
 * loads the current category's datapoints into the view, chooses which ones to plot, registers
 * them as one snapshot module, starts the recorder and subscribes the module to them. Values then
 * reach the recorder two ways: a one-second timer polls every subscribed datapoint, and each
 * datapoint raised by xvdsClient is recorded and also passed to the view. Deactivation stops
 * recording when the recorder is in pre-trigger mode, unsubscribes and detaches the push handler.
 * A new Category takes effect only at the next activation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    
    internal class GraphDataPresenter
    {
        #region Private Fields

        /// <summary>
        /// AddDatapointToGraph refuses to plot more than this many datapoints and shows a message
        /// instead.
        /// </summary>
        private const int MaximumGraphableParameters = 4;

        /// <summary>
        /// Period in milliseconds between UpdateRecording polls.
        /// </summary>
        private const int UpdateRecordingInterval = 1000;

        private Category category;

        /// <summary>
        /// Datapoints currently plotted; cleared and rebuilt on every activation, then changed by
        /// the add and remove handlers.
        /// </summary>
        private List<Datapoint> listGraphedDatapoints;

        private Timer updateRecordingTimer;

        /// <summary>
        /// Set when Category receives a different value and cleared at the next activation that
        /// finds datapoints; while set, the graph is reset to the first datapoint instead of
        /// keeping the view's previous selection.
        /// </summary>
        private bool categoryChanged;

        #endregion

        #region Public Constructors

        public GraphDataPresenter(IGraphDataView view)
        {
            View = view;
            View.Activated += IGraphDataView_Activated;
            View.AddDatapointToGraph += IGraphDataView_AddDatapointToGraph;
            View.Deactivated += IGraphDataView_Deactivated;
            View.DisplayedDatapointsChanged += IGraphDataView_DisplayedDatapointsChanged;
            View.DisplayedDatapointsChanging += IGraphDataView_DisplayedDatapointsChanging;
            View.RemoveDatapointFromGraph += IGraphDataView_RemoveDatapointFromGraph;
            View.SaveGraph += IGraphDataView_SaveGraph;

            listGraphedDatapoints = new List<Datapoint>();
            // Due time Infinite keeps the timer idle until StartRecording calls Change(0,
            // interval).
            updateRecordingTimer = new Timer(UpdateRecording, null, Timeout.Infinite, UpdateRecordingInterval);
        }

        #endregion

        #region Public Properties

        public IGraphDataView View { get; private set; }

        public Category Category
        {
            get { return category; }
            set
            {
                // Assigning the current value again leaves categoryChanged as it was, so the view
                // keeps its plotted selection.
                if (category != value)
                {
                    category = value;
                    categoryChanged = true;
                }
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Filled in by the IoC container; the two fields below are resolved from the root services
        /// when the presenter is constructed.
        /// </summary>
        [ServiceDependency]
        private SnapshotRecorder SnapshotRecorder { get; set; }
        private readonly ModuleService moduleService = RootWorkItem.Services.Get<ModuleService>();
        private readonly XvdsClient xvdsClient = RootWorkItem.Services.Get<XvdsClient>();
        #endregion

        #region Private Methods

        /// <summary>
        /// Single throws unless exactly one recorder module matches the datapoint's module handle
        /// and exactly one parameter detail matches its id, so only datapoints registered by
        /// StartRecording can be recorded. The result carries the datapoint's current English and
        /// metric values stamped with the given tick count.
        /// </summary>
        private SnapshotParameter BuildSnapshotParameter(Datapoint datapoint, int timestamp)
        {
            var snapshotModule =
                SnapshotRecorder.Modules.Single(o => o.Id == datapoint.Module.Handle);

            var snapshotParameterDetail =
                snapshotModule.ParameterDetails.Single(o => o.Value.Id == datapoint.Id).Value;

            var snapshotParameter = new SnapshotParameter(
                snapshotParameterDetail,
                timestamp)
                                        {
                                            EnglishValue = datapoint.EnglishValue,
                                            MetricValue = datapoint.MetricValue
                                        };

            return snapshotParameter;
        }
        
        /// <summary>
        /// Each datapoint's units and enumerations are refreshed before its parameter detail is
        /// built, so the detail stores them alongside its description. The recorder's module list
        /// is then replaced with this single module.
        /// </summary>
        private void StartRecording(IList<Datapoint> datapoints)
        {
            var recordingSubject = string.Format("{0} - {1}", moduleService.SelectedModuleItem.Module.Name, moduleService.SelectedModuleItem.DataListCategory.Description);

            var snapshotModule = new SnapshotModule(
                moduleService.SelectedModuleItem.Module.Handle,
                moduleService.SelectedModuleItem.Module.ModuleId,
                moduleService.SelectedModuleItem.Module.Name,
                moduleService.SelectedModuleItem.Module.ApplicationName);

            foreach (var datapoint in datapoints)
            {
                datapoint.UpdateAttributes(DatapointAttributes.EnglishUnits | DatapointAttributes.MetricUnits);
                datapoint.UpdateEnumerations();

                var snapshotParameterDetail = new SnapshotParameterDetail(snapshotModule, (int) datapoint.Id)
                                                  {
                                                      Description = datapoint.LongDescription, 
                                                      EnglishUnits = datapoint.EnglishUnits, 
                                                      MetricUnits = datapoint.MetricUnits
                                                  };

                foreach (var datapointEnum in datapoint.Enumerations)
                {
                    snapshotParameterDetail.Enumerations.Add(new SnapshotParameterEnumeration(datapointEnum.Value, datapointEnum.Description));
                }

                snapshotModule.ParameterDetails.Add(snapshotParameterDetail.Id, snapshotParameterDetail);
            }

            SnapshotRecorder.MaxRecordingLength = 1200000;
            SnapshotRecorder.Header = new SnapshotHeader(recordingSubject, moduleService.Vin);
            SnapshotRecorder.Modules.Clear();
            SnapshotRecorder.Modules.Add(snapshotModule);
            SnapshotRecorder.Start(SnapshotRecordingStartedReason.ViewActivate);

            // Starts polling at once, after the recorder has been started and its module
            // registered, so the first UpdateRecording call can resolve every datapoint.
            updateRecordingTimer.Change(0, UpdateRecordingInterval);
        }

        private void StopRecording()
        {
            // The timer and recorder are stopped only while RecordingPreTrigger is true.
            if (SnapshotRecorder.RecordingPreTrigger)
            {
                updateRecordingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                SnapshotRecorder.Stop();
            }
        }
        
        /// <summary>
        /// Returns an empty list when no category is set; otherwise the category's datapoints,
        /// loaded with short and long descriptions.
        /// </summary>
        private IList<Datapoint> GetDisplayableDatapoints()
        {
            var datapoints = new List<Datapoint>();

            if (category != null)
            {
                var categoryDatapoints = category.GetDatapoints(DatapointAttributes.ShortDescription | DatapointAttributes.LongDescription);
                datapoints.AddRange(categoryDatapoints);
            }

            return datapoints;
        }

        /// <summary>
        /// Timer callback. Every datapoint in one pass shares a single Environment.TickCount
        /// timestamp, and each value is refreshed before it is recorded.
        /// </summary>
        private void UpdateRecording(object state)
        {
            if (SnapshotRecorder.RecordingPreTrigger)
            {
                int timestamp = Environment.TickCount;

                foreach (var datapoint in category.Module.SubscribedDatapoints)
                {
                    datapoint.UpdateAttributes(DatapointAttributes.EnglishValue |
                                               DatapointAttributes.MetricValue);

                    var snapshotParameter = BuildSnapshotParameter(datapoint, timestamp);
                    SnapshotRecorder.RecordParameter(snapshotParameter);
                }
            }
        }
        #endregion

        #region Private Event Handlers

        /// <summary>
        /// The graph list is rebuilt, recording started and datapoints subscribed, in that order;
        /// the push handler is attached even when no category is set.
        /// </summary>
        private void IGraphDataView_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            SnapshotRecorder.PreTriggerDuration = 15000;

            listGraphedDatapoints.Clear();

            if (category != null)
            {
                var datapoints = GetDisplayableDatapoints();
                View.SetDisplayedDatapoints(datapoints);

                // Example: after Category changes and the category yields A, B and C, only A is
                // plotted; if Category is unchanged, whatever the view already had plotted is
                // kept. With no datapoints, categoryChanged stays set for a later activation.
                if (datapoints.Count > 0)
                {
                    if (categoryChanged)
                    {
                        categoryChanged = false;
                        listGraphedDatapoints.Add(datapoints[0]);
                        View.SetGraphedDatapoints(listGraphedDatapoints);
                    }
                    else
                    {
                        listGraphedDatapoints.AddRange(View.GraphedDatapoints);
                        View.SetGraphedDatapoints(listGraphedDatapoints);
                    }
                }

                StartRecording(datapoints);

                category.Module.SubscribeDatapoints(datapoints);
            }

            // Attached on every activation and detached in Deactivated, so handlers do not pile up
            // across activations.
            xvdsClient.DatapointReceived += xvdsClient_DatapointReceived;
        }

        private void IGraphDataView_AddDatapointToGraph(object sender, GenericEventArgs<Datapoint> e)
        {
            // The limit is tested before the duplicate check, so with four plots, re-adding one
            // already plotted still shows the limit message.
            if (listGraphedDatapoints.Count >= MaximumGraphableParameters)
            {
                MessageViewHelper.Show(string.Format(Strings.GraphLimitReached, MaximumGraphableParameters),
                    Strings.GraphData, MessageViewButtons.OK, MessageViewType.Info);

                return;
            }

            // A datapoint already plotted is ignored, so it is never plotted twice.
            if (!listGraphedDatapoints.Contains(e.Value))
            {
                listGraphedDatapoints.Add(e.Value);
                View.AddPlot(e.Value);

                View.ShowToolTip(Strings.ParameterMovedToTopOfList, 2000);
            }
        }

        private void IGraphDataView_Deactivated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            StopRecording();

            if (category != null)
            {
                // Unsubscribes everything the module currently has subscribed, not just the
                // datapoints this presenter plotted.
                category.Module.UnsubscribeDatapoints(category.Module.SubscribedDatapoints);
            }

            xvdsClient.DatapointReceived -= xvdsClient_DatapointReceived;
        }

        private void IGraphDataView_DisplayedDatapointsChanged(object sender, EventArgs e)
        {
        }

        private void IGraphDataView_DisplayedDatapointsChanging(object sender, EventArgs e)
        {
        }

        private void IGraphDataView_RemoveDatapointFromGraph(object sender, GenericEventArgs<Datapoint> e)
        {
            // Removing a datapoint that is not plotted does nothing, and the tooltip stays as it
            // is.
            if (listGraphedDatapoints.Contains(e.Value))
            {
                listGraphedDatapoints.Remove(e.Value);
                View.RemovePlot(e.Value);
                View.HideToolTip();
            }
        }

        private void IGraphDataView_SaveGraph(object sender, EventArgs e)
        {
            NavigationService.StartSaveGraphWorkflow();
        }

        /// <summary>
        /// Records the pushed value only during pre-trigger recording, but always sends it to the
        /// view through RootWorkItem.Invoke.
        /// </summary>
        private void xvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            if (SnapshotRecorder.RecordingPreTrigger)
            {
                var snapshotParameter = BuildSnapshotParameter(e.Datapoint, Environment.TickCount);
                SnapshotRecorder.RecordParameter(snapshotParameter);
            }

            RootWorkItem.Invoke(new Action(() => View.UpdateDatapoint(e.Datapoint)));
        }
        #endregion
    }
}
