/*
 * Drives the recording screen of a snapshot session. While its view is active, it copies live
 * datapoints and fault codes from the XvdsClient into the SnapshotRecorder and refreshes the
 * elapsed and remaining time every 200 ms. View activation attaches the recorder and client
 * handlers and starts the timer; deactivation detaches them and stops the timer, so nothing is
 * written while the view is hidden. Flag presses add bookmarks. The stop command writes a final
 * value for each datapoint of the selected module's data list before stopping the recorder. Every
 * recorder write happens under the recorderAccess lock and is skipped once Recording is false, and
 * view updates from background callbacks go through RootWorkItem.Invoke.
 */
using System;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;

namespace Dorvodor.PocketIQ.Main.Views
{
    class RecordDataPresenter
    {
        /// <summary>
        /// Lock object shared by the flag, stop, datapoint and fault handlers, so no write can
        /// interleave with the final values and the call to Stop.
        /// </summary>
        object recorderAccess;
        /// <summary>
        /// Created stopped; it runs only between activation and deactivation of the view.
        /// </summary>
        Timer recordingTimer;

        public RecordDataPresenter(IRecordDataView view)
        {
            View = view;

            ((ISmartPart)View).Activated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
            ((ISmartPart)View).Deactivated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Deactivated);

            // View events are wired once here for the presenter's lifetime, unlike the recorder
            // and client events, which are attached on each activation.
            View.FlagEvent += new EventHandler(View_FlagEvent);
            View.StopRecording += new EventHandler(View_StopRecording);

            recorderAccess = new object();
            recordingTimer = new Timer(RecordingTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        public IRecordDataView View { get; private set; }

        [ServiceDependency]
        IKeypadService KeypadService { get; set; }

        [ServiceDependency]
        ModuleService ModuleService { get; set; }

        [ServiceDependency]
        SnapshotRecorder SnapshotRecorder { get; set; }

        [ServiceDependency]
        XvdsClient XvdsClient { get; set; }

        /// <summary>
        /// Marshals to the UI thread, re-enables keypad navigation and opens the saved view,
        /// passing it the StartRecording smart part.
        /// </summary>
        void SnapshotRecorder_RecordingStopped(object sender, SnapshotRecordingStoppedEventArgs e)
        {
            RootWorkItem.Invoke(new Action(() =>
            {
                KeypadService.NavigationEnabled = true;

                ISmartPart startRecording = RootWorkItem.SmartParts.Get("view:StartRecording");
                NavigationService.ShowRecordingSavedView(startRecording);
            }));
        }

        void RecordingTimerCallback(object state)
        {
            RootWorkItem.Invoke(new Action(() =>
            {
                // Integer division truncates to whole seconds: RecordingLength 65400 and
                // MaxRecordingLength 300000 give elapsed 65 and remaining 300 - 65 = 235 seconds.
                int elapsed = SnapshotRecorder.RecordingLength / 1000;
                int remaining = SnapshotRecorder.MaxRecordingLength / 1000;

                View.TimeElapsed = TimeSpan.FromSeconds(elapsed);
                View.TimeRemaining = TimeSpan.FromSeconds(remaining - elapsed);
            }));
        }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Handlers are added on each activation and removed on deactivation, so each Activated
            // must be paired with a Deactivated or the handlers are attached more than once.
            SnapshotRecorder.RecordingStopped += new SnapshotRecordingStoppedEventHandler(SnapshotRecorder_RecordingStopped);

            XvdsClient.DatapointReceived += new DatapointReceivedEventHandler(XvdsClient_DatapointReceived);
            XvdsClient.FaultCodeReceived += new FaultCodeReceivedEventHandler(XvdsClient_FaultCodeReceived);

            View.FaultCount = 0;
            View.FlagCount = 0;
            View.SessionName = SnapshotRecorder.Header.SessionName;
            View.TimeElapsed = TimeSpan.Zero;
            // Starts from the full maximum length in milliseconds; the timer then replaces both
            // time values with whole seconds.
            View.TimeRemaining = TimeSpan.FromMilliseconds(SnapshotRecorder.MaxRecordingLength);
            View.VehicleId = ModuleService.VehicleId;

            // Fires at once and then every 200 ms on a thread-pool thread, which is why the
            // callback goes through Invoke.
            recordingTimer.Change(0, 200);
        }

        void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            SnapshotRecorder.RecordingStopped -= new SnapshotRecordingStoppedEventHandler(SnapshotRecorder_RecordingStopped);

            XvdsClient.DatapointReceived -= new DatapointReceivedEventHandler(XvdsClient_DatapointReceived);
            XvdsClient.FaultCodeReceived -= new FaultCodeReceivedEventHandler(XvdsClient_FaultCodeReceived);

            // Stops the timer without disposing it, so a later activation can restart it.
            recordingTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        void View_FlagEvent(object sender, EventArgs e)
        {
            lock (recorderAccess)
            {
                if (SnapshotRecorder.Recording)
                {
                    // The bookmark timestamp is Environment.TickCount in milliseconds, the same
                    // clock used for parameters and faults.
                    SnapshotRecorder.RecordBookmark(new SnapshotBookmark(Environment.TickCount));
                    View.FlagCount++;
                }
            }
        }

        void View_StopRecording(object sender, EventArgs e)
        {
            lock (recorderAccess)
            {
                if (SnapshotRecorder.Recording)
                {
                    // One tick count serves the whole loop, so every final parameter carries the
                    // same timestamp.
                    int tickCount = Environment.TickCount;

                    var datapoints = ModuleService.SelectedModuleItem.DataListCategory.GetDatapoints();

                    foreach (Datapoint datapoint in datapoints)
                    {
                        datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);

                        // Single throws if the recorder has no module, or more than one, for this
                        // datapoint's module handle, unlike the SingleOrDefault lookup in the
                        // datapoint handler.
                        SnapshotModule module = SnapshotRecorder.Modules.Single(o => o.Id == datapoint.Module.Handle);
                        SnapshotParameterDetail parameterDetail = module.ParameterDetails.Single(o => o.Value.Id == datapoint.Id).Value;

                        SnapshotParameter parameter = new SnapshotParameter(parameterDetail, tickCount)
                        {
                            EnglishValue = datapoint.EnglishValue,
                            MetricValue = datapoint.MetricValue
                        };

                        SnapshotRecorder.RecordParameter(parameter);
                    }

                    // Final values are written before unsubscribing and stopping, and Stop is
                    // called last while the lock is still held.
                    ModuleService.SelectedModuleItem.Module.UnsubscribeDatapoints(datapoints);
                    SnapshotRecorder.Stop();
                }
            }
        }

        void XvdsClient_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            lock (recorderAccess)
            {
                if (!SnapshotRecorder.Recording)
                {
                    return;
                }

                // Datapoints from modules that are not in the recording are dropped;
                // SingleOrDefault still throws if two modules share the handle.
                SnapshotModule module = SnapshotRecorder.Modules.SingleOrDefault(m => m.Id == e.Datapoint.Module.Handle);

                if (module == null)
                {
                    return;
                }

                // Looks up the detail using the datapoint id as an index; a null entry means this
                // parameter is not recorded, and the value is ignored.
                SnapshotParameterDetail parameterDetail = module.ParameterDetails[(int)e.Datapoint.Id];

                if (parameterDetail == null)
                {
                    return;
                }

                SnapshotParameter parameter = new SnapshotParameter(parameterDetail, Environment.TickCount)
                {
                    EnglishValue = e.Datapoint.EnglishValue,
                    MetricValue = e.Datapoint.MetricValue
                };

                SnapshotRecorder.RecordParameter(parameter);
            }
        }

        void XvdsClient_FaultCodeReceived(object sender, FaultCodeReceivedEventArgs e)
        {
            lock (recorderAccess)
            {
                if (!SnapshotRecorder.Recording)
                {
                    return;
                }

                SnapshotModule module = SnapshotRecorder.Modules.SingleOrDefault(m => m.Id == e.FaultCode.Module.Handle);

                if (module == null)
                {
                    return;
                }

                // Each fault field is copied from the Value of the matching FaultCode member, and
                // the fault is linked to the recorder's module found above.
                SnapshotFault fault = new SnapshotFault(Environment.TickCount, e.FaultCode.Description)
                {
                    FlashCode = e.FaultCode.FlashCode.Value,
                    FlashCodeType = e.FaultCode.FlashCode.Description,
                    Fmi = e.FaultCode.Fmi.Value,
                    FmiDescription = e.FaultCode.FmiDescription.Value,
                    Id = e.FaultCode.Id.Value,
                    IdType = e.FaultCode.IdType.Value,
                    Module = module,
                    Occurrences = e.FaultCode.Occurrences.Value
                };

                SnapshotRecorder.RecordFault(fault);
            }

            // The fault counter is a view property, so it is marshalled to the UI thread; the
            // recorder write above stays under the lock and the invoke runs after it is released.
            // Every path that records nothing has returned inside the lock.
            RootWorkItem.Invoke(new Action(() =>
            {
                View.FaultCount++;
            }));
        }
    }
}
