/*
 * Drives a recorded-data playback screen. The constructor subscribes to the view's events. When
 * the view is activated after RecordingName has changed, the presenter loads the recording, checks
 * that it holds data, then sends bookmarks, datapoints, faults and a one-parameter graph to the
 * view. If loading fails or the recording is empty, an error message is shown and the body
 * workspace returns to the view's previous view. After that, add and remove events keep
 * listGraphedDatapoints in step with the plots the view draws, capped at four.
 */
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.IQ.Snapshot;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class PlayDataPresenter
    {
        /// <summary>
        /// Cap on how many parameters are graphed at once; reaching it blocks further adds and
        /// shows a message formatted with this number.
        /// </summary>
        private const int MaximumGraphableParameters = 4;
        private SnapshotReader snapshotReader;
        private SnapshotPlayer snapshotPlayer;
        /// <summary>
        /// Mirrors the plots the view currently draws; each add or remove here is paired with
        /// AddPlot or RemovePlot on the view.
        /// </summary>
        private List<SnapshotParameterDetail> listGraphedDatapoints;

        private string recordingName;
        /// <summary>
        /// Set when RecordingName changes and cleared on the next activation, so reactivating the
        /// view without a new name keeps the current graph and does not reload the file.
        /// </summary>
        private bool loadRecording;

        #region Constructor

        /// <summary>
        /// Creates a play data presenter instance and attaches
        /// it to the specified <paramref name="view"/>.    
        /// </summary>
        /// <param name="view">View that should be controlled by
        /// that presenter.</param>	
        public PlayDataPresenter(IPlayDataView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.AddDatapointToGraph += View_AddDatapointToGraph;
            View.Deactivated += View_Deactivated;
            View.RemoveDatapointFromGraph += View_RemoveDatapointFromGraph;
            View.ShowFaultDetails += View_ShowFaultDetails;

            listGraphedDatapoints = new List<SnapshotParameterDetail>();
        } 
        #endregion

        #region Public Properties

        public IPlayDataView View { get; private set; }

        public string RecordingName
        {
            get { return recordingName; }

            set
            {
                // Assigning the same name again leaves loadRecording unchanged, so no reload
                // happens.
                if (recordingName != value)
                {
                    recordingName = value;
                    loadRecording = true;
                }
            }
        }

        public string VehicleId { get; set; }

        #endregion

        /// <summary>
        /// Returns false after showing an error for a FormatException or an empty recording; the
        /// reader and player fields are replaced on every call.
        /// </summary>
        private bool LoadRecording()
        {
            try
            {
                snapshotReader = new SnapshotReader();
                snapshotReader.Load(RecordingName);

                snapshotPlayer = new SnapshotPlayer(snapshotReader);
            }
            catch (System.FormatException)
            {
                MessageViewHelper.Show
                (
                    "The recording is not in the correct format.",
                    "Play Recorded Data",
                    MessageViewButtons.Ok,
                    MessageViewType.Error
                );
                return false;
            }

            // Rejects recordings with no parameters or zero length before View_Activated graphs
            // ParameterDetails[0].
            if ((snapshotReader.Parameters.Count == 0) ||
                (snapshotReader.RecordingLength == 0))
            {
                MessageViewHelper.Show
                (
                    "The recording does not contain any data.",
                    "Play Recorded Data",
                    MessageViewButtons.Ok,
                    MessageViewType.Error
                );
                return false;
            }

            return true;
        }

        #region Event Handlers

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (loadRecording)
            {
                // Cleared before loading, so a failed load is not retried on the next activation
                // and the user is sent back instead.
                loadRecording = false;
                if (LoadRecording())
                {
                    // The graph starts with exactly one plot, the first parameter detail,
                    // replacing any list left from a previous recording.
                    listGraphedDatapoints.Clear();

                    listGraphedDatapoints.Add(snapshotReader.ParameterDetails[0]);

                    this.View.VehicleId = VehicleId;
                    this.View.InitializeGraph();

                    this.View.SetDisplayedBookmarks(snapshotReader.Bookmarks);
                    this.View.SetDisplayedDatapoints(snapshotReader.ParameterDetails);
                    this.View.SetGraphedDatapoints(listGraphedDatapoints);
                    this.View.SetDisplayedFaults(snapshotReader.Faults);
                }
                else
                {
                    CommonWorkspaces.Body.Show(this.View.PreviousView);
                }
            }
        }

        private void View_AddDatapointToGraph(object sender, GenericEventArgs<SnapshotParameterDetail> e)
        {
            // The limit is checked before the duplicate test, so with four plotted, re-adding an
            // already graphed parameter also shows the limit message.
            if (listGraphedDatapoints.Count >= MaximumGraphableParameters)
            {
                MessageViewHelper.Show(
                    string.Format(Strings.GraphLimitReached, MaximumGraphableParameters),
                    Strings.GraphData,
                    MessageViewButtons.Ok,
                    MessageViewType.Information);
                return;
            }

            // Duplicates are ignored without a message, so each parameter is plotted at most once.
            if (!listGraphedDatapoints.Contains(e.Value))
            {
                listGraphedDatapoints.Add(e.Value);
                View.AddPlot(e.Value);
            }
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
        }

        private void View_RemoveDatapointFromGraph(object sender, GenericEventArgs<SnapshotParameterDetail> e)
        {
            // Removing a parameter that is not graphed does nothing, and the view is not asked to
            // remove a plot.
            if (listGraphedDatapoints.Contains(e.Value))
            {
                listGraphedDatapoints.Remove(e.Value);
                View.RemovePlot(e.Value);
            }
        }

        private void View_ShowFaultDetails(object sender, GenericEventArgs<SnapshotFault> e)
        {
            NavigationService.ShowFaultDetailsView(e.Value);
        }

        #endregion
    }
}
