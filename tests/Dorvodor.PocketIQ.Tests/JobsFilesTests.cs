/*
 * Runs the whole program through its files jobs from Home: printing and saving reports, recording
 * and playing back data, browsing, copying and deleting saved files, bus diagnostics and remote
 * access. Each UI step goes through program.Ui or the main form's BeginInvoke. Private controls
 * are reached with Field, and their protected handlers are raised by reflection. program.WaitFor
 * holds the test until a view or state appears. Each test instance has its own vehicle ID, so its
 * report and recording folders are its alone; Dispose disconnects, returns Home and deletes them.
 * Message boxes are answered through Answer, which starts the action without waiting because a
 * modal box blocks it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.CE.IO;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Views;
using OpenNETCF.IoC;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // The files jobs from Home: reports, recordings, saved files, bus diagnostics, remote access.
    [Collection("Program")]
    public class JobsFilesTests : IDisposable
    {
        /// <summary>
        /// Reports live in a Reports folder under the application directory, and each test's files
        /// go under its own vehicle ID inside it.
        /// </summary>
        private static readonly string Reports = Path.Combine(Paths.ApplicationDirectory, "Reports");
        private readonly StartedProgram program;
        /// <summary>
        /// Services are fetched once from the root work item that the running program also uses.
        /// </summary>
        private readonly ConnectionService connection = RootWorkItem.Services.Get<ConnectionService>();
        private readonly IPrinterSettings printers = RootWorkItem.Services.Get<IPrinterSettings>();
        /// <summary>
        /// "F" followed by the first eight hex digits of a new GUID, for example "F1a2b3c4d", so
        /// folders left by other tests do not mix with this one.
        /// </summary>
        private readonly string id = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// xUnit supplies the started program shared by the collection. Each test begins at Home
        /// once the first device status refresh has ended, whether it succeeded or failed.
        /// </summary>
        public JobsFilesTests(StartedProgram program)
        {
            this.program = program;
            // The first device status refresh after the start may bring up the migration prompt once.
            var status = RootWorkItem.Services.Get<IDeviceStatusService>();
            program.WaitFor(() => status.RefreshState == RefreshState.Completed || status.RefreshState == RefreshState.Failed);
            System.Threading.Thread.Sleep(500);
            program.Home();
        }

        // Specs/Trip > Save > Print > sections > printer > Print: the printer gets the report with its trip data.
        [Fact]
        public void PrintsAVehicleReport()
        {
            Connect();
            // The printer is added for this test only and made default; the finally removes it
            // even when an assert fails.
            var printer = new Printer { Name = "Desk", Driver = 1, Port = 10, Location = @"\\server\desk", IsDefault = true };
            program.Ui(() => printers.Printers.Add(printer));
            try
            {
                StartReport(print: true);
                Assert.True(program.WaitFor(() => Body is SelectPrinterView));
                program.Ui(() => Click(Body, "pocketButtonPrint"));
                Assert.True(program.WaitFor(() => Body is SpecsTripView));
                // The printed job is found among the files under the program's data printer folder
                // by the printer's location. Single fails if none or several match.
                string printed = File.ReadAllText(Directory.GetFiles(program.Data + "/printer").Single(f => File.ReadAllText(f).Contains(@"\\server\desk")));
                Assert.Contains(Text("DefaultReportTripData"), printed);
            }
            finally
            {
                program.Ui(() => printers.Printers.Remove(printer));
            }
        }

        // Specs/Trip > Save > Save > internal storage > vehicle ID: a PDF holding the sections chosen, listed under the ID.
        [Fact]
        public void SavesAVehicleReportAsPdf()
        {
            Connect();
            StartReport(print: false);
            Assert.True(program.WaitFor(() => Body is SelectDriveView));
            program.Ui(() => Click(Body, "pocketButtonContinue"));
            // Answer clicks Continue in the vehicle ID view and returns the success message, whose
            // {0} is filled with the internal storage name.
            Assert.Equal(Text("SaveSuccessful").Replace("{0}", Text("InternalStorage")), Answer(() => EnterVehicleId(id)));
            // Only the sections chosen by default are in the PDF: specifications and trip data,
            // but not fault codes.
            string[] lines = PdfLines(Directory.GetFiles(Path.Combine(Reports, id), "*.pdf").Single());
            Assert.Contains(Text("DefaultReportVehicleSpecifications"), lines);
            Assert.Contains(Text("DefaultReportTripData"), lines);
            Assert.DoesNotContain(Text("DefaultReportFaultCodes"), lines);
            Assert.Equal(1, ShowSavedFiles(id, Text("VehicleReports")).Items.Count);
        }

        // Advanced tools > Record data > ID > session > Record, Flag, Stop: the .rec file reads back what was recorded.
        [Fact]
        public void RecordsData()
        {
            Connect();
            program.Ui(() => Tap(Body, Text("AdvancedTools")));
            program.Ui(() => Tap(Body, Text("RecordData")));
            Assert.True(program.WaitFor(() => Body is VehicleIdView), "recording refused");
            EnterVehicleId(id);
            Assert.True(program.WaitFor(() => Body is ChangeSessionView));
            // Choose also matches "Engine" when its text goes on with fault counts.
            program.Ui(() => Choose(Field<PocketComboBox>(Body, "pocketComboBoxModules"), "Engine"));
            program.Ui(() => Tap(Body, "Engine Data"));
            Assert.True(program.WaitFor(() => Body is StartRecordingView));
            program.Ui(() => Click(Body, "pocketButtonRecord"));
            Assert.True(program.WaitFor(() => Body is RecordDataView));
            program.Ui(() => Click(Body, "pocketButtonFlagEvent"));
            program.Ui(() => Click(Body, "pocketButtonStop"));
            Assert.True(program.WaitFor(() => Body is RecordingSavedView));
            var reader = new SnapshotReader();
            reader.Load(Directory.GetFiles(Path.Combine(Paths.Recordings, id), "*.rec").Single());
            Assert.Equal("Engine - Engine Data", reader.Header.SessionName);
            // The Engine Data session records five parameters, and the single Flag click gives the
            // one bookmark.
            Assert.Equal(5, reader.ParameterDetails.Count);
            // How many values each parameter has depends on how long the recording ran.
            Assert.All(reader.ParameterDetails, detail => Assert.NotEmpty(detail.Parameters));
            Assert.Single(reader.Bookmarks);
        }

        // Saved files > Recorded data > file > Play: the recording's parameters, bookmark and fault are shown.
        [Fact]
        public void PlaysBackARecording()
        {
            // The recording is written straight through the program's recorder instead of through
            // the UI.
            WriteRecording();
            PocketList list = ShowSavedFiles(id, Text("RecordedData"));
            program.Ui(() => ShowDetails(list));
            Assert.True(program.WaitFor(() => Body is RecordingFileDetailsView));
            program.Ui(() => Click(Body, "pocketButtonPlay"));
            Assert.True(program.WaitFor(() => Body is PlayDataView));
            // The list texts are the two parameter descriptions in order, and the one fault shows
            // in the fault list.
            Assert.Equal(new[] { "Speed", "Load" }, program.Ui(() => Field<PocketDatapointList>(Body, "pocketDatapointList1").Items.Cast<TouchListItem>().Select(i => i.Text).ToArray()));
            Assert.Single(program.Ui(() => Field<PocketFaultList>(Body, "pocketFaultList1").Items.Cast<object>().ToArray()));
        }

        // Saved files > Recorded data > a recording with no samples > Play says it has no data and stays in Saved files.
        [Fact]
        public void AnEmptyRecordingIsNotPlayed()
        {
            WriteRecording(samples: false);
            PocketList list = ShowSavedFiles(id, Text("RecordedData"));
            program.Ui(() => ShowDetails(list));
            Assert.True(program.WaitFor(() => Body is RecordingFileDetailsView));
            // BeginInvoke is used instead of program.Ui because the click shows a modal message
            // box and does not return until it is answered, so this thread must stay free to
            // answer it.
            IAsyncResult play = program.MainForm.BeginInvoke(new Action(() => Click(Body, "pocketButtonPlay")));
            Assert.Equal("The recording does not contain any data.", Answer(null));
            // What the tap threw once the message was answered (the program ends on it) is thrown here.
            program.MainForm.EndInvoke(play);
            Assert.True(program.WaitFor(() => Body is RecordingFileDetailsView));
        }

        // Saved files > Recorded data > the magnifier of a file that is not a recording says so and stays in Saved files.
        [Fact]
        public void AMalformedRecordingIsNotOpened()
        {
            // A text file with the .rec name is listed as recorded data but cannot be read as a
            // recording.
            string file = Path.Combine(Paths.Recordings, id, "20240101 120000.rec");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "not a recording");
            PocketList list = ShowSavedFiles(id, Text("RecordedData"));
            // The magnifier tap brings the format message, and afterwards the program is back on
            // Manage files.
            Assert.Equal("The recording is not in the correct format.", Answer(() => ShowDetails(list)));
            Assert.True(program.WaitFor(() => Body is ManageFilesView));
        }

        // A recording is listed under its vehicle ID as recorded data, not among the reports.
        [Fact]
        public void BrowsesSavedFiles()
        {
            WriteRecording();
            // Same vehicle ID, two file types: one entry under recorded data, none under reports.
            Assert.Equal(1, ShowSavedFiles(id, Text("RecordedData")).Items.Count);
            Assert.Equal(0, ShowSavedFiles(id, Text("VehicleReports")).Items.Count);
        }

        // Saved files > report > details shows the preview; Print sends the saved report to the printer.
        [Fact]
        public void PreviewsAndPrintsASavedReport()
        {
            WriteReport("Preview line");
            var printer = new Printer { Name = "Saved", Driver = 1, Port = 10, Location = @"\\server\saved", IsDefault = true };
            program.Ui(() => printers.Printers.Add(printer));
            try
            {
                PocketList list = ShowSavedFiles(id, Text("VehicleReports"));
                program.Ui(() => ShowDetails(list));
                Assert.True(program.WaitFor(() => Body is FileDetailsView), "no preview");
                program.Ui(() => Click(Body, "pocketButtonPrint"));
                Assert.True(program.WaitFor(() => Body is SelectPrinterView));
                program.Ui(() => Click(Body, "pocketButtonPrint"));
                Assert.True(program.WaitFor(() => !(Body is SelectPrinterView)));
                // The printed job must hold both the printer's location and the line written into
                // the saved PDF.
                Assert.Contains(Directory.GetFiles(program.Data + "/printer"), f => File.ReadAllText(f).Contains(@"\\server\saved") && File.ReadAllText(f).Contains("Preview line"));
            }
            finally
            {
                program.Ui(() => printers.Printers.Remove(printer));
            }
        }

        // With a USB drive attached, Saved files > check a report > Copy puts "<id> <file>" on the drive.
        [Fact]
        public void CopiesSavedFilesToAUsbDrive()
        {
            string file = WriteReport("Copied line");
            var storage = RootWorkItem.Services.Get<IStorageCardService>();
            // Creating this root folder is what the storage card service reports as an attached
            // drive. The finally deletes it again and waits until no card is listed.
            Directory.CreateDirectory("/USB Hard Disk");
            try
            {
                Assert.True(program.WaitFor(() => storage.AttachedStorageCards.Contains("USB Hard Disk")), "no drive attached");
                PocketList list = ShowSavedFiles(id, Text("VehicleReports"));
                program.Ui(() => list.Items[0].Checked = true);
                // Two message boxes come in order: the copy question, then the destination with
                // the success text.
                Assert.Equal(Text("PromptCopyFile"), Answer(() => Click(Body, "pocketButtonCopy")));
                Assert.Equal(Text("CopyDestinationUsbDrive") + " " + Text("CopySuccess"), Answer(null));
                // The copy is named with the vehicle ID, a space and the report's file name.
                Assert.True(File.Exists("/USB Hard Disk/" + id + " " + Path.GetFileName(file)));
            }
            finally
            {
                RemoveUsbDrive(storage);
            }
        }

        // With no USB drive, Copy asks for one; inserting it and pressing OK copies the file.
        [Fact]
        public void CopiesToTheUsbDriveInsertedWhenAsked()
        {
            string file = WriteReport("Copied when asked");
            var storage = RootWorkItem.Services.Get<IStorageCardService>();
            try
            {
                PocketList list = ShowSavedFiles(id, Text("VehicleReports"));
                program.Ui(() => list.Items[0].Checked = true);
                Assert.Equal(Text("PromptCopyFile"), Answer(() => Click(Body, "pocketButtonCopy")));
                // The prompt for a drive stays up while the folder is created, and OK is pressed
                // only once the drive is listed.
                Assert.True(program.WaitFor(() => Application.OpenForms.OfType<MessageDialog>().Any(d => d.Visible && d.Message == Text("InsertUsbDrive"))), "no prompt for the drive");
                Directory.CreateDirectory("/USB Hard Disk");
                Assert.True(program.WaitFor(() => storage.AttachedStorageCards.Contains("USB Hard Disk")), "no drive attached");
                Assert.Equal(Text("InsertUsbDrive"), Answer(null));
                Assert.Equal(Text("CopyDestinationUsbDrive") + " " + Text("CopySuccess"), Answer(null));
                Assert.True(File.Exists("/USB Hard Disk/" + id + " " + Path.GetFileName(file)));
            }
            finally
            {
                RemoveUsbDrive(storage);
            }
        }

        // Saved files > check a report > Delete removes it and its now empty vehicle folder.
        [Fact]
        public void DeletesSavedFiles()
        {
            WriteReport("Deleted line");
            PocketList list = ShowSavedFiles(id, Text("VehicleReports"));
            program.Ui(() => list.Items[0].Checked = true);
            // First the delete is confirmed, then the deletion is acknowledged.
            Assert.Equal(Text("PromptDeleteFile"), Answer(() => Click(Body, "pocketButtonDelete")));
            Assert.Equal(Text("FileDeleted"), Answer(null));
            Assert.True(program.WaitFor(() => list.Items.Count == 0));
            // The vehicle folder goes too, because the report was its only file.
            Assert.False(Directory.Exists(Path.Combine(Reports, id)));
        }

        // Advanced tools > Bus diagnostics > Start on J1939 Ch1: cable ID, speed and messages of the stand-in bus.
        [Fact]
        public void ShowsBusDiagnostics()
        {
            program.Ui(() => Tap(Body, Text("AdvancedTools")));
            program.Ui(() => Tap(Body, Text("BusDiagnostics")));
            Assert.True(program.WaitFor(() => Body is BusDiagnosticsView));
            // The view is kept in a variable so later waits still watch it even if Body changes.
            var view = program.Ui(() => (BusDiagnosticsView)Body);
            program.Ui(() => Click(view, "pocketButtonStartStop"));
            // The wait ends once the view is connected and more than three received rows are
            // listed.
            Assert.True(program.WaitFor(() => view.Connected && Field<PocketList>(view, "pocketListMessagesReceived").Items.Count > 3), "no bus traffic");
            // Rows added to those already shown hold the new messages, not empty or earlier buffers.
            Assert.DoesNotContain("", program.Ui(() => Field<PocketList>(view, "pocketListMessagesReceived").Items.Cast<PocketListItem>().Select(i => i.Text).ToArray()));
            // The cable ID and speed are checked as the bus in this setup reports them.
            Assert.Equal("1A2B", program.Ui(() => view.CableId));
            Assert.Equal("250K", program.Ui(() => view.ConnectionSpeed));
            program.Ui(() => Click(view, "pocketButtonStartStop"));
            Assert.True(program.WaitFor(() => !view.Connected));
        }

        // Advanced tools > Remote access > Enable with a proxy set writes it into client32.ini (cksini then adds the
        // device's name) and starts the NetSupport client; Disable stops it.
        [Fact]
        public void RemoteAccessStartsTheClientWithTheProxy()
        {
            // The ini contents and the proxy are saved first and put back in the finally, along
            // with deleting the run file, so later tests start from the same state.
            string ini = Path.Combine(Paths.RootDirectory, @"NetSupportManager\client32.ini");
            // The client's run file exists while the client runs, so its presence tells that
            // Enable started it.
            string running = Path.Combine(Paths.RootDirectory, @"NetSupportManager\client32.run");
            string before = File.ReadAllText(ini);
            Uri proxy = PocketIQProxy.Address;
            PocketIQProxy.Address = new Uri("http://proxy.example:8080/");
            try
            {
                program.Ui(() => Tap(Body, Text("AdvancedTools")));
                program.Ui(() => Tap(Body, Text("RemoteAccess")));
                Assert.True(program.WaitFor(() => Body is RemoteAccessView));
                var view = program.Ui(() => (RemoteAccessView)Body);
                var status = program.Ui(() => Field<Control>(view, "pocketLabelAccessStatus"));
                // pocketButton1 toggles remote access: the first click enables it, the second
                // disables it.
                program.Ui(() => Click(view, "pocketButton1"));
                Assert.True(program.WaitFor(() => File.Exists(running)), "the client did not start");
                Assert.Equal(Text("RemoteAccessEnabled"), program.Ui(() => status.Text));
                // The proxy goes into the HTTP section with UseWebProxy "1", and the client name
                // is the device's name.
                IniFile written = IniFile.FromFile(ini);
                Assert.Equal("1", written["HTTP"]["UseWebProxy"]);
                Assert.Equal("http://proxy.example:8080/", written["HTTP"]["WebProxy"]);
                Assert.Equal(PocketIQRegistry.DeviceName, written["Client"]["Name"]);

                program.Ui(() => Click(view, "pocketButton1"));
                Assert.True(program.WaitFor(() => status.Text == Text("RemoteAccessDisabled")));
                Assert.False(File.Exists(running));
            }
            finally
            {
                PocketIQProxy.Address = proxy;
                File.WriteAllText(ini, before);
                File.Delete(running);
            }
        }

        public void Dispose()
        {
            // Disconnects only when a test connected. Either way it waits until disconnected, so
            // the next test starts unconnected.
            if (program.Ui(() => connection.ConnectionType == ConnectionType.Connected))
            {
                program.Ui(() => connection.BeginDisconnect());
            }

            Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Disconnected));
            program.Home();
            // Recursively deletes this test's report and recording folders, whichever exist.
            foreach (string folder in new[] { Path.Combine(Reports, id), Path.Combine(Paths.Recordings, id) })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        private static Control Body
        {
            // The view currently shown in the program's body workspace.
            get { return (Control)CommonWorkspaces.Body.ActiveSmartPart; }
        }

        // Home > Connect vehicle > heavy-duty scan, then back Home connected.
        private void Connect()
        {
            program.Ui(() => Tap(Body, Text("ConnectVehicle")));
            Assert.True(program.WaitFor(() => Body is ScanMenuView));
            program.Ui(() => Tap(Body, Text("HeavyDutyScanAuto")));
            bool connected = program.WaitFor(() => connection.ConnectionType == ConnectionType.Connected);
            // On failure the message names the view, the connection state and the visible forms
            // with their titles.
            Assert.True(connected, "not connected: " + program.Ui(() => Body.GetType().Name + " " + connection.ConnectionType + " " + string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name + ":" + f.Text))));
            Assert.True(program.WaitFor(() => Body is HomeView), "not Home after the scan");
        }

        // Home > Specs/Trip > Save > Print or Save > the view's default sections > Continue.
        private void StartReport(bool print)
        {
            program.Ui(() => Tap(Body, Text("ViewSpecsTrip")));
            Assert.True(program.WaitFor(() => Body is SpecsTripView));
            program.Ui(() => Click(Body, "pocketButtonSave"));
            Assert.True(program.WaitFor(() => Body is PrintOrSaveView));
            // Exactly one of Print and Save is set, so the flow continues either to printer
            // selection or to drive selection.
            program.Ui(() => ((PrintOrSaveView)Body).Print = print);
            program.Ui(() => ((PrintOrSaveView)Body).Save = !print);
            program.Ui(() => Click(Body, "pocketButtonContinue"));
            Assert.True(program.WaitFor(() => Body is SaveReportView));
            // The Save report view's Continue keeps the sections it preselects.
            program.Ui(() => Click(Body, "pocketButtonContinue"));
        }

        private void EnterVehicleId(string vehicleId)
        {
            Assert.True(program.WaitFor(() => Body is VehicleIdView));
            program.Ui(() => ((VehicleIdView)Body).VehicleId = vehicleId);
            program.Ui(() => Click(Body, "pocketButtonContinue"));
        }

        // Home > Manage saved files, then the vehicle ID and file type chosen in their combo boxes; returns the file list.
        private PocketList ShowSavedFiles(string vehicleId, string fileType)
        {
            // Starts from Home each time, so calling it twice in one test opens Manage files
            // afresh.
            program.Home();
            program.Ui(() => Tap(Body, Text("ManageSavedFiles")));
            // The vehicles combo box lists the IDs that have saved files; the wait ends once this
            // ID is among them.
            Assert.True(program.WaitFor(() => Body is ManageFilesView && Field<PocketComboBox>(Body, "pocketComboBoxVehicles").Items.Cast<PocketListItem>().Any(i => i.Text == vehicleId)), "vehicle not listed");
            program.Ui(() => Choose(Field<PocketComboBox>(Body, "pocketComboBoxVehicles"), vehicleId));
            program.Ui(() => Choose(Field<PocketComboBox>(Body, "pocketComboBoxFileTypes"), fileType));
            return program.Ui(() => Field<PocketList>(Body, "pocketList1"));
        }

        // Picks the item with this text (a module's text goes on with its fault counts).
        private static void Choose(PocketComboBox box, string text)
        {
            // Single throws when no item or several items match.
            box.SelectedItem = box.Items.Cast<PocketListItem>().Single(i => i.Text == text || i.Text.StartsWith(text + " ("));
        }

        // A tap on the magnifier of the list's first file.
        private static void ShowDetails(PocketList list)
        {
            // OnSubItemClicked is protected, so it is raised by reflection.
            typeof(TouchList).GetMethod("OnSubItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(list, new object[] { new TouchListSubItemClickedEventArgs(0, 2) });
        }

        private void RemoveUsbDrive(IStorageCardService storage)
        {
            if (Directory.Exists("/USB Hard Disk"))
            {
                Directory.Delete("/USB Hard Disk", true);
            }
            // Deleting the folder detaches the drive; the wait ends when no card is listed.
            Assert.True(program.WaitFor(() => storage.AttachedStorageCards.Count == 0));
        }

        // A saved report for this test's vehicle ID in the folder the program keeps reports in.
        private string WriteReport(string line)
        {
            // A fixed file name in this test's vehicle folder. The PDF holds one page with the
            // given line, so tests can find that line again in the printed output.
            string file = Path.Combine(Reports, id, "20240101 120000.pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var pdf = new PdfPrintController { Filename = file })
            {
                pdf.StartDocument();
                pdf.StartPage();
                pdf.DrawText(line, new System.Drawing.Font("Arial", 10));
                pdf.EndDocument();
            }
            return file;
        }

        // A recording for this test's vehicle ID made by the program's recorder: two parameters, a bookmark and a fault (none of them without samples).
        private void WriteRecording(bool samples = true)
        {
            var recorder = RootWorkItem.Services.Get<SnapshotRecorder>();
            var module = new SnapshotModule(1, 0, "Engine", "Engine App");
            module.ParameterDetails.Add(1, new SnapshotParameterDetail(module, 1) { Description = "Speed" });
            module.ParameterDetails.Add(2, new SnapshotParameterDetail(module, 2) { Description = "Load" });
            recorder.Header = new SnapshotHeader("Engine - Engine Data", "VIN1");
            recorder.Modules.Clear();
            recorder.Modules.Add(module);
            recorder.RecordingName = Path.Combine(Paths.Recordings, id, "20240101 120000.rec");
            Directory.CreateDirectory(Path.GetDirectoryName(recorder.RecordingName));
            recorder.MaxRecordingLength = 0;
            recorder.Start();
            // Timestamps come from TickCount: both parameters at start, the bookmark 1 later and
            // the fault 2 later.
            int start = Environment.TickCount;
            // Without samples the recorder is stopped at once, so nothing is recorded.
            if (!samples)
            {
                recorder.Stop();
                return;
            }
            recorder.RecordParameter(new SnapshotParameter(module.ParameterDetails[1], start) { EnglishValue = "10", MetricValue = "16" });
            recorder.RecordParameter(new SnapshotParameter(module.ParameterDetails[2], start) { EnglishValue = "5", MetricValue = "5" });
            recorder.RecordBookmark(new SnapshotBookmark(start + 1));
            recorder.RecordFault(new SnapshotFault(start + 2, "Oil pressure low") { Module = module });
            System.Threading.Thread.Sleep(20);
            recorder.Stop();
        }

        private static string[] PdfLines(string file)
        {
            using (var reader = new PdfReader(file))
            {
                // Lines of every page, in page order, flattened into one array.
                return reader.mainContainer.pageList.SelectMany(p => p.Page.GetLines()).ToArray();
            }
        }

        // Does the action on the UI thread (none: waits for the next message), answers the message box with its first button and returns its text.
        private string Answer(Action action)
        {
            if (action != null)
            {
                // BeginInvoke queues the action and returns, so a modal box it shows does not
                // block this thread.
                program.MainForm.BeginInvoke(action);
            }

            MessageDialog dialog = null;
            // Picks the first visible message dialog, whichever action showed it.
            Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault(d => d.Visible)) != null), "no message shown");
            // The message and status message are joined with a space and trimmed, so an empty
            // status leaves only the message.
            string text = program.Ui(() => (dialog.Message + " " + dialog.StatusMessage).Trim());
            // The click goes through the dialog's own BeginInvoke, so this thread stays free while
            // the dialog closes.
            dialog.BeginInvoke(new Action(() => Click(dialog, "pocketButton1")));
            // The one message box of the program may show the next message at once.
            Assert.True(program.WaitFor(() => !dialog.Visible || (dialog.Message + " " + dialog.StatusMessage).Trim() != text));
            return text;
        }

        private static string Text(string key)
        {
            // The resource strings are properties of the main assembly's Strings class, looked up
            // by key so the tests compare against the program's own texts.
            Type strings = typeof(ConnectionService).Assembly.GetType("Dorvodor.PocketIQ.Main.Strings");
            return (string)strings.GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField does not return private fields declared on base types, so each class up the
            // chain is searched and the first match wins.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }

            // Thrown when no class in the chain declares the field.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        private static void Click(Control view, string button)
        {
            // OnClick is protected; invoking it raises the Click event of the named button field.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Control>(view, button), new object[] { EventArgs.Empty });
        }

        // A tap on the list item with this text.
        private static void Tap(Control view, string text)
        {
            // Each view tapped into holds its menu in a list field named pocketList1.
            PocketList list = Field<PocketList>(view, "pocketList1");
            // First throws when no item has the text. The item is selected first, and then
            // activation is raised.
            list.SelectedItem = list.Items.Cast<PocketListItem>().First(i => i.Text == text);
            typeof(TouchList).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
        }
    }
}
