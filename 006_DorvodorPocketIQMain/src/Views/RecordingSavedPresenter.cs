/*
 * Fills the view shown after a recording is saved and routes its two actions to NavigationService.
 * The constructor subscribes to the view's events. ModuleService and SnapshotRecorder are injected
 * by the IoC container through ServiceDependency, so the handlers need that injection to have
 * happened first.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Dorvodor.IQ.Snapshot;
    using Dorvodor.PocketIQ.Main.Services;

    class RecordingSavedPresenter
    {
        public RecordingSavedPresenter(IRecordingSavedView view)
        {
            this.View = view;
            ((ISmartPart)this.View).Activated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
            this.View.StartRecording += View_StartRecording;
            this.View.ViewRecording += View_ViewRecording;
        }

        public IRecordingSavedView View { get; private set; }

        [ServiceDependency]
        private ModuleService ModuleService { get; set; }

        [ServiceDependency]
        private SnapshotRecorder SnapshotRecorder { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // RecordingLength is read as milliseconds; for example, 90000 becomes 1 minute 30
            // seconds.
            View.RecordingLength = TimeSpan.FromMilliseconds(SnapshotRecorder.RecordingLength);
            View.SessionName = SnapshotRecorder.Header == null ? null : SnapshotRecorder.Header.SessionName;
            View.VehicleId = ModuleService.VehicleId;
        }

        void View_StartRecording(object sender, EventArgs e)
        {
            NavigationService.ShowStartRecordingView(true);
        }

        void View_ViewRecording(object sender, EventArgs e)
        {
            // Opens playback of the saved recording, found by the recorder's RecordingName and the
            // current vehicle.
            NavigationService.ShowPlayDataView(SnapshotRecorder.RecordingName, ModuleService.VehicleId);
        }
    }
}
