using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.PocketIQ.Tests
{
    // The vehicle jobs from Home on the example vehicle file.
    [Collection("Program")]
    public class JobsVehicleTests : IDisposable
    {
        private readonly StartedProgram program;
        private readonly ConnectionService connection;

        public JobsVehicleTests(StartedProgram program)
        {
            this.program = program;
            connection = RootWorkItem.Services.Get<ConnectionService>();
            // The start's first device-status refresh may bring up the URS migration notice once: let it pass.
            IDeviceStatusService status = RootWorkItem.Services.Get<IDeviceStatusService>();
            program.WaitFor(() => status.RefreshState == RefreshState.Completed || status.RefreshState == RefreshState.Failed);
            Thread.Sleep(500);
            program.Home();
        }

        // Home > Connect vehicle > heavy-duty scan finds, registers and lists both modules, then goes on by itself to
        // Home in its connected layout, which offers the connected jobs.
        [Fact]
        public void ScanConnectsTheExampleVehicle()
        {
            ScanView scan = Connect("HeavyDutyScanAuto");
            Assert.Equal(new[] { "Engine", "Transmission" }, program.Ui(() => List(scan).Items.Cast<PocketListItem>().Select(i => i.Text).OrderBy(t => t).ToArray()));
            Assert.True(program.Ui(() => List(scan).Items.Cast<PocketListItem>().All(i => i.ImageIndex == 0)));
            string[] home = program.Ui(() => List(Body).Items.Cast<PocketListItem>().Select(i => i.Text).ToArray());
            Assert.Subset(new System.Collections.Generic.HashSet<string>(home), new System.Collections.Generic.HashSet<string>(new[] { "VehicleSummary", "ViewFaults", "ViewLiveData", "DisconnectVehicle" }.Select(Text)));
        }

        // The ignition coming on with no vehicle connected brings up the scan view, which connects the vehicle;
        // not while bus diagnostics is shown.
        [Fact]
        public void IgnitionOnConnects()
        {
            string file = Environment.GetEnvironmentVariable("DORVODOR_VEHICLE_FILE");
            string vehicle = File.ReadAllText(file);
            try
            {
                program.Ui(() => Tap(Body, Text("AdvancedTools")));
                Assert.True(program.WaitFor(() => Body is AdvancedToolsView));
                program.Ui(() => Tap(Body, Text("BusDiagnostics")));
                Assert.True(program.WaitFor(() => Body is BusDiagnosticsView));
                CycleIgnition(file, vehicle);
                Assert.True(program.Ui(() => Body is BusDiagnosticsView && connection.ConnectionType == ConnectionType.Disconnected));
                program.Home();
                CycleIgnition(file, vehicle);
                Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Connected && Body is HomeView, 30000), "not connected");
            }
            finally
            {
                WriteVehicle(file, vehicle);
            }
        }

        // Home (connected) > Disconnect vehicle > the scan view, then Home in its disconnected layout.
        [Fact]
        public void DisconnectReturnsHome()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("DisconnectVehicle")));
            Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Disconnected && Body is HomeView));
            Assert.True(program.Ui(() => List(Body).Items.Cast<PocketListItem>().Any(i => i.Text == Text("ConnectVehicle"))));
            Assert.Empty(RootWorkItem.Services.Get<XvdsClient>().Modules);
        }

        // Key off with a module that failed to register (the connect went on without it) disconnects the vehicle and
        // returns to Home in its disconnected layout.
        [Fact]
        public void KeyOffWithAFailedModuleDisconnects()
        {
            string file = Environment.GetEnvironmentVariable("DORVODOR_VEHICLE_FILE");
            string vehicle = File.ReadAllText(file);
            try
            {
                WriteVehicle(file, vehicle.Replace("UsageCountModuleId=\"12002\"", "UsageCountModuleId=\"12002\" RegistrationResult=\"7\""));
                Connect("HeavyDutyScanAuto");
                Assert.Contains(RootWorkItem.Services.Get<XvdsClient>().Modules, m => m.Name == "Transmission" && !m.Registered);
                WriteVehicle(file, vehicle.Replace("<Vehicle Ignition=\"on\"", "<Vehicle Ignition=\"off\""));
                Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Disconnected && Body is HomeView, 30000), "not disconnected");
                Assert.True(program.Ui(() => List(Body).Items.Cast<PocketListItem>().Any(i => i.Text == Text("ConnectVehicle"))));
            }
            finally
            {
                WriteVehicle(file, vehicle);
            }

            // The ignition back on connects the vehicle again (IgnitionOnConnects); Dispose disconnects it.
            Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Connected && Body is HomeView, 30000), "not connected again");
        }

        // Vehicle summary shows the engine's VIN and model year, and the whole make above the module tree (OBD II
        // layout); tapping the active count opens Faults.
        [Fact]
        public void VehicleSummaryShowsTheEngine()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("VehicleSummary")));
            Assert.True(program.WaitFor(() => Body is VehicleSummaryView && ((VehicleSummaryView)Body).Vin == "1DVXA2CK7KSJD4203"));
            program.Ui(() =>
            {
                PocketLabel make = Find<PocketLabel>(Body, "pocketLabelMake");
                Assert.True(TextRenderer.MeasureText(make.Text, make.Font, new Size(make.Width, 0), TextFormatFlags.WordBreak).Height <= make.Height, make.Text);
                Assert.True(Find<PocketTreeView>(Body, "pocketTreeView1").Top > make.Bottom);
            });
            ModuleItem engine = Engine();
            program.Ui(() => Raise(Body, "ShowModuleFaults", engine, true));
            Assert.True(program.WaitFor(() => Body is FaultsView));
        }

        // Faults lists the engine's active and inactive codes; details, then its freeze frame.
        [Fact]
        public void FaultDetailsAndFreezeFrame()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewFaults")));
            Assert.True(program.WaitFor(() => Body is FaultsView));
            ModuleItem engine = Engine();
            program.Ui(() => Raise(Body, "SelectedModuleItemChanged", new GenericEventArgs<ModuleItem>(engine)));
            Assert.True(program.WaitFor(() => Nodes(Body, "nodeActiveFaults") == 1 && Nodes(Body, "nodeInactiveFaults") == 1));
            FaultCode fault = engine.Module.FaultCodes.First(f => f.IsActive);
            program.Ui(() => Raise(Body, "ShowFaultDetails", new GenericEventArgs<FaultCode>(fault)));
            Assert.True(program.WaitFor(() => Body is FaultDetailsView));
            program.Ui(() => Raise(Body, "ShowFreezeFrame", EventArgs.Empty));
            Assert.True(program.WaitFor(() => Body is FreezeFrameView));
        }

        // Clear faults on the engine empties its fault list.
        [Fact]
        public void ClearFaultsEmptiesTheList()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewFaults")));
            ModuleItem engine = Engine();
            program.Ui(() => Raise(Body, "SelectedModuleItemChanged", new GenericEventArgs<ModuleItem>(engine)));
            Assert.True(program.WaitFor(() => Nodes(Body, "nodeActiveFaults") == 1));
            program.Ui(() => Raise(Body, "ClearFaults", EventArgs.Empty));
            Assert.True(program.WaitFor(() => !engine.Module.FaultCodes.Any() && Nodes(Body, "nodeActiveFaults") + Nodes(Body, "nodeInactiveFaults") == 0));
        }

        // Live data: choose the engine's data list, values stream in; a datapoint opens its detail page.
        [Fact]
        public void LiveDataStreamsValues()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewLiveData")));
            Assert.True(program.WaitFor(() => Body is ChangeSessionView));
            Category data = Engine().Module.GetCategories(CategoryType.DataList)[0];
            program.Ui(() => Raise(Body, "CategorySelected", new GenericEventArgs<Category>(data)));
            Assert.True(program.WaitFor(() => Body is LiveDataView && ((LiveDataView)Body).DisplayedDatapoints.Count() == 5));
            Assert.True(program.WaitFor(() => ((LiveDataView)Body).DisplayedDatapoints.All(d => !string.IsNullOrEmpty(d.Value))));
            Datapoint speed = program.Ui(() => ((LiveDataView)Body).DisplayedDatapoints.First());
            program.Ui(() => Raise(Body, "ShowDatapointDetails", new GenericEventArgs<Datapoint>(speed)));
            Assert.True(program.WaitFor(() => Body is LiveDataDetailsView));
        }

        // Live data > Graph plots the first parameter, a second is added; Save > this device > vehicle id writes a recording.
        [Fact]
        public void GraphIsSavedAsRecording()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewLiveData")));
            Assert.True(program.WaitFor(() => Body is ChangeSessionView || Body is LiveDataView));
            Module engine = Engine().Module;
            program.Ui(() => Raise(Body, "CategorySelected", new GenericEventArgs<Category>(engine.GetCategories(CategoryType.DataList)[0])));
            Assert.True(program.WaitFor(() => Body is LiveDataView));
            program.Ui(() => Raise(Body, "ShowGraph", EventArgs.Empty));
            Assert.True(program.WaitFor(() => Body is GraphDataView && ((GraphDataView)Body).GraphedDatapoints.Count() == 1));
            Datapoint second = program.Ui(() => ((GraphDataView)Body).DisplayedDatapoints.ElementAt(1));
            program.Ui(() => Raise(Body, "AddDatapointToGraph", new GenericEventArgs<Datapoint>(second)));
            Assert.Equal(2, program.Ui(() => ((GraphDataView)Body).GraphedDatapoints.Count()));

            string folder = Path.Combine(Dorvodor.IQ.Common.Paths.Recordings, "JOBS-GRAPH");
            program.Ui(() => Raise(Body, "SaveGraph", EventArgs.Empty));
            Assert.True(program.WaitFor(() => Body is SelectDriveView));
            program.Ui(() => Raise(Body, "ContinueClicked", EventArgs.Empty));
            Assert.True(program.WaitFor(() => Body is VehicleIdView));
            program.Ui(() => ((VehicleIdView)Body).VehicleId = "JOBS-GRAPH");
            program.Ui(() => Raise(Body, "ContinueClicked", EventArgs.Empty));
            Assert.True(program.WaitFor(() => Directory.Exists(folder) && Directory.GetFiles(folder, "*.rec").Length == 1));
            Directory.Delete(folder, true);
        }

        // Advanced tools > Scan vehicle logging starts XVDS AutoId logging; a second tap stops it.
        [Fact]
        public void ScanVehicleLoggingToggles()
        {
            program.Ui(() => Tap(Body, Text("AdvancedTools")));
            Assert.True(program.WaitFor(() => Body is AdvancedToolsView));
            program.Ui(() => Raise(Body, "ToggleScanVehicleLogging", EventArgs.Empty));
            Assert.True(XvdsLogger.LoggingStarted && XvdsLogger.Authors.Contains(LogAuthor.AutoIdScan));
            program.Ui(() => Raise(Body, "ToggleScanVehicleLogging", EventArgs.Empty));
            Assert.False(XvdsLogger.LoggingStarted);
        }

        // Specifications and trip data list the engine's vehicle info and trip values.
        [Fact]
        public void SpecsAndTripData()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewSpecsTrip")));
            Assert.True(program.WaitFor(() => Body is SpecsTripView));
            Assert.True(program.WaitFor(() => Tree(Body).Any(t => t.StartsWith("Engine Hours: 8412.5")) && Tree(Body).Any(t => t.StartsWith("Model Year: 2019"))), string.Join("|", program.Ui(() => Tree(Body))));
        }

        // Demo scan connects through the same scan view in the module-configuration mode.
        [Fact]
        public void DemoScanConnects()
        {
            Connect("DemoScan");
            Assert.Equal(AutoIdScanMode.ModuleConfigurationMode, RootWorkItem.Services.Get<IScanVehicleService>().ScanMode);
        }

        // Without their add-on licences DPF regeneration is greyed out and LMT tells that its trial has expired.
        [Fact]
        public void AddOnScansShowTheirGates()
        {
            program.Ui(() => Tap(Body, Text("ConnectVehicle")));
            Assert.True(program.WaitFor(() => Body is ScanMenuView));
            Assert.False(program.Ui(() => List(Body).Items.Cast<PocketListItem>().First(i => i.Text == Text("DpfRegen")).Enabled));
            program.MainForm.BeginInvoke(new Action(() => Tap(Body, Text("LMT"))));
            Assert.Equal(Text("LMTExpired"), CloseMessage().Message);
            Assert.Equal(ConnectionType.Disconnected, connection.ConnectionType);
        }

        // LMT with its evaluation running, on the example vehicle list that ./start places: application, year, then the
        // transmission alone > OK connects that module, ECU by ECU, and goes on to Home.
        [Fact]
        public void LmtConnectsTheChosenModule()
        {
            Lmt(() =>
            {
                Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Connected && Body is HomeView, 30000), "not connected and Home");
                Assert.Equal(new[] { "Transmission" }, RootWorkItem.Services.Get<XvdsClient>().Modules.Select(m => m.Name).ToArray());
                Assert.Equal(AutoIdScanMode.AutoIdEcuByEcuMode, RootWorkItem.Services.Get<IScanVehicleService>().ScanMode);
            }, "Light Medium Truck", "2019", "Transmission");
        }

        // The example list's DPF entry scans, runs the engine's parked regeneration through the test plug-in
        // (its technician id prompt answered) and ends disconnected.
        [Fact]
        public void LmtDpfEntryRunsTheRegeneration()
        {
            PlacePlugin();
            Lmt(() =>
            {
                TextInputDialog dialog = null;
                Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<TextInputDialog>().FirstOrDefault(f => f.Visible)) != null, 30000), "no regeneration");
                Assert.Equal(AutoIdScanMode.DpfAutoScan, RootWorkItem.Services.Get<IScanVehicleService>().ScanMode);
                program.MainForm.BeginInvoke(new Action(() =>
                {
                    dialog.UserInput = "T-17";
                    Find<PocketButton>(dialog, "pocketButtonOk").PerformClick();
                }));
                Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Disconnected && Body is HomeView, 30000), "not disconnected and Home");
            }, "Light Medium Truck", "2019", "Engine DPF regeneration");
        }

        // A self-clearing inactive fault opened after one that can't be cleared shows Clear on its details.
        [Fact]
        public void ClearShowsForAClearableFaultAfterOneThatIsNot()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewFaults")));
            Assert.True(program.WaitFor(() => Body is FaultsView));
            program.Ui(() => Choose(Find<PocketComboBox>(Body, "pocketComboBoxModules"), "Engine"));
            OpenFault("Engine Coolant Temperature High");
            Assert.False(program.Ui(() => Find<PocketButton>(Body, "pocketButtonClear").Visible));
            program.TapNavigationBar(false);
            Assert.True(program.WaitFor(() => Body is FaultsView));
            OpenFault("Engine Oil Pressure Low");
            Assert.True(program.WaitFor(() => ClearDrawn()), "Clear not on the screen");
        }

        // Vehicle summary > Engine's fault count > Transmission chosen on Faults > a fault's details > Back: the
        // list holds the transmission's faults alone.
        [Fact]
        public void FaultListAfterDetailsHoldsTheChosenModule()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("VehicleSummary")));
            Assert.True(program.WaitFor(() => Body is VehicleSummaryView));
            program.Ui(() => TapNode(n => n.Parent != null && n.Parent.Tag is ModuleItem && ((ModuleItem)n.Parent.Tag).Module.Name == "Engine" && n.Index == 0));
            Assert.True(program.WaitFor(() => Body is FaultsView));
            program.Ui(() => Choose(Find<PocketComboBox>(Body, "pocketComboBoxModules"), "Transmission"));
            OpenFault("Transmission Oil Temperature Sensor");
            program.TapNavigationBar(false);
            Assert.True(program.WaitFor(() => Body is FaultsView));
            Assert.Equal(new[] { "Transmission" }, program.Ui(() => TreeNodes(Find<PocketTreeView>(Body, "pocketTreeView1").Nodes).Select(n => n.Tag).OfType<FaultCode>().Select(f => f.Module.Name).Distinct().ToArray()));
        }

        // Parameters > engine session > Maximum Vehicle Speed opens the Generic plug-in's numeric editor
        // (PluginFinder and the plug-in placed where the program looks: its folder and Tests); the new value is programmed.
        [Fact]
        public void ParameterEditedThroughThePlugin()
        {
            Datapoint speed = EditEngineParameter(2);
            Assert.True(program.WaitFor(() => Body.GetType().Name == "CalibrationNumericView", 30000), program.Ui(() => Body.GetType().Name));
            program.Ui(() =>
            {
                Find<TextBox>(Body, "textBoxNewValue").Text = "80";
                Find<PocketButton>(Body, "pocketButtonOk").PerformClick();
            });
            Assert.True(program.WaitFor(() => Body is CalibrationsView, 30000), program.Ui(() => Body.GetType().Name));
            program.MainForm.BeginInvoke(new Action(() => Raise(Body, "UpdateAll", EventArgs.Empty)));
            Assert.Equal(Text("BatchUpdateRequired"), CloseMessage().Message);
            // "Update successful" has no buttons: the body's message screen, which Back leaves for the parameters.
            Assert.True(program.WaitFor(() => Body is MessageView && ((MessageView)Body).StatusMessage == Text("UpdateSuccessful")));
            program.TapNavigationBar(false);
            Assert.True(program.WaitFor(() => Body is CalibrationsView && !Application.OpenForms.OfType<FormBusy>().Any(f => f.Visible), 30000), program.Ui(() => Body.GetType().Name));
            Assert.StartsWith("80", program.Ui(() => { speed.UpdateAttributes(default(DatapointAttributes)); return speed.Value; }));
        }

        // A device whose service pack is older than the plug-in's minimum bundle refuses the plug-in.
        [Fact]
        public void PluginNeedsItsBundle()
        {
            string data = Environment.GetEnvironmentVariable("DORVODOR_DEVICE_DATA");
            string device = File.ReadAllText(data);
            try
            {
                File.WriteAllText(data, device.Replace("ServicePack=4", "ServicePack=3"));
                EditEngineParameter(2);
                Assert.Equal(Text("NewerBundleRequired"), CloseMessage().Message);
                // The module ends the test it was told to quit: Home works again.
                Assert.True(program.WaitFor(() => RootWorkItem.Services.Get<IKeypadService>().HomeEnabled, 30000));
            }
            finally
            {
                File.WriteAllText(data, device);
            }
        }

        // Modules that share an evaluation's usage id count one use per connect.
        [Fact]
        public void EvaluationUseIsCountedOncePerConnect()
        {
            string file = Environment.GetEnvironmentVariable("DORVODOR_VEHICLE_FILE");
            string vehicle = File.ReadAllText(file);
            string store = File.ReadAllText(Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE"));
            try
            {
                WriteVehicle(file, vehicle.Replace("UsageCountModuleId=\"12001\"", "UsageCountModuleId=\"12000\"").Replace("UsageCountModuleId=\"12002\"", "UsageCountModuleId=\"12000\""));
                Connect("HeavyDutyScanAuto");
                Assert.Equal(3, Dorvodor.IQ.Platform.ActivationCodeDecoder.ActivationCodeManager.GetInstalledApplications().First(a => a.ApplicationId == 12000).UsageCount);
            }
            finally
            {
                WriteVehicle(file, vehicle);
                File.WriteAllText(Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE"), store);
            }
        }

        // The vehicle interface refuses the modules of an evaluation that is used up; the connect fails, no use is
        // counted, and the scan returns to Home disconnected.
        [Fact]
        public void UsedUpEvaluationIsRefused()
        {
            string file = Environment.GetEnvironmentVariable("DORVODOR_VEHICLE_FILE");
            string vehicle = File.ReadAllText(file);
            string storeFile = Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE");
            string store = File.ReadAllText(storeFile);
            try
            {
                WriteVehicle(file, vehicle.Replace("UsageCountModuleId=\"12001\"", "UsageCountModuleId=\"12000\"").Replace("UsageCountModuleId=\"12002\"", "UsageCountModuleId=\"12000\""));
                File.WriteAllText(storeFile, store.Replace("MaxUsageCount=\"5\" UsageCount=\"2\"", "MaxUsageCount=\"5\" UsageCount=\"5\""));
                Scan("HeavyDutyScanAuto");
                Assert.True(program.WaitFor(() => Body is HomeView, 30000), "not Home");
                Assert.Equal(ConnectionType.Disconnected, connection.ConnectionType);
                Assert.Equal(5, Dorvodor.IQ.Platform.ActivationCodeDecoder.ActivationCodeManager.GetInstalledApplications().First(a => a.ApplicationId == 12000).UsageCount);
            }
            finally
            {
                WriteVehicle(file, vehicle);
                File.WriteAllText(storeFile, store);
            }
        }

        // Run tests > engine tests > Cylinder Cutout: the module's prompts are answered, its progress shown and hidden.
        [Fact]
        public void TestRunsWithTheModulesPrompts()
        {
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("RunTests")));
            Assert.True(program.WaitFor(() => Body is ChangeSessionView));
            Module engine = Engine().Module;
            program.Ui(() => Raise(Body, "CategorySelected", new GenericEventArgs<Category>(engine.GetCategories(CategoryType.Test)[0])));
            Assert.True(program.WaitFor(() => Body is TestsView || Body is SafetyMessageView));
            // The safety notice comes once: OK leads on to the tests.
            if (program.Ui(() => Body is SafetyMessageView))
            {
                program.Ui(() => Find<PocketButton>(Body, "pocketButtonOK").PerformClick());
            }

            Assert.True(program.WaitFor(() => Body is TestsView));
            Datapoint cutout = engine.CreateDatapoint(300);
            program.Ui(() => Raise(Body, "ParameterItemSelected", new GenericEventArgs<ParameterItem>(new ParameterItem(cutout, true, true, true, true))));
            Assert.Equal("Engine running at idle?", CloseMessage().Message);
            Assert.Equal("Cylinder cutout test complete: all cylinders contribute.", CloseMessage().Message);
            Assert.True(program.WaitFor(() => !engine.RunningIOCommand));
        }

        // A vehicle application's text prompt (the parked regeneration's technician id) is answered and written back.
        [Fact]
        public void ModuleTextPromptIsAnswered()
        {
            Connect("HeavyDutyScanAuto");
            Module engine = Engine().Module;
            Datapoint regen = engine.GetDatapoint((Udi)20000);
            Assert.Equal(XvdsResult.HostSignallingNotSupported, engine.RunVehicleAppCommand(VehicleAppCommand.StartApp, new System.Text.StringBuilder("301")));
            TextInputDialog dialog = null;
            Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<TextInputDialog>().FirstOrDefault(f => f.Visible)) != null));
            Assert.Equal("Enter the technician id", program.Ui(() => dialog.Message));
            program.MainForm.BeginInvoke(new Action(() =>
            {
                dialog.UserInput = "T-17";
                Find<PocketButton>(dialog, "pocketButtonOk").PerformClick();
            }));
            Assert.True(program.WaitFor(() => { regen.UpdateAttributes(default(DatapointAttributes)); return regen.Value == "T-17"; }));
            Assert.True(program.WaitFor(() => !engine.RunningIOCommand, 20000));
        }

        public void Dispose()
        {
            program.Home();
            if (program.Ui(() => connection.ConnectionType == ConnectionType.Connected))
            {
                program.Ui(() => Tap(Body, Text("DisconnectVehicle")));
            }

            Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Disconnected && Body is HomeView));
        }

        private static Control Body
        {
            get { return (Control)CommonWorkspaces.Body.ActiveSmartPart; }
        }

        // Home > Connect vehicle > the scan menu item named by the Strings key; the scan view connects the vehicle and goes
        // on to Home by itself. Returns the scan view.
        private ScanView Connect(string scanItem)
        {
            ScanView scan = Scan(scanItem);
            Assert.True(program.WaitFor(() => connection.ConnectionType == ConnectionType.Connected && Body is HomeView), "not connected and Home: " + program.Ui(() => Body.GetType().Name + " " + connection.ConnectionType));
            return scan;
        }

        // Home > Connect vehicle > the scan menu item; the scan view it brings up.
        private ScanView Scan(string scanItem)
        {
            program.Ui(() => Tap(Body, Text("ConnectVehicle")));
            Assert.True(program.WaitFor(() => Body is ScanMenuView));
            return program.Ui(() =>
            {
                Tap(Body, Text(scanItem));
                return (ScanView)Body;
            });
        }

        // Home > Connect vehicle > LMT with its evaluation running (uses left): the choices in the example list's drop-downs,
        // OK, then the job; the licence store is put back and what the dialog wrote removed.
        private void Lmt(Action job, params string[] choices)
        {
            string storeFile = Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE");
            string store = File.ReadAllText(storeFile);
            string xvds = Dorvodor.IQ.Common.Paths.XvdsDirectory;
            try
            {
                File.WriteAllText(storeFile, store.Replace("MaxUsageCount=\"10\" UsageCount=\"10\"", "MaxUsageCount=\"10\" UsageCount=\"3\""));
                program.Ui(() => RootWorkItem.Services.Get<IActivationCodeManagerService>().UpdateInstalledApplicationsCache());
                program.Ui(() => Tap(Body, Text("ConnectVehicle")));
                Assert.True(program.WaitFor(() => Body is ScanMenuView));
                program.MainForm.BeginInvoke(new Action(() => Tap(Body, Text("LMT"))));
                LmtSelectionDialog dialog = null;
                Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<LmtSelectionDialog>().FirstOrDefault(f => f.Visible)) != null), "no LMT selection");
                foreach (string choice in choices)
                {
                    program.Ui(() =>
                    {
                        PocketComboBox list = dialog.Controls.OfType<PocketComboBox>().Last();
                        list.SelectedIndex = list.Items.Cast<PocketListItem>().ToList().FindIndex(i => i.Text == choice);
                    });
                }

                program.MainForm.BeginInvoke(new Action(() => Find<PocketButton>(dialog, "buttonOK").PerformClick()));
                job();
            }
            finally
            {
                File.WriteAllText(storeFile, store);
                program.Ui(() => RootWorkItem.Services.Get<IActivationCodeManagerService>().UpdateInstalledApplicationsCache());
                File.Delete(xvds + @"\OEM\cc000006\LMT_LAST.xml");
                File.Delete(xvds + @"\INI\AppConfig.ini");
            }
        }

        // Whether fault details' Clear button is visible and drawn on the screen where it sits.
        private static bool ClearDrawn()
        {
            PocketButton clear = Find<PocketButton>(Body, "pocketButtonClear");
            using (var shot = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(shot))
            {
                graphics.CopyFromScreen(clear.Parent.PointToScreen(new Point(clear.Left + 20, clear.Top + 10)), Point.Empty, shot.Size);
                return clear.Visible && shot.GetPixel(0, 0).ToArgb() != Color.White.ToArgb();
            }
        }

        // Faults: taps on the fault's group and row where closed, then on its "more" link, which opens its details.
        private void OpenFault(string description)
        {
            program.Ui(() =>
            {
                PocketTreeNode fault = TreeNodes(Find<PocketTreeView>(Body, "pocketTreeView1").Nodes).First(n => n.Tag is FaultCode && ((FaultCode)n.Tag).Description == description);
                foreach (PocketTreeNode node in new[] { fault.Parent, fault }.Where(n => !n.IsExpanded))
                {
                    TapNode(n => n == node);
                }

                TapNode(n => n == fault.Nodes[fault.Nodes.Count - 1]);
            });
            Assert.True(program.WaitFor(() => Body is FaultDetailsView));
        }

        // A tap on the middle of the first node of the body's tree that matches, as a finger gives it.
        private static void TapNode(Func<PocketTreeNode, bool> match)
        {
            PocketTreeView tree = Find<PocketTreeView>(Body, "pocketTreeView1");
            Rectangle bounds = TreeNodes(tree.Nodes).First(match).Bounds;
            var e = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
            {
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { e });
            }
        }

        private static System.Collections.Generic.IEnumerable<PocketTreeNode> TreeNodes(PocketTreeNodeCollection nodes)
        {
            return nodes.Cast<PocketTreeNode>().SelectMany(n => new[] { n }.Concat(TreeNodes(n.Nodes)));
        }

        // Chooses the drop-down's module with this name.
        private static void Choose(PocketComboBox modules, string name)
        {
            modules.SelectedItem = modules.Items.Cast<PocketListItem>().First(i => ((ModuleItem)i.Tag).Module.Name == name);
        }

        private ModuleItem Engine()
        {
            return RootWorkItem.Services.Get<ModuleService>().ModuleItems.First(m => m.Module.Name == "Engine");
        }

        // Raises a view's event as its control would.
        private static void Raise(object view, string name, params object[] arguments)
        {
            for (Type type = view.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) ?? type.GetField("n" + name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    Delegate handler = (Delegate)field.GetValue(view);
                    handler.DynamicInvoke(arguments.Length == 2 ? arguments : new[] { view, arguments[0] });
                    return;
                }
            }

            throw new MissingMemberException(view.GetType().Name, name);
        }

        private static int Nodes(object view, string node)
        {
            object tree = view.GetType().GetField(node, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            return ((System.Collections.ICollection)tree.GetType().GetProperty("Nodes").GetValue(tree)).Count;
        }

        // The texts of a tree view's nodes, all levels.
        private static string[] Tree(object view)
        {
            object tree = view.GetType().GetField("pocketTreeView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            return NodeTexts(tree).ToArray();
        }

        private static System.Collections.Generic.IEnumerable<string> NodeTexts(object parent)
        {
            foreach (object node in (System.Collections.IEnumerable)parent.GetType().GetProperty("Nodes").GetValue(parent))
            {
                yield return (string)node.GetType().GetProperty("Text").GetValue(node);
                foreach (string text in NodeTexts(node))
                {
                    yield return text;
                }
            }
        }

        // The open message box: its message and status line, then closed as its first button does.
        private MessageDialog CloseMessage()
        {
            MessageDialog dialog = null;
            Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault(f => f.Visible)) != null), "no message shown");
            program.MainForm.BeginInvoke(new Action(() => dialog.GetType().GetMethod("pocketButton1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog, EventArgs.Empty })));
            Assert.True(program.WaitFor(() => !dialog.Visible));
            return dialog;
        }

        // Ignition off, then on again.
        private static void CycleIgnition(string file, string vehicle)
        {
            WriteVehicle(file, vehicle.Replace("<Vehicle Ignition=\"on\"", "<Vehicle Ignition=\"off\""));
            WriteVehicle(file, vehicle);
        }

        // Writes the vehicle file and waits until the simulated vehicle, which follows it every half second, has read it.
        private static void WriteVehicle(string file, string vehicle)
        {
            File.WriteAllText(file, vehicle);
            Thread.Sleep(1500);
        }

        // Home > Parameters > the engine's first session > the parameter with this UDI, once the session is entered.
        private Datapoint EditEngineParameter(int udi)
        {
            PlacePlugin();
            Connect("HeavyDutyScanAuto");
            program.Ui(() => Tap(Body, Text("ViewChangeParameters")));
            Assert.True(program.WaitFor(() => Body is ChangeSessionView));
            Module engine = Engine().Module;
            program.Ui(() => Raise(Body, "CategorySelected", new GenericEventArgs<Category>(engine.GetCategories(CategoryType.Parameter)[0])));
            // The parameters can be tapped once the busy form of entering them is gone.
            Assert.True(program.WaitFor(() => Body is CalibrationsView && !Application.OpenForms.OfType<FormBusy>().Any(f => f.Visible)));
            Datapoint datapoint = engine.GetDatapoint((Udi)udi);
            program.Ui(() => Raise(Body, "ParameterItemSelected", new GenericEventArgs<ParameterItem>(new ParameterItem(datapoint, true, false, true, false))));
            return datapoint;
        }

        // PluginFinder.exe and the Tests folder as the program's build places them beside the program.
        private static void PlacePlugin()
        {
            string app = AppDomain.CurrentDomain.BaseDirectory;
            string main = app;
            while (!Directory.Exists(Path.Combine(main, "006_DorvodorPocketIQMain")))
            {
                main = Path.GetDirectoryName(main.TrimEnd(Path.DirectorySeparatorChar));
            }

            main = Path.Combine(main, "006_DorvodorPocketIQMain", "bin", "Release");
            File.Copy(Path.Combine(main, "PluginFinder.exe"), Path.Combine(app, "PluginFinder.exe"), true);
            Directory.CreateDirectory(Path.Combine(app, "Tests"));
            foreach (string dll in Directory.GetFiles(Path.Combine(main, "Tests"), "*.dll"))
            {
                File.Copy(dll, Path.Combine(app, "Tests", Path.GetFileName(dll)), true);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        private static string Text(string key)
        {
            Type strings = typeof(ConnectionService).Assembly.GetType("Dorvodor.PocketIQ.Main.Strings");
            return (string)strings.GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        private static PocketList List(Control view)
        {
            return (PocketList)view.GetType().GetField("pocketList1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        // A tap on the list item with this text.
        private static void Tap(Control view, string text)
        {
            PocketList list = List(view);
            list.SelectedItem = list.Items.Cast<PocketListItem>().First(i => i.Text == text);
            typeof(TouchList).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
        }
    }
}
