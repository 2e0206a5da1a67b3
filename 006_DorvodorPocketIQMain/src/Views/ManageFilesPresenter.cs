/*
 * Drives the saved-files screen, which lists vehicle report files or recorded data files for one
 * vehicle identifier and lets the user copy, delete, print or preview them. Each time the view is
 * activated, vehicle identifiers are gathered on a pool thread, and the view is then filled on the
 * UI thread through RootWorkItem.Invoke. The exception is a return from a file details view, which
 * skips this refresh. The chosen file type selects the fileManager used by every file operation.
 * workingFiles holds the files that the pending copy or print acts on. Copying and preview
 * rendering run on pool threads, and their results are marshalled back to the UI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Dorvodor.IQ.Reporting;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.FileSupport;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class ManageFilesPresenter
    {
        /// <summary>
        /// Services are resolved from RootWorkItem when the presenter is constructed, not when each
        /// operation runs.
        /// </summary>
        private readonly ModuleService moduleService = RootWorkItem.Services.Get<ModuleService>();
        private readonly IPrinterSettings printerSettings = RootWorkItem.Services.Get<IPrinterSettings>();
        private readonly IStorageCardService storageCardService = RootWorkItem.Services.Get<IStorageCardService>();

        /// <summary>
        /// Filled on a pool thread by RefreshFilesThread and read on the UI thread by
        /// RefreshFilesComplete.
        /// </summary>
        private List<string> vehicleIdentifiers;
        /// <summary>
        /// Each copy or print entry point replaces this list before it prompts, and CopyFilesThread
        /// reads it on a pool thread.
        /// </summary>
        private List<FileInfo> workingFiles;
        /// <summary>
        /// Set in View_Activating and read in View_Activated, which fires afterwards.
        /// </summary>
        private bool skipRefresh;

        private string vehicleId;
        private string fileType;
        /// <summary>
        /// Chosen by UpdateDisplayedFiles from fileType and shared by listing, copy, delete, print
        /// and preview.
        /// </summary>
        private IFileManager fileManager;

        public ManageFilesPresenter(IManageFilesView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Activating += View_Activating;
            View.CopyFiles += View_CopyFiles;
            View.DeleteFiles += View_DeleteFiles;
            View.SelectedFileTypeChanged += View_SelectedFileTypeChanged;
            View.SelectedIdChanged += View_SelectedIdChanged;
            View.ShowDetails += View_ShowDetails;
        }

        public IManageFilesView View { get; private set; }

        /// <summary>
        /// Callback given to the details views, so a copy started there follows the same prompt
        /// path as a copy from the list.
        /// </summary>
        private void OnCopyFile(FileInfo fileInfo)
        {
            workingFiles = new List<FileInfo> { fileInfo };
            PromptCopyFiles();
        }

        private void OnDeleteFile(FileInfo fileInfo)
        {
            // Returns to this list view only if the user confirmed the delete; a declined delete
            // leaves the details view showing.
            if (DeleteFiles(new[] { fileInfo }))
            {
                CommonWorkspaces.Body.Show(View);
            }
        }

        private void OnPrintFile(FileInfo fileInfo)
        {
            workingFiles = new List<FileInfo> { fileInfo };
            PrintFiles();
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            if (skipRefresh == false)
            {
                View.ShowBusyMessage(Strings.RetrievingSavedFiles);
                ThreadPool.QueueUserWorkItem(RefreshFilesThread);
            }
        }

        private void View_Activating(object sender, GenericCancelEventArgs<ISmartPart> e)
        {
            // Returning from either details view keeps the current list and selection. Any other
            // route into this view re-reads the identifiers.
            if ((CommonWorkspaces.Body.PreviousActiveSmartPart is IFileDetailsView) || 
                (CommonWorkspaces.Body.PreviousActiveSmartPart is IRecordingFileDetailsView))
            {
                skipRefresh = true;
            }
            else
            {
                skipRefresh = false;
            }
        }

        private void View_CopyFiles(object sender, GenericEventArgs<IEnumerable<FileInfo>> e)
        {
            workingFiles = new List<FileInfo>(e.Value);
            PromptCopyFiles();
        }

        private void View_DeleteFiles(object sender, GenericEventArgs<IEnumerable<FileInfo>> e)
        {
            DeleteFiles(e.Value);
        }

        private void View_SelectedFileTypeChanged(object sender, GenericEventArgs<string> e)
        {
            fileType = e.Value;
            UpdateDisplayedFiles();
        }

        private void View_SelectedIdChanged(object sender, GenericEventArgs<string> e)
        {
            vehicleId = e.Value;
            UpdateDisplayedFiles();
        }

        private void UpdateDisplayedFiles()
        {
            // The match ignores case. If fileType matches neither name, the previous manager stays
            // in use.
            if (string.Compare(Strings.VehicleReports, fileType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileManager = new VehicleReportFileManager();
            }
            else if (string.Compare(Strings.RecordedData, fileType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileManager = new RecordingFileManager();
            }

            var files = fileManager.GetFiles(vehicleId);
            View.SetDisplayedFiles(files);
        }

        private void View_ShowDetails(object sender, GenericEventArgs<FileInfo> e)
        {
            workingFiles = new List<FileInfo> { e.Value };

            // Recorded data opens its own details view with copy and delete callbacks and no
            // print. Other types first need a rendered preview.
            if (fileType == Strings.RecordedData)
            {
                NavigationService.ShowRecordingFileDetailsView(e.Value.FullName, vehicleId, OnCopyFile, OnDeleteFile);
                return;
            }

            // Rendering runs on a pool thread behind a busy message, which GeneratePreviewComplete
            // hides.
            if (fileManager.SupportsRenderToBitmap)
            {
                View.ShowBusyMessage(Strings.RenderingPreview);
                ThreadPool.QueueUserWorkItem(GeneratePreviewThread, e.Value);
            }
            else
            {
                MessageViewHelper.Show(
                    Strings.PreviewNotSupported,
                    Strings.Preview,
                    MessageViewButtons.OK,
                    MessageViewType.Error);
            }
        }

        private void CopyFiles()
        {
            View.ShowBusyMessage(Strings.CopyingFiles);
            ThreadPool.QueueUserWorkItem(CopyFilesThread);
        }

        private void CopyFilesThread(object state)
        {
            // Stays false unless every file copies. A failure partway through reports the whole
            // copy as failed, while files copied earlier stay on the card.
            bool success = false;

            try
            {
                // Files always go to the first attached card (named without its leading
                // backslash). An empty card list throws here, which is caught below and reported
                // as a failed copy.
                var path = "\\" + storageCardService.AttachedStorageCards[0];

                foreach (var file in workingFiles)
                {
                    // The destination is the card root joined with the manager's external name.
                    // For example, a card "Hard Disk" gives "\Hard Disk\" plus that name.
                    var filename = fileManager.GetExternalFilename(file.FullName);
                    var destination = System.IO.Path.Combine(path, filename);

                    fileManager.CopyTo(file, destination);
                }

                success = true;
            }
            catch (Exception)
            {
            }

            // The view is touched only on the UI thread, so the busy message and the result prompt
            // are marshalled there.
            RootWorkItem.Invoke(
                (Action)delegate
                {
                    View.HideBusyMessage();

                    if (success)
                    {
                        PromptCopySuccessful();
                    }
                    else
                    {
                        PromptCopyFailed();
                    }
                });
        }

        private bool DeleteFiles(IEnumerable<FileInfo> files)
        {
            // If the user declines, files and display stay untouched and false is returned, so
            // OnDeleteFile does not navigate.
            if (PromptDeleteFiles(files) == false)
            {
                return false;
            }

            // All files are deleted in one call by full path. One confirmation is shown, and then
            // each file is removed from the displayed list.
            fileManager.DeleteFiles(files.Select(f => f.FullName).ToArray());
            PromptFilesDeleted(files);

            foreach (var file in files)
            {
                View.RemoveDisplayedFile(file);
            }

            return true;
        }

        private List<string> GetVehicleIdentifiers()
        {
            var result = new List<string>();
            result.AddRange(new VehicleReportFileManager().GetVehicleIdentifiers());
            result.AddRange(new RecordingFileManager().GetVehicleIdentifiers());
            // Identifiers from both file kinds are merged without duplicates and sorted. For
            // example, [B, A] and [A, C] give [A, B, C].
            return result.Distinct().OrderBy(i => i).ToList();
        }

        private void PrintFiles()
        {
            var printers = printerSettings.Printers;
            // With no printers configured, an error is shown and the printer selection view never
            // opens.
            if (printers.Count == 0)
            {
                MessageViewHelper.Show(
                    Strings.NoPrintersInstalled,
                    Strings.Print,
                    MessageViewButtons.OK,
                    MessageViewType.Error);
                return;
            }

            NavigationService.ShowSelectPrinterView(OnPrinterSelected);
        }

        /// <summary>
        /// Called by the printer selection view. Each file is printed copies times before the next
        /// file starts. For example, files a and b with copies 3 give a, a, a, b, b, b.
        /// </summary>
        private void OnPrinterSelected(Printer printer, int copies)
        {
            View.ShowBusyMessage(Strings.Printing);

            // One controller, configured from the chosen printer, is shared by every print call
            // and disposed once they finish.
            using (var controller = new PrintCEPrintController())
            {
                controller.OriginAtMargins = fileManager.OriginAtMargins;
                controller.Port = (Port)printer.Port;
                controller.Printer = (Dorvodor.IQ.Reporting.PrinterType)printer.Driver;
                controller.Location = printer.Location;
                controller.RequiresAuthentication = printer.RequiresAuthentication;
                controller.Username = printer.Username;
                controller.Password = printer.Password;
                controller.Domain = printer.Domain;

                try
                {
                    for (int i = 0; i < workingFiles.Count; i++)
                    {
                        for (int n = 0; n < copies; n++)
                        {
                            fileManager.Print(workingFiles[i].FullName, controller);
                        }
                    }
                }
                catch (PrintException e)
                {
                    View.HideBusyMessage();

                    MessageViewHelper.Show(
                        string.Empty,
                        Strings.PrintHeading,
                        MessageViewButtons.OK,
                        MessageViewType.Error,
                        e.Message);
                }
            }

            View.HideBusyMessage();
            // Navigation goes to the PreviousView of whichever smart part is active, and it
            // happens after an error as well.
            CommonWorkspaces.Body.Show(((IPocketView)CommonWorkspaces.Body.ActiveSmartPart).PreviousView);
        }

        private void PromptCopyFiles()
        {
            // One file uses the singular prompt. More files use the plural prompt formatted with
            // the count, for example 3.
            var copyPrompt = Strings.PromptCopyFile;
            if (workingFiles.Count > 1)
            {
                copyPrompt = string.Format(
                    Strings.PromptCopyFiles,
                    workingFiles.Count);
            }

            if (MessageViewHelper.Show(
                copyPrompt,
                Strings.SavedFilesHeading,
                MessageViewButtons.YesNo,
                MessageViewType.Question,
                null,
                Strings.Copy,
                null) == MessageViewResult.Yes)
            {
                // With no card attached, the user is asked to insert one rather than starting the
                // copy.
                if (storageCardService.AttachedStorageCards.Count == 0)
                {
                    PromptInsertUsbDrive();
                }
                else
                {
                    CopyFiles();
                }
            }
        }

        private void PromptCopyFailed()
        {
            MessageViewHelper.Show(
                Strings.CopyDestinationUsbDrive,
                Strings.SavedFilesHeading,
                MessageViewButtons.OK,
                MessageViewType.Error,
                Strings.CopyFailed);
        }

        private void PromptCopySuccessful()
        {
            MessageViewHelper.Show(
                Strings.CopyDestinationUsbDrive,
                Strings.SavedFilesHeading,
                MessageViewButtons.OK,
                MessageViewType.Information,
                Strings.CopySuccess);
        }

        private bool PromptDeleteFiles(IEnumerable<FileInfo> files)
        {
            var deletePrompt = Strings.PromptDeleteFile;
            if (files.Count() > 1)
            {
                deletePrompt = string.Format(
                    Strings.PromptDeleteFiles,
                    files.Count());
            }

            return MessageViewHelper.Show(
                deletePrompt,
                Strings.SavedFilesHeading,
                MessageViewButtons.YesNo,
                MessageViewType.Question,
                null,
                Strings.Delete,
                null) == MessageViewResult.Yes;
        }

        private void PromptFilesDeleted(IEnumerable<FileInfo> files)
        {
            MessageViewHelper.Show(
                string.Empty,
                Strings.SavedFilesHeading,
                MessageViewButtons.OK,
                MessageViewType.Information,
                files.Count() > 1 ? Strings.FilesDeleted : Strings.FileDeleted);
        }

        private void PromptInsertUsbDrive()
        {
            if (MessageViewHelper.Show(
                Strings.InsertUsbDrive,
                Strings.SavedFilesHeading,
                MessageViewButtons.OK,
                MessageViewType.None) == MessageViewResult.OK)
            {
                // The card list is checked once more after the user acknowledges. If there is
                // still no card, the copy is reported as failed and not retried.
                if (storageCardService.AttachedStorageCards.Count == 0)
                {
                    PromptCopyFailed();
                }
                else
                {
                    CopyFiles();
                }
            }
        }

        #region RefreshFilesThreads
        private void RefreshFilesThread(object state)
        {
            // Only identifier gathering runs on the pool thread. The first refresh also defaults
            // the file type to vehicle reports.
            vehicleIdentifiers = GetVehicleIdentifiers();

            if (fileType == null)
            {
                fileType = Strings.VehicleReports;
            }

            RootWorkItem.Invoke((Action)delegate { RefreshFilesComplete(); });
        }

        private void RefreshFilesComplete()
        {
            // choose selected vehicle identifier
            if (vehicleIdentifiers == null)
            {
                vehicleId = null;
            }
            else if (vehicleIdentifiers.Contains(moduleService.VehicleId))
            {
                vehicleId = moduleService.VehicleId;
            }
            else if (vehicleIdentifiers.Contains(vehicleId) == false)
            {
                if (vehicleIdentifiers.Count > 0)
                {
                    vehicleId = vehicleIdentifiers[0];
                }
                else
                {
                    vehicleId = null;
                }
            }

            var fileTypes = new List<string> { Strings.VehicleReports, Strings.RecordedData };

            // Identifiers are set before the selection, and file types before theirs, so each
            // selection refers to an entry already in the view.
            View.SetDisplayedVehicleIds(vehicleIdentifiers);
            View.SetSelectedVehicleId(vehicleId);
            View.SetDisplayedFileTypes(fileTypes);
            View.SetSelectedFileType(fileType);

            // hide now we are done
            View.HideBusyMessage();
        }
        #endregion

        #region GeneratePreviewThreads
        /// <summary>
        /// Runs on a pool thread. Any exception from rendering is caught and turned into an error
        /// message.
        /// </summary>
        private void GeneratePreviewThread(object state)
        {
            // The FileInfo queued by View_ShowDetails.
            var fileInfo = (FileInfo)state;

            Bitmap image = null;
            string fileVehicleId = null;
            Exception exception = null;

            try
            {
                // If rendering throws, the vehicle identifier is not read, and the exception is
                // carried to the UI thread instead.
                image = fileManager.RenderToBitmap(fileInfo.FullName);
                fileVehicleId = fileManager.GetVehicleIdentifier(fileInfo.FullName);
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            RootWorkItem.Invoke((Action)delegate
            {
                GeneratePreviewComplete(fileInfo, image, fileVehicleId, exception);
            });
        }

        private void GeneratePreviewComplete(
            FileInfo fileInfo, Bitmap bitmap, string fileVehicleId, Exception ex)
        {
            // hide now we've got the data back
            View.HideBusyMessage();

            // On failure, the exception message is shown and no details view opens.
            if (ex != null)
            {
                MessageViewHelper.Show(
                    ex.Message,
                    Strings.ManageSavedFiles,
                    MessageViewButtons.OK,
                    MessageViewType.Error);
                return;
            }

            // workingFiles already holds this file from View_ShowDetails. The copy, delete and
            // print callbacks route back into this presenter.
            NavigationService.ShowFileDetailsView(fileInfo, bitmap, fileVehicleId, OnCopyFile, OnDeleteFile, OnPrintFile);
        }
        #endregion
    }
}
