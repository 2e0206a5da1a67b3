/*
 * Runs the record-data flow. It first checks that the root drive has at least 10,000,000 bytes
 * free, and stops with a message if not. Otherwise it shows the vehicle id view, then the record
 * session view, and then the start-recording view. The handlers only move the flow forward and do
 * not use the chosen vehicle id or category.
 */
using System.IO;
using System.Linq;
using Dorvodor.CE.IO;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Services;

namespace Dorvodor.PocketIQ.Main.Workflows
{
    class RecordDataWorkflow : Workflow
    {
        #region Private Fields

        const int MinimumRequiredFreeSpace = 10000000;
        /// <summary>
        /// A single separator, such as "\", is compared against each drive's root directory full
        /// name to find the root drive.
        /// </summary>
        static readonly string RootDrive = Path.DirectorySeparatorChar.ToString();

        #endregion

        #region Public Methods

        public override void Start()
        {
            base.Start();

            if (ConfirmAvailableDriveSpace())
            {
                NavigationService.ShowVehicleIdView(
                    OnVehicleIdSelected, Strings.Continue, PreviousView);
            }
        }

        #endregion

        #region Private Methods

        bool ConfirmAvailableDriveSpace()
        {
            // SingleOrDefault returns null when no drive matches, and throws if more than one
            // drive matches.
            DriveInfo driveInfo = DriveInfo.GetDrives().SingleOrDefault(d => d.RootDirectory.FullName.Equals(RootDrive));

            // A missing root drive counts the same as too little space: a message is shown and no
            // view opens.
            if (driveInfo == null || driveInfo.AvailableFreeSpace < MinimumRequiredFreeSpace)
            {
                MessageViewHelper.Show(Strings.InsufficientSpaceToRecord, Strings.RecordData);

                return false;
            }
            
            return true;
        }

        void OnVehicleIdSelected(string vehicleId)
        {
            NavigationService.ShowChangeSessionView(CategoryType.Record, Strings.RecordData, OnCategorySelected);
        }

        void OnCategorySelected(CategoryType categoryType, Category category)
        {
            NavigationService.ShowStartRecordingView();
        }

        #endregion
    }
}
