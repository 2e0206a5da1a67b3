/*
 * Saves the current snapshot graph to a user-chosen drive. Start shows the drive picker; the
 * chosen drive is kept in a field, and then the vehicle id picker is shown. With both values
 * known, a file path is built from the vehicle id and SnapshotRecorder writes the snapshot there.
 * The flow then returns to the previous view. The destination callback must run before the vehicle
 * id callback, because the second one reads the stored drive.
 */
using System.IO;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using Dorvodor.PocketIQ.Main.FileSupport;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Workflows
{
    class SaveGraphWorkflow : Workflow
    {
        #region Private Fields

        /// <summary>
        /// Set by OnDestinationSelected and read by OnVehicleIdSelected.
        /// </summary>
        string drive;
        RecordingFileManager fileManager;

        #endregion

        #region Construction

        public SaveGraphWorkflow()
        {
            // RecordingFileManager derives the internal and external filenames from the vehicle
            // id.
            fileManager = new RecordingFileManager();
        }

        #endregion

        #region Dependency Properties

        [ServiceDependency]
        SnapshotRecorder SnapshotRecorder { get; set; }

        #endregion

        #region Public Methods

        public override void Start()
        {
            base.Start();

            NavigationService.ShowSelectDriveView(OnDestinationSelected, PreviousView);
        }

        #endregion

        #region Private Methods

        void OnDestinationSelected(string drive, string driveAlias)
        {
            this.drive = drive;
            NavigationService.ShowVehicleIdView(OnVehicleIdSelected, Strings.SaveNewFile, PreviousView);
        }

        void OnVehicleIdSelected(string vehicleId)
        {
            string directory = drive;
            string filename = fileManager.GetFilename(vehicleId);
            string externalFilename = fileManager.GetExternalFilename(filename);

            // Internal storage files go in the recordings' per-vehicle subfolder, where saved files
            // are listed; other drives get the file at their root under the external filename.
            if (directory == Paths.RootDirectory)
            {
                // The internal filename carries a directory part, which is created here if it does
                // not exist yet.
                directory = Path.GetDirectoryName(filename);

                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                directory = Path.Combine(directory, filename);
            }
            else
            {
                directory = Path.Combine(directory, externalFilename);
            }

            // By this point the variable holds the full target file path, not a folder.
            SnapshotRecorder.Save(directory);

            // Control returns to the previous view straight after the save.
            ShowPrevious();
        }

        #endregion
    }
}
