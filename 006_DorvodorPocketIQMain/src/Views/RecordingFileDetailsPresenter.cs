/*
 * Presenter for the details screen of one recorded data file. The constructor subscribes to the
 * view's Activated, Copy, Delete and Play events. The caller must set RecordingFile and VehicleId
 * before the view is activated. Activation reloads the file and fills the view. Copy and delete
 * are handed to caller-supplied callbacks, and play opens the playback view for the same file and
 * vehicle.
 */
#region Using Directives

using Dorvodor.IQ.Snapshot;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System;
using System.IO;

#endregion

namespace Dorvodor.PocketIQ.Main.Views
{
    class RecordingFileDetailsPresenter
    {
        #region Fields

        /// <summary>
        /// Replaced with a new reader on every activation.
        /// </summary>
        SnapshotReader snapshotReader;

        #endregion

        #region Constructors

        public RecordingFileDetailsPresenter(IRecordingFileDetailsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Copy += View_Copy;
            View.Delete += View_Delete;
            View.Play += View_Play;
        }

        #endregion

        #region Properties

        public IRecordingFileDetailsView View { get; private set; }
        public string RecordingFile { get; set; }
        public string VehicleId { get; set; }

        /// <summary>
        /// When left null, the Copy and Delete actions do nothing; each call receives a new
        /// FileInfo for RecordingFile.
        /// </summary>
        public Action<FileInfo> OnCopy { get; set; }
        public Action<FileInfo> OnDelete { get; set; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The file is loaded again on each activation, so the details follow any change to
        /// RecordingFile; a file not in the recording format sends the user back after a
        /// message, and loading a missing file throws here.
        /// </summary>
        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            snapshotReader = new SnapshotReader();
            try
            {
                snapshotReader.Load(RecordingFile);
            }
            catch (FormatException)
            {
                MessageViewHelper.Show
                (
                    "The recording is not in the correct format.",
                    Strings.SavedFilesHeading,
                    MessageViewButtons.Ok,
                    MessageViewType.Error
                );
                // Returns to the view the details screen was opened from, without filling any
                // details.
                CommonWorkspaces.Body.Show(View.PreviousView);
                return;
            }

            // The chassis number comes from the caller's VehicleId, not from the file header.
            View.ChassisNumber = VehicleId;
            View.Vin = snapshotReader.Header.Vin;
            View.SessionName = snapshotReader.Header.SessionName;
            View.FileType = Strings.RecordedData;
            // RecordingLength is in milliseconds, so 90000 shows as 1 minute 30 seconds.
            View.Duration = TimeSpan.FromMilliseconds(snapshotReader.RecordingLength);
            FileInfo fileInfo = new FileInfo(RecordingFile);
            // The date shown is the file system's creation time, not a value stored in the
            // recording.
            View.DateTime = fileInfo.CreationTime;
        }

        void View_Copy(object sender, EventArgs e)
        {
            if (OnCopy != null) { OnCopy(new FileInfo(RecordingFile)); }
        }

        void View_Delete(object sender, EventArgs e)
        {
            if (OnDelete != null) { OnDelete(new FileInfo(RecordingFile)); }
        }

        void View_Play(object sender, EventArgs e)
        {
            // Passes the file path and vehicle id, so playback uses the same file that is shown
            // here.
            NavigationService.ShowPlayDataView(RecordingFile, VehicleId);
        }

        #endregion
    }
}
