/*
 * Prepares and starts a snapshot recording of the selected module's current data list. The
 * constructor hooks the view's events. Activation subscribes to the recorder's RecordingStarted
 * event, fills the view's session name and vehicle id, and can start recording at once.
 * StartRecording builds a SnapshotModule describing each datapoint, makes sure the target
 * directory exists, then configures and starts the recorder. When the recorder reports that it has
 * started, the handler disables keypad navigation, records a first value for every datapoint,
 * subscribes the datapoints and shows the record data view. The service properties are filled by
 * the IoC container through ServiceDependency.
 */
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.FileSupport;
using Dorvodor.PocketIQ.Main.Properties;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System;
using System.IO;
using System.Linq;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class StartRecordingPresenter
    {
        /// <summary>
        /// 20 × 60000 = 1,200,000, which the trailing comment treats as milliseconds; it is passed
        /// to the recorder as MaxRecordingLength.
        /// </summary>
        public const int MaximumRecordingTime = (20 * 60000); // 20 Minutes

        /// <summary>
        /// Tick count taken when the recorder reports its start; it stamps the first value recorded
        /// for each datapoint.
        /// </summary>
        private int startTicks;
        private RecordingFileManager fileManager;

        public StartRecordingPresenter(IStartRecordingView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.StartRecording += View_StartRecording;
            fileManager = new RecordingFileManager();
        }

        public IStartRecordingView View
        {
            get;
            private set;
        }

        /// <summary>
        /// When true, activation starts recording without waiting for the view's StartRecording
        /// event.
        /// </summary>
        public bool AutoStartRecording
        {
            get;
            set;
        }

        [ServiceDependency]
        private IKeypadService KeypadService
        {
            get;
            set;
        }

        [ServiceDependency]
        private ModuleService ModuleService
        {
            get;
            set;
        }

        [ServiceDependency]
        private SnapshotRecorder SnapshotRecorder
        {
            get;
            set;
        }

        private void StartRecording()
        {
            // Metadata is copied from the selected module. Its handle is what the RecordingStarted
            // handler matches each datapoint's module against.
            var snapshotModule = new SnapshotModule(ModuleService.SelectedModuleItem.Module.Handle,
                ModuleService.SelectedModuleItem.Module.ModuleId, ModuleService.SelectedModuleItem.Module.Name,
                ModuleService.SelectedModuleItem.Module.ApplicationName);
            var datapoints = ModuleService.SelectedModuleItem.DataListCategory.GetDatapoints();
            foreach (var datapoint in datapoints)
            {
                // All attributes and enumerations are refreshed first, so the snapshot holds the
                // current description, units and enumeration list for each datapoint.
                datapoint.UpdateAttributes(DatapointAttributes.All);
                datapoint.UpdateEnumerations();
                var parameterDetail = new SnapshotParameterDetail(snapshotModule, (int)datapoint.Id)
                {
                    Description = datapoint.LongDescription,
                    EnglishUnits = datapoint.EnglishUnits,
                    MetricUnits = datapoint.MetricUnits
                };
                foreach (var datapointEnumeration in datapoint.Enumerations)
                {
                    parameterDetail.Enumerations.Add(
                        new SnapshotParameterEnumeration(datapointEnumeration.Value, datapointEnumeration.Description));
                }
                // Details are keyed by parameter id. The RecordingStarted handler finds each
                // detail again by that id.
                snapshotModule.ParameterDetails.Add(parameterDetail.Id, parameterDetail);
            }

            var filename = fileManager.GetFilename(ModuleService.VehicleId);
            var directory = Path.GetDirectoryName(filename);
            if (!Directory.Exists(directory))
            { 
                Directory.CreateDirectory(directory); 
            }

            SnapshotRecorder.MaxRecordingLength = MaximumRecordingTime;
            SnapshotRecorder.Header = new SnapshotHeader(View.SessionName, ModuleService.Vin);
            // Clearing first leaves the recorder holding only the module built here, which the
            // handler's Single lookup depends on.
            SnapshotRecorder.Modules.Clear();
            SnapshotRecorder.Modules.Add(snapshotModule);
            SnapshotRecorder.RecordingName = filename;
            SnapshotRecorder.Start();
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Subscribing here and unsubscribing on deactivation means the handler runs only while
            // the view is active, and it is not attached twice across repeated activations.
            SnapshotRecorder.RecordingStarted += SnapshotRecorder_RecordingStarted;
            View.SessionName = string.Format("{0} - {1}", ModuleService.SelectedModuleItem.Module.Name, ModuleService.SelectedModuleItem.DataListCategory.Description);
            View.VehicleId = ModuleService.VehicleId;

            // Auto start runs after SessionName is set, so the recording header picks up the name
            // built above.
            if (AutoStartRecording)
            {
                StartRecording();
            }
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            SnapshotRecorder.RecordingStarted -= SnapshotRecorder_RecordingStarted;
        }

        private void View_StartRecording(object sender, EventArgs e)
        {
            StartRecording();
        }

        private void SnapshotRecorder_RecordingStarted(object sender, SnapshotRecordingStartedEventArgs e)
        {
            // Navigation keys are disabled while recording.
            KeypadService.NavigationEnabled = false;
            startTicks = Environment.TickCount;

            var datapoints = ModuleService.SelectedModuleItem.DataListCategory.GetDatapoints();
            foreach (var datapoint in datapoints)
            {
                datapoint.UpdateAttributes(DatapointAttributes.EnglishUnits | DatapointAttributes.MetricUnits);
                // Single throws unless exactly one module matches, so each datapoint's module
                // handle must equal the handle of the module added in StartRecording.
                var snapshotModule = SnapshotRecorder.Modules.Single(o => o.Id == datapoint.Module.Handle);
                var parameterDetail = snapshotModule.ParameterDetails.Single(o => o.Value.Id == datapoint.Id).Value;
                // Only the units attributes are refreshed before each datapoint's English and
                // metric values are taken as its first sample, stamped with startTicks.
                var parameter = new SnapshotParameter(parameterDetail, startTicks)
                {
                    EnglishValue = datapoint.EnglishValue,
                    MetricValue = datapoint.MetricValue
                };
                SnapshotRecorder.RecordParameter(parameter);
            }
            
            // Datapoints are subscribed only after their first values are recorded; then the
            // record data view is shown.
            ModuleService.SelectedModuleItem.Module.SubscribeDatapoints(datapoints);
            NavigationService.ShowRecordDataView(View);
        }
    }
}
