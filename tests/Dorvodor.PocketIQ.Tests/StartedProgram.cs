using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Main;
using Dorvodor.PocketIQ.Main.Views;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Xunit;
using Xunit.Abstractions;

// Mono's WinForms is not safe to drive from two test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Dorvodor.PocketIQ.Tests.ProgramFirst", "Dorvodor.PocketIQ.Tests")]

namespace Dorvodor.PocketIQ.Tests
{
    // The program's collection runs first: tests that make controls on the runner's pool threads leave
    // WinForms' synchronization context on them, where a background worker the program starts later
    // would post its completion to no message loop.
    public class ProgramFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.Contains("Program") ? 0 : 1);
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<StartedProgram>
    {
    }

    // The program as its start joins it (Program.Start, then MainForm on its own UI thread), with the
    // stand-ins pointed at this run's copies of the example data and at the stand-in server.
    public class StartedProgram : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "dorvodor-tests-" + Guid.NewGuid().ToString("N"));
        public MainForm MainForm { get; private set; }
        private readonly Thread ui;

        public StartedProgram()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            Directory.CreateDirectory(Path.Combine(Data, "printer"));
            File.Copy(Path.Combine(root, "stubs/Dorvodor.IQ.Platform.ActivationCodeDecoder/Licences.xml"), Path.Combine(Data, "Licences.xml"));
            File.Copy(Path.Combine(root, "stubs/Dorvodor.IQ.Platform/DeviceData.ini"), Path.Combine(Data, "DeviceData.ini"));
            File.Copy(Path.Combine(root, "stubs/Dorvodor.IQ.Xvds/ExampleVehicle.xml"), Path.Combine(Data, "ExampleVehicle.xml"));
            // The NetSupport client stand-ins, placed where remote access looks for them when missing, as ./start does.
            string client = Path.Combine(Paths.RootDirectory, "NetSupportManager");
            string configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Name;
            Directory.CreateDirectory(client);
            foreach (string file in new[] { "client32.ini", "client32/bin/" + configuration + "/client32.exe", "cksini/bin/" + configuration + "/cksini.exe", "clunload/bin/" + configuration + "/clunload.exe" })
            {
                if (!File.Exists(Path.Combine(client, Path.GetFileName(file))))
                {
                    File.Copy(Path.Combine(root, "stubs/NetSupportManager", file), Path.Combine(client, Path.GetFileName(file)));
                }
            }
            // The vehicle link's folders, and the example LMT vehicle list when missing, as ./start places them.
            string lmt = Path.Combine(Paths.XvdsDirectory, "OEM", "cc000006");
            Directory.CreateDirectory(Path.Combine(Paths.XvdsDirectory, "INI"));
            Directory.CreateDirectory(lmt);
            if (!File.Exists(Path.Combine(lmt, "LMTCFG.xml")))
            {
                File.Copy(Path.Combine(root, "stubs/Dorvodor.IQ.Xvds/LMTCFG.xml"), Path.Combine(lmt, "LMTCFG.xml"));
            }
            Environment.SetEnvironmentVariable("DORVODOR_URS_ADDRESS", new UrsServerFixture().Address);
            Environment.SetEnvironmentVariable("DORVODOR_LICENCE_STORE", Path.Combine(Data, "Licences.xml"));
            Environment.SetEnvironmentVariable("DORVODOR_DEVICE_DATA", Path.Combine(Data, "DeviceData.ini"));
            Environment.SetEnvironmentVariable("DORVODOR_VEHICLE_FILE", Path.Combine(Data, "ExampleVehicle.xml"));
            Environment.SetEnvironmentVariable("DORVODOR_PRINTER_DIR", Path.Combine(Data, "printer"));

            var shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                MainForm = Program.Start();
                MainForm.Shown += (s, e) => shown.Set();
                Application.Run(MainForm);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(30000), "MainForm was not shown");
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)MainForm.Invoke(function);
        }

        public void Ui(Action action)
        {
            MainForm.Invoke(action);
        }

        // A tap on the navigation bar, as a finger gives it: its left half is Home, its right half Back.
        public void TapNavigationBar(bool home)
        {
            Ui(() =>
            {
                Control bar = (Control)CommonWorkspaces.Navigation.ActiveSmartPart;
                var e = new MouseEventArgs(MouseButtons.Left, 1, home ? bar.Width / 4 : bar.Width * 3 / 4, bar.Height / 2, 0);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                {
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { e });
                }
            });
        }

        // Home tapped, then Home is up.
        public void Home()
        {
            TapNavigationBar(true);
            Assert.True(WaitFor(() => CommonWorkspaces.Body.ActiveSmartPart is HomeView), "not Home: " + Ui(() => CommonWorkspaces.Body.ActiveSmartPart.GetType().Name));
        }

        // Waits until the condition, read on the UI thread, holds.
        public bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            for (int waited = 0; waited < milliseconds; waited += 50)
            {
                if (Ui(condition))
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        public void Dispose()
        {
            Ui(() => MainForm.Close());
            ui.Join(10000);
            try
            {
                Directory.Delete(Data, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
