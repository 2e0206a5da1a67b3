/*
 * Runs the admin device-settings screens of the started program as a user would, one test per job,
 * all sharing the program fixture of the Program collection. Each test taps list items by their
 * resource text, starting from Home (Open, Tap). It then sets view properties or private controls
 * found by reflection (Field, Click, Raise) and checks the services or settings the screen
 * changed. Work on controls goes through program.Ui, and waits go through program.WaitFor. Message
 * boxes are answered by Answer from this thread while the UI thread shows them. Tests put back in
 * finally blocks what they change and return Home, since the next test starts from the same
 * program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Dorvodor.IQ.Common;
using Dorvodor.CE.Net.CM;
using Dorvodor.CE.Net.CM.Enumerations;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Views;
using OpenNETCF.IoC;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // The device-settings jobs, each run from Admin as a user runs it.
    [Collection("Program")]
    public class JobsSettingsTests
    {
        /// <summary>
        /// Shared started program: state left by one test is what the next one sees.
        /// </summary>
        private readonly StartedProgram program;

        public JobsSettingsTests(StartedProgram program)
        {
            this.program = program;
            // The start's first device-status refresh may put up the one-time account prompt: let it come first.
            var status = RootWorkItem.Services.Get<IDeviceStatusService>();
            // Waits up to 30 seconds. The >= comparison relies on the order of RefreshState
            // values, so any state from Completed on counts as done.
            Assert.True(program.WaitFor(() => status.RefreshState >= RefreshState.Completed, 30000));
            Thread.Sleep(500);
            program.Home();
        }

        // The date and time screens set the device clock and go back; an invalid date gets the program's message.
        [Fact]
        public void SetDateAndTime()
        {
            try
            {
                Open(true, "Admin", "AdminDateTime", "Date");
                // Today's month and day are kept so the valid apply below leaves the clock on the
                // current date.
                int[] today = program.Ui(() => new[] { ((DateView)Body).Month, ((DateView)Body).Day });
                program.Ui(() =>
                {
                    ((DateView)Body).Month = 4;
                    ((DateView)Body).Day = 31;
                    // April has 30 days, so 4/31 must be refused with the program's invalid-date
                    // message while the date screen stays open.
                    Click(Body, "pocketButtonApply");
                });
                Assert.Equal(Text("ScreenDateInvalid"), program.Ui(() => Field<Control>(Body, "pocketLabelMessage").Text));
                program.Ui(() =>
                {
                    ((DateView)Body).Month = today[0];
                    ((DateView)Body).Day = today[1];
                    Click(Body, "pocketButtonApply");
                });
                // A valid date is applied, and the screen returns to the date-and-time menu.
                Assert.True(program.Ui(() => Body is DateTimeView));
                Open(false, "Time");
                // The time screen is applied unchanged, and it too returns to the menu.
                program.Ui(() => Click(Body, "pocketButtonApply"));
                Assert.True(program.Ui(() => Body is DateTimeView));
            }
            finally
            {
                program.Home();
            }
        }

        // On a new device whose own zone (Etc/UTC) is not listed, the zone shown saves; a zone whose system name
        // other zones share ("+03") is then saved, shows on the menu, and is the program's local time.
        [Fact]
        public void SetTimeZone()
        {
            // The machine's TZ is kept for the finally block; if it was unset, NewDevice gets
            // null, which removes the variable.
            string machineZone = Environment.GetEnvironmentVariable("TZ");
            try
            {
                NewDevice("Etc/UTC");
                // The starting zone must be absent from the list, so the save below exercises the
                // unlisted case.
                Assert.DoesNotContain(TimeZoneData.TimeZones, z => z.DisplayName.EndsWith(" Etc/UTC"));
                Open(true, "Admin", "AdminDateTime", "TimeZone");
                program.Ui(() => Click(Body, "buttonSave"));
                Assert.True(program.Ui(() => Body is DateTimeView));
                // What is saved for Etc/UTC is a listed zone with a zero offset.
                Assert.StartsWith("(UTC+00:00) ", TimeZoneData.GetTimeZone().DisplayName);
                string chosen = TimeZoneData.TimeZones.Single(z => z.DisplayName.EndsWith(" Asia/Riyadh")).DisplayName;
                Open(false, "TimeZone", chosen);
                DateTime riyadh = DateTime.UtcNow.AddHours(3);
                program.Ui(() => Click(Body, "buttonSave"));
                Assert.Equal(chosen, TimeZoneData.GetTimeZone().DisplayName);
                Assert.Equal(chosen, SubText("TimeZone"));
                // Asia/Riyadh is UTC+3 without daylight saving, so its time is UTC plus three
                // hours. That time is taken before the save and again here, and either is
                // accepted, so a minute boundary crossed while saving does not fail the check.
                Assert.Contains(SubText("Time"), new[] { riyadh.ToShortTimeString(), DateTime.UtcNow.AddHours(3).ToShortTimeString() });
            }
            finally
            {
                // Restores the machine's zone and deletes the kept one, so the next test sees no
                // zone saved.
                NewDevice(machineZone);
                program.Home();
            }
        }

        // The network screen shows the associated Wi-Fi network; picking an open network in range connects to it.
        [Fact]
        public void ConnectToWiFiNetwork()
        {
            var accessPoints = RootWorkItem.Services.Get<IAccessPointService>();
            try
            {
                Open(true, "Admin", "AdminManageConnections", "Network");
                // At start the device is associated with Workshop, which the Wireless item shows
                // as its subtext.
                Assert.True(program.WaitFor(() => Items(Body).OfType<PocketListItem>().Any(i => i.Text == Text("Wireless") && i.SubText == "Workshop")));
                Open(false, "Wireless", "SelectWirelessNetwork");
                // The connected network comes first, then those in range.
                Assert.True(program.WaitFor(() => string.Join("|", Items(Body).Select(i => i.Text)).StartsWith("Workshop|Yard|Office-Guest|")));
                Open(false, "Office-Guest");
                // The same button connects a network that is not connected and, further down,
                // forgets a stored one.
                program.Ui(() => Click(Body, "pocketButtonConnectOrForget"));
                Assert.True(program.WaitFor(() => Body is WirelessNetworksView));
                Assert.Equal(CM_CONNECTION_STATE.CONNECTED, accessPoints.GetConnectionDetails("Office-Guest").State);
                // The added network's notice and the connect both return to the list: let the later one land first.
                Thread.Sleep(1000);
                // The chosen network is the one connected: listed first, and the associated one.
                Assert.True(program.WaitFor(() => string.Join("|", Items(Body).Select(i => i.Text)).StartsWith("Office-Guest|Yard|Workshop|")));
                Assert.Equal("Office-Guest", accessPoints.AssociatedNetwork);
                // A network the device had stored before the start can be forgotten.
                Open(false, "Workshop");
                program.Ui(() => Click(Body, "pocketButtonConnectOrForget"));
                Assert.True(program.WaitFor(() => Body is WirelessNetworksView));
                // Forgetting removes Workshop from the preferred networks; the finally block adds
                // it back.
                Assert.DoesNotContain("Workshop", accessPoints.PreferredNetworks);
            }
            finally
            {
                // Puts the start state back: Office-Guest is forgotten, and Workshop is stored
                // again with WPA2-PSK and CCMP and then acquired.
                accessPoints.ForgetNetwork("Office-Guest");
                accessPoints.AddNetwork("Workshop", NativeWifi.Wlan.Dot11AuthAlgorithm.RSNA_PSK, NativeWifi.Wlan.Dot11CipherAlgorithm.CCMP, "workshop key", 0, false);
                accessPoints.AcquireNetwork("Workshop");
                program.Home();
            }
        }

        // A hidden network entered by hand (WPA2-PSK) is added to the device's networks.
        [Fact]
        public void AddHiddenWiFiNetwork()
        {
            var accessPoints = RootWorkItem.Services.Get<IAccessPointService>();
            try
            {
                Open(true, "Admin", "AdminManageConnections", "Network", "Wireless", "SelectWirelessNetwork", "AddWirelessNetwork");
                program.Ui(() =>
                {
                    var view = (AddWirelessNetworkView)Body;
                    view.NetworkName = "Back-Office";
                    // Five characters is below the eight-character minimum of a WPA-PSK
                    // passphrase, so connect is refused with the encryption-type message and the
                    // view stays open.
                    view.Password = "short";
                    view.Hidden = true;
                    Click(view, "pocketButtonConnect");
                });
                Assert.Equal(Text("PasswordInvalidForEncryptionType"), program.Ui(() => ((AddWirelessNetworkView)Body).ConnectionResult));
                program.Ui(() => ((AddWirelessNetworkView)Body).Password = "long enough key");
                // A fifteen-character key passes, and the view returns to the network list.
                program.Ui(() => Click(Body, "pocketButtonConnect"));
                Assert.True(program.WaitFor(() => Body is WirelessNetworksView));
                Assert.Contains("Back-Office", accessPoints.PreferredNetworks);
                // The Connection Manager's stored configuration shows whether the network was
                // saved as hidden.
                using (var session = new ConnectionManagerSession())
                {
                    Assert.Contains("<nonBroadcast>true</nonBroadcast>", session.GetConnectionConfiguration("Back-Office").WiFiSpecificInfo.DevConfigXml);
                }
            }
            finally
            {
                accessPoints.ForgetNetwork("Back-Office");
                program.Home();
            }
        }

        // Static IP settings entered for the Wi-Fi adapter are applied to it and shown again; DHCP clears them.
        [Fact]
        public void ConfigureWiFiAdapterIPSettings()
        {
            var adapter = RootWorkItem.Services.Get<INetworkAdapterService>().WirelessAdapter;
            try
            {
                Open(true, "Admin", "AdminManageConnections", "Network", "Wireless", "ConfigureIPSettings");
                program.Ui(() =>
                {
                    var view = (ConfigureAdapterView)Body;
                    // Reached through Wireless, the adapter view is for the wireless adapter.
                    Assert.True(view.IsWireless);
                    view.IsDhcpEnabled = false;
                    view.Address = "192.168.10.50";
                    view.SubnetMask = "255.255.255.0";
                    view.Gateway = "192.168.10.1";
                    view.PrimaryDns = "192.168.10.1";
                    // Next applies the settings and returns to the wireless options.
                    Click(view, "pocketButtonNext");
                });
                Assert.True(program.Ui(() => Body is WirelessOptionsView));
                // The four values are joined so one assertion shows everything the adapter now
                // reports.
                Assert.Equal("192.168.10.50 255.255.255.0 192.168.10.1 192.168.10.1", string.Join(" ", adapter.CurrentIpAddress, adapter.CurrentSubnetMask, adapter.DefaultGateway, adapter.DnsServer));
                // Reopening the screen reads the settings back from the adapter.
                Open(false, "ConfigureIPSettings");
                Assert.Equal("192.168.10.50", program.Ui(() => ((ConfigureAdapterView)Body).Address));
                Assert.False(program.Ui(() => ((ConfigureAdapterView)Body).IsDhcpEnabled));
                program.Ui(() =>
                {
                    ((ConfigureAdapterView)Body).IsDhcpEnabled = true;
                    Click(Body, "pocketButtonNext");
                });
                Assert.True(adapter.DhcpEnabled);
                // Turning DHCP back on drops the static settings, so the subnet mask reads as
                // null.
                Assert.Null(adapter.CurrentSubnetMask);
            }
            finally
            {
                // Leaves the adapter on DHCP whatever point the test reached.
                adapter.DhcpEnabled = true;
                program.Home();
            }
        }

        // A proxy entered on the proxy screen is saved, and the network screen's internet check goes through it.
        [Fact]
        public void ConfigureWebProxy()
        {
            // The proxy in use before the test; the finally block puts it back through the proxy
            // screen.
            WebProxy before = PocketIQProxy.GetProxy();
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
            try
            {
                Open(true, "Admin", "AdminManageConnections", "Network", "Proxy");
                program.Ui(() =>
                {
                    Field<RadioButton>(Body, "radioButtonManual").Checked = true;
                    Field<Control>(Body, "textBoxExServer").Text = "127.0.0.1";
                    Field<Control>(Body, "textBoxExPort").Text = port.ToString();
                    Click(Body, "pocketButtonOk");
                });
                Assert.True(program.Ui(() => Body is NetworkView));
                Assert.Equal(new Uri("http://127.0.0.1:" + port + "/"), PocketIQProxy.Address);
                Assert.Contains(Requests(proxy, 15000), line => line.StartsWith("GET http://www.google.com/ "));
                // The empty 200 is enough for the check to show Connected.
                Assert.True(program.WaitFor(() => Field<Control>(Body, "pocketLabelInternetConnectionStatus").Text == Text("Connected")));
            }
            finally
            {
                proxy.Stop();
                Open(false, "Proxy");
                // The old proxy is shown on the screen and saved with OK, the same way the test
                // entered its own.
                program.Ui(() =>
                {
                    ((ConfigureProxyView)Body).DisplayProxy(before);
                    Click(Body, "pocketButtonOk");
                });
                program.Home();
            }
        }

        // A network printer is added and prints its test page, edited, and deleted; a USB printer is added.
        [Fact]
        public void ManagePrinters()
        {
            var printers = RootWorkItem.Services.Get<IPrinterSettings>();
            // A copy of the list, used both to restore it and to tell which printers the test
            // added.
            var before = printers.Printers.ToList();
            try
            {
                Open(true, "Admin", "AdminManageConnections", "Printers", "AddNetworkPrinter");
                program.Ui(() =>
                {
                    Field<Control>(Body, "textBoxExPrinterName").Text = "Bay 3";
                    Field<Control>(Body, "textBoxExNetworkPath").Text = @"\\workshop\bay3";
                });
                // The first button answers the install message. The test-page message then shows
                // and is answered by an Answer call with no action.
                Assert.Equal(Text("PrinterInstallSucceeded"), Answer(() => Click(Body, "pocketButtonOk")));
                Assert.Equal(Text("TestPageSent"), Answer(() => { }));
                // The test page is taken to be the last file, by name, in the printer directory of
                // the program's data folder.
                string page = File.ReadAllText(Directory.GetFiles(Path.Combine(program.Data, "printer")).OrderBy(p => p).Last());
                Assert.Contains("Name: Bay 3", page);
                Assert.Contains(@"Location: \\workshop\bay3", page);
                Assert.True(program.WaitFor(() => Body is PrintersView));

                Open(false, "Bay 3");
                // Opening an existing printer shows the same form with its OK button.
                Assert.True(program.Ui(() => Field<Control>(Body, "pocketButtonOk").Visible));
                program.Ui(() => Field<Control>(Body, "textBoxExPrinterName").Text = "Bay 4");
                // This message is answered with the dialog's second button rather than the first.
                Assert.Equal(Text("PrinterInstallSucceeded"), Answer(() => Click(Body, "pocketButtonOk"), false));
                Assert.True(program.WaitFor(() => Body is PrintersView));
                Open(false, "AddUsbPrinter");
                program.Ui(() => Field<Control>(Body, "textBoxExPrinterName").Text = "Van");
                Answer(() => Click(Body, "pocketButtonOk"), false);
                Assert.True(program.WaitFor(() => Body is PrintersView));
                Open(false, "Bay 4");
                program.Ui(() => Click(Body, "pocketButtonDelete"));
                // Except leaves only printers that were not there before. Bay 4 was deleted, so
                // just Van on port 18 remains.
                Assert.Equal(new[] { "Van:18" }, printers.Printers.Except(before).Select(p => p.Name + ":" + p.Port));
            }
            finally
            {
                // Restores the list in place and saves it, which undoes adds, edits and deletes
                // alike.
                printers.Printers.Clear();
                printers.Printers.AddRange(before);
                printers.Save();
                program.Home();
            }
        }

        // Picking a printer on the default-printer screen moves the default to it.
        [Fact]
        public void SetDefaultPrinter()
        {
            var printers = RootWorkItem.Services.Get<IPrinterSettings>();
            var before = printers.Printers.ToList();
            try
            {
                // Front desk is made default only if no printer was, so some printer is default
                // before Van is picked. The check below then shows that the default moved rather
                // than a second one being added.
                printers.Printers.Add(new Printer { Name = "Front desk", Port = 10, Location = @"\\office\desk", IsDefault = !before.Any(p => p.IsDefault) });
                printers.Printers.Add(new Printer { Name = "Van", Port = 18 });
                Open(true, "Admin", "AdminManageConnections", "Printers", "SetDefaultPrinter");
                // Tapping a printer on this screen sets it as default and returns to the printers
                // list.
                Open(false, "Van");
                Assert.True(program.Ui(() => Body is PrintersView));
                Assert.Equal(new[] { "Van" }, printers.Printers.Where(p => p.IsDefault).Select(p => p.Name));
            }
            finally
            {
                printers.Printers.Clear();
                printers.Printers.AddRange(before);
                printers.Save();
                program.Home();
            }
        }

        // Choosing a language saves it and says so.
        [Fact]
        public void SelectLanguage()
        {
            string language = Settings.Language;
            try
            {
                // French is set first, so choosing English is a real change whose saved value can
                // be told apart.
                Settings.Language = "fr-CA";
                Open(true, "Admin", "ConfigurePocketIQ", "Language");
                // The confirmation is the resource text with the chosen language's name formatted
                // into it.
                Assert.Equal(string.Format(Text("LanguageSelected"), "English"), Answer(() => Tap(Body, "English")));
                Assert.Equal("en-US", Settings.Language);
                Assert.True(program.WaitFor(() => Body is ConfigureView));
            }
            finally
            {
                Settings.Language = language;
                Settings.Save();
                // The resource manager's culture is set back along with the setting, so the
                // program's texts follow the restored language.
                CustomResourceManager.Instance.Culture = CustomResourceManager.Instance.GetCulture(language);
                program.Home();
            }
        }

        // Choosing Metric saves the units setting.
        [Fact]
        public void SelectUnits()
        {
            // Nullable: when no units were chosen this is null, and it is restored as null.
            UnitOfMeasure? units = Settings.Units;
            try
            {
                Open(true, "Admin", "ConfigurePocketIQ", "Units");
                program.Ui(() =>
                {
                    ((UnitsView)Body).Units = UnitOfMeasure.Metric;
                    Click(Body, "pocketButtonSave");
                });
                Assert.Equal(UnitOfMeasure.Metric, Settings.Units);
                Assert.True(program.Ui(() => Body is ConfigureView));
            }
            finally
            {
                Settings.Units = units;
                Settings.Save();
                program.Home();
            }
        }

        // Brightness levels set on battery and on AC are what the screen reads back when opened again, and what
        // a new driver reads in the next run.
        [Fact]
        public void SetScreenBrightness()
        {
            // Stays null if the screen was never reached, so the finally block only restores
            // levels it actually read.
            int[] before = null;
            try
            {
                Open(true, "Admin", "ConfigurePocketIQ", "ScreenBrightness");
                before = program.Ui(() => Brightness(Body));
                // Sets battery to 120 and AC to 200 and raises both change events, as the sliders
                // would.
                program.Ui(() => Brightness(Body, 120, 200));
                // Leaves the screen through the navigation bar, so reopening it reads the levels
                // again.
                program.TapNavigationBar(false);
                Open(false, "ScreenBrightness");
                Assert.Equal(new[] { 120, 200 }, program.Ui(() => Brightness(Body)));
                // A second application domain opens the driver anew and must read the same two
                // levels.
                Assert.Equal("120 200", BacklightInNextRun());
            }
            finally
            {
                if (before != null)
                {
                    program.Ui(() => Brightness(Body, before[0], before[1]));
                }
                program.Home();
            }
        }

        // Answers, as a proxy that reaches everything, the requests sent to it until one is for the internet or the time is up;
        // returns their request lines.
        private static List<string> Requests(TcpListener proxy, int milliseconds)
        {
            var lines = new List<string>();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!lines.Any(l => l.Contains("www.google.com")))
            {
                var accept = proxy.AcceptTcpClientAsync();
                // The wait is whatever is left of the total, never below 0. A negative timeout
                // other than -1 makes Task.Wait throw, and -1 would wait forever.
                if (!accept.Wait(Math.Max(0, milliseconds - (int)watch.ElapsedMilliseconds)))
                {
                    break;
                }
                using (TcpClient client = accept.Result)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    lines.Add(reader.ReadLine());
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    // An empty 200 with Connection: close, so the client reads no body and does
                    // not reuse the connection.
                    byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                }
            }
            return lines;
        }

        // Sets the battery and AC levels as the sliders do, or reads them when no level is given.
        private static int[] Brightness(Control body, params int[] levels)
        {
            var view = (ScreenBrightnessView)body;
            // Two levels means battery then AC. Both change events are raised by hand once both
            // values are set, as the sliders' moves would raise them.
            if (levels.Length == 2)
            {
                view.BatteryBacklightLevel = levels[0];
                view.ACBacklightLevel = levels[1];
                Raise(view, "BatteryBacklightLevelChanged");
                Raise(view, "ACBacklightLevelChanged");
            }
            return new[] { view.BatteryBacklightLevel, view.ACBacklightLevel };
        }

        // Forgets the zone kept and makes the given zone (none: the machine's) this program's own, as on a new device.
        private static void NewDevice(string zone)
        {
            // CreateSubKey opens HKLM\Time or creates it. DeleteValue with false does nothing when
            // no zone value is stored.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Time"))
            {
                key.DeleteValue("TimeZone", false);
            }
            // A null zone removes TZ, so the machine's own zone applies.
            Environment.SetEnvironmentVariable("TZ", zone);
            // TimeZoneInfo caches the local zone; clearing the cache makes the next read use the
            // new TZ.
            TimeZoneInfo.ClearCachedData();
        }

        private string SubText(string item)
        {
            // Single fails the test unless exactly one item has that text.
            return program.Ui(() => Items(Body).OfType<PocketListItem>().Single(i => i.Text == Text(item)).SubText);
        }

        // The backlight levels (battery, AC) that a new driver reads in the next run (a second application domain).
        private static string BacklightInNextRun()
        {
            // The new domain gets the same setup, so it loads the same assemblies but shares none
            // of this domain's statics or open driver handle.
            AppDomain run = AppDomain.CreateDomain("next run", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs the static Read in that domain. Its result comes back through
                // the domain's data slot, because the two domains share no objects.
                run.DoCallBack(Backlight.Read);
                return (string)run.GetData("backlight");
            }
            finally
            {
                // Unloading releases the second domain and the driver handle it opened.
                AppDomain.Unload(run);
            }
        }

        // The BKL1: driver as the screen brightness screen opens it.
        private class Backlight : OpenNETCF.IO.StreamInterfaceDriver
        {
            private Backlight() : base("BKL1:")
            {
                // Opened read-write with read-write sharing, which lets other handles to the
                // driver stay open alongside this one.
                Open(FileAccess.ReadWrite, FileShare.ReadWrite);
            }

            public static void Read()
            {
                var levels = new Levels();
                int read;
                // Fills Levels from the driver.
                new Backlight().DeviceIoControl(18023432, ref levels, out read);
                // Battery comes first and AC second, the order Brightness uses, so the result
                // compares to "120 200".
                AppDomain.CurrentDomain.SetData("backlight", levels.Battery + " " + levels.ExPower);
            }

            private struct Levels
            {
                /// <summary>
                /// Field order is the layout the driver fills; only Battery and ExPower are read
                /// from it.
                /// </summary>
                public int ExPower, ExPowerEnabled, Battery, BatteryEnabled;
            }
        }

        private static Control Body
        {
            // The screen now shown in the Body workspace.
            get { return (Control)CommonWorkspaces.Body.ActiveSmartPart; }
        }

        // From Home when asked, taps the named items in turn.
        private void Open(bool fromHome, params string[] items)
        {
            if (fromHome)
            {
                program.Home();
            }
            foreach (string item in items)
            {
                // A resource key gives its text. A name that is not a key, such as a network or
                // printer name, is used as the text itself.
                string text = Text(item) ?? item;
                // Waits for the item to appear; on timeout the failure names the screen it was
                // missing from.
                Assert.True(program.WaitFor(() => Items(Body).Any(i => i.Text == text)), item + " not on " + program.Ui(() => Body.Name));
                program.Ui(() => Tap(Body, text));
            }
        }

        private static string Text(string key)
        {
            // The strings are non-public static properties of the Strings class in the main
            // assembly; a key with no such property gives null.
            PropertyInfo text = typeof(MainForm).Assembly.GetType("Dorvodor.PocketIQ.Main.Strings").GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic);
            return text == null ? null : (string)text.GetValue(null);
        }

        private static T Field<T>(object owner, string name)
        {
            // Walks the base types because GetField does not return private fields declared on a
            // base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        private static TouchList List(Control view)
        {
            // Searches depth-first in child order. A child that is a TouchList is taken as it is;
            // otherwise its own children are searched. The first visible list found wins.
            return view.Controls.Cast<Control>().Select(c => c as TouchList ?? List(c)).FirstOrDefault(l => l != null && l.Visible);
        }

        private static TouchListItem[] Items(Control view)
        {
            // Gives an empty array when the screen has no visible list yet, so WaitFor predicates
            // can poll before the list appears.
            return List(view) == null ? new TouchListItem[0] : List(view).BaseItems.ToArray();
        }

        // Taps the list item with the given text: selects it and raises the list's ItemActivate.
        private static void Tap(Control view, string text)
        {
            TouchList list = List(view);
            // FindIndex gives -1 for a missing text, and the assertion then fails with that text.
            list.SelectedIndex = list.BaseItems.ToList().FindIndex(i => i.Text == text);
            Assert.True(list.SelectedIndex >= 0, text);
            // OnItemActivate is protected; calling it raises ItemActivate as a real tap would.
            typeof(TouchList).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Reads an event's backing delegate field and invokes it with the view as sender.
        /// </summary>
        private static void Raise(object view, string name)
        {
            ((EventHandler)Field<Delegate>(view, name)).Invoke(view, EventArgs.Empty);
        }

        private static void Click(Control view, string button)
        {
            // Calls the protected OnClick of the named button field, which raises that button's
            // Click handlers.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Control>(view, button), new object[] { EventArgs.Empty });
        }

        // Does the action on the UI thread, answers the message box it opens and returns its text.
        private string Answer(Action action, bool first = true)
        {
            // The action is posted rather than run through program.Ui, so this thread can go on to
            // find and answer the message while the action is still showing it.
            program.MainForm.BeginInvoke(action);
            MessageDialog dialog = null;
            // The predicate stores the visible dialog it finds.
            Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault(d => d.Visible)) != null), "no message shown");
            // Message and status message are joined and trimmed, so a message with only one of
            // them compares as that text alone.
            Func<string> shown = () => (dialog.Message + " " + dialog.StatusMessage).Trim();
            string text = program.Ui(shown);
            // The button is clicked on the dialog's own thread: pocketButton1 when first is true,
            // pocketButton2 otherwise.
            dialog.BeginInvoke(new Action(() => Click(dialog, first ? "pocketButton1" : "pocketButton2")));
            // The service reuses one dialog: the next message may show in it at once.
            Assert.True(program.WaitFor(() => !dialog.Visible || shown() != text));
            return text;
        }
    }
}
