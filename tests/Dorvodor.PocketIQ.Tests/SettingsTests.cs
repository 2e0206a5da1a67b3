/*
 * Saves and reloads four kinds of settings: the static Settings, OwnerSettings, PrinterSettings
 * and PocketIQProxy. The tests check that values survive a save and a fresh load. They also check
 * that missing, partly invalid or unreadable files give defaults. The constructor and Dispose both
 * delete the settings files from Paths.ApplicationDirectory, and Dispose then reloads Settings so
 * its static values go back to what an empty folder gives. The proxy test reads the saved proxy in
 * a second AppDomain, whose callback stores its result with SetData for this domain to read back
 * with GetData.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Common;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // Each test starts and ends without the settings files in the program's folder.
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The file names deleted before and after each test; File.Delete does nothing for a file
        /// that is not there, so a clean folder causes no error.
        /// </summary>
        private static readonly string[] Files = { "Settings.xml", "Owner.xml", "Printers.xml", "Proxy.xml" };

        public SettingsTests()
        {
            DeleteFiles();
        }

        public void Dispose()
        {
            DeleteFiles();
            // Loading with no files present resets the static Settings to defaults, so values set
            // by one test do not carry into later ones.
            Settings.Load();
        }

        private static void DeleteFiles()
        {
            foreach (string name in Files)
            {
                File.Delete(Path.Combine(Paths.ApplicationDirectory, name));
            }
        }

        private static void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(Paths.ApplicationDirectory, name), text);
        }

        [Fact]
        public void SettingsKeepTheirValuesAcrossRuns()
        {
            DateTime shown = new DateTime(2023, 5, 17, 9, 30, 15, DateTimeKind.Local);
            // Settings is static, so Save writes whatever values are current, and a later Load
            // overwrites anything set after the save.
            Settings.Language = "de-DE";
            Settings.Units = UnitOfMeasure.Metric;
            Settings.MigrateToUrs = true;
            Settings.MigrateToUrsDisplayedDateTime = shown;
            Settings.UpdateZone = "EU";
            Settings.Save();

            // These changes are never saved, so Load must replace them with the saved values.
            Settings.Language = "fr-FR";
            Settings.Units = null;
            Settings.Load();
            Assert.Equal("de-DE", Settings.Language);
            Assert.Equal(UnitOfMeasure.Metric, Settings.Units);
            Assert.True(Settings.MigrateToUrs);
            Assert.Equal(shown, Settings.MigrateToUrsDisplayedDateTime);
            Assert.Equal("EU", Settings.UpdateZone);

            // Units not chosen yet stays unchosen after a save, so the units screen is offered again.
            Settings.Units = null;
            // A null UpdateZone also comes back from the round trip as null.
            Settings.UpdateZone = null;
            Settings.Save();
            Settings.Load();
            Assert.Null(Settings.Units);
            Assert.Null(Settings.UpdateZone);
        }

        [Fact]
        public void SettingsFallBackToDefaultsWhenMissingOrUnreadable()
        {
            // With no Settings.xml, Load gives en-US, no units, no migration and
            // DateTime.MinValue.
            Settings.Load();
            Assert.Equal("en-US", Settings.Language);
            Assert.Null(Settings.Units);
            Assert.False(Settings.MigrateToUrs);
            Assert.Equal(DateTime.MinValue, Settings.MigrateToUrsDisplayedDateTime);

            // Values that do not parse fall back one by one: an unknown unit leaves Units null and
            // a non-boolean leaves MigrateToUrs false, while the valid Language in the same file
            // is still taken.
            Write("Settings.xml", "<Settings><Units>Furlongs</Units><MigrateToUrs>maybe</MigrateToUrs><Language>sv-SE</Language></Settings>");
            Settings.Load();
            Assert.Null(Settings.Units);
            Assert.False(Settings.MigrateToUrs);
            Assert.Equal("sv-SE", Settings.Language);

            // A file that is not XML is ignored as a whole, which gives the default language
            // again.
            Write("Settings.xml", "not xml at all");
            Settings.Load();
            Assert.Equal("en-US", Settings.Language);
        }

        [Fact]
        public void OwnerIsReadBackByAFreshLoad()
        {
            // Even without Owner.xml, Owner is an empty object rather than null.
            Assert.NotNull(new OwnerSettings().Owner);

            // The values are read through a new instance after Save, so they must come back from
            // what was saved.
            IOwnerSettings settings = new OwnerSettings();
            settings.Owner = new Owner { FullName = "Pat Fleet", Username = "fleet", OrganizationName = "Fleet Co", OrganizationReference = "ORG-7", Country = "US" };
            settings.Save();

            Owner owner = new OwnerSettings().Owner;
            Assert.Equal("Pat Fleet", owner.FullName);
            Assert.Equal("fleet", owner.Username);
            Assert.Equal("Fleet Co", owner.OrganizationName);
            Assert.Equal("ORG-7", owner.OrganizationReference);
            Assert.Equal("US", owner.Country);

            // Clearing the owner stores an empty one; a damaged file reads as no owner.
            settings.Owner = null;
            // A null owner is saved as an empty one, so a fresh load gives an object with null
            // fields; a truncated file likewise gives an empty owner rather than an exception.
            settings.Save();
            Assert.Null(new OwnerSettings().Owner.Username);
            Write("Owner.xml", "<Owner><FullName>");
            Assert.Null(new OwnerSettings().Owner.FullName);
        }

        [Fact]
        public void PrintersAndTheDefaultPrinterAreReadBackByAFreshLoad()
        {
            // Without Printers.xml the list is empty rather than null.
            Assert.Empty(new PrinterSettings().Printers);

            IPrinterSettings settings = new PrinterSettings();
            settings.Printers.Add(new Printer { Name = "Shop", Driver = 2, Port = 3, Location = "10.0.0.9" });
            // The second printer carries the credentials and the default flag, so the load must
            // keep the order and every field, the password included.
            settings.Printers.Add(new Printer { Name = "Office", Driver = 1, Port = 1, Location = @"\\srv\lp", RequiresAuthentication = true, Username = "u", Password = "p", Domain = "d", IsDefault = true });
            settings.Save();

            IPrinterSettings loaded = new PrinterSettings();
            Assert.Equal(new[] { "Shop", "Office" }, loaded.Printers.Select(p => p.Name));
            // SingleOrDefault throws if more than one loaded printer is marked as default.
            Printer office = loaded.Printers.SingleOrDefault(p => p.IsDefault);
            Assert.Equal("Office", office.Name);
            Assert.Equal(@"\\srv\lp", office.Location);
            Assert.True(office.RequiresAuthentication);
            Assert.Equal("p", office.Password);
            Assert.Equal(2, loaded.Printers[0].Driver);
            Assert.Equal(3, loaded.Printers[0].Port);

            // A file that cannot be read gives an empty list instead of an exception.
            Write("Printers.xml", "garbage");
            Assert.Empty(new PrinterSettings().Printers);
        }

        // The proxy is read once per run, so a second application domain stands for the next run.
        [Fact]
        public void ProxyIsReadBackByTheNextRun()
        {
            // The finally block clears the static proxy values so other tests do not start with
            // them.
            try
            {
                PocketIQProxy.Address = new Uri("http://proxy.example:8080/");
                PocketIQProxy.RequiresAuthentication = true;
                PocketIQProxy.Username = "pat";
                PocketIQProxy.Password = "secret";
                PocketIQProxy.Domain = "FLEET";
                PocketIQProxy.Save();
                // The next run gets the address, user name, password and domain, which ReadProxy
                // joins with "|".
                Assert.Equal("http://proxy.example:8080/|pat|secret|FLEET", ReadProxyInNextRun());

                // With the address and authentication cleared and saved, the next run gets no
                // proxy, which ReadProxy reports as "none".
                PocketIQProxy.Address = null;
                PocketIQProxy.RequiresAuthentication = false;
                PocketIQProxy.Save();
                Assert.Equal("none", ReadProxyInNextRun());
            }
            finally
            {
                PocketIQProxy.Address = null;
                PocketIQProxy.RequiresAuthentication = false;
                PocketIQProxy.Username = PocketIQProxy.Password = PocketIQProxy.Domain = null;
            }
        }

        private static string ReadProxyInNextRun()
        {
            // The new domain takes this domain's setup, so it starts from the same base directory
            // but with its own statics that have not yet read the proxy.
            AppDomain run = AppDomain.CreateDomain("next run", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs ReadProxy inside the new domain, and the result string comes
                // back through that domain's data slot.
                run.DoCallBack(ReadProxy);
                return (string)run.GetData("proxy");
            }
            finally
            {
                // Unloading in finally removes the domain even when the callback throws.
                AppDomain.Unload(run);
            }
        }

        /// <summary>
        /// Runs in the second domain, so its only way to pass a result back is the string it stores
        /// with SetData.
        /// </summary>
        private static void ReadProxy()
        {
            WebProxy proxy = PocketIQProxy.GetProxy();
            NetworkCredential credential = proxy == null ? null : proxy.Credentials as NetworkCredential;
            AppDomain.CurrentDomain.SetData("proxy", proxy == null ? "none"
                : proxy.Address + "|" + credential.UserName + "|" + credential.Password + "|" + credential.Domain);
        }
    }
}
