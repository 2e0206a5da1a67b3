// Stand-in for the device's licence store: the installed applications with their versions, licence
// states, evaluation counts and expiry, kept in an XML file. Its path is the DORVODOR_LICENCE_STORE
// environment variable, else Licences.xml in the program folder. The CAB installer stand-in writes it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

[assembly: InternalsVisibleTo("Dorvodor.IQ.CabSupport")]

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// File layout: &lt;Licences&gt; with one &lt;Application Id Name Description Version ModuleId Status
    /// MaxUsageCount UsageCount Expires ShowSuiteApplications&gt; per application; the members of a
    /// suite are nested &lt;Application&gt; elements.
    /// </summary>
    internal static class LicenceStore
    {
        public const string PathVariable = "DORVODOR_LICENCE_STORE";
        private static readonly object sync = new object();

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(PathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Licences.xml");
                return path;
            }
        }

        public static List<VehicleApplication> Load()
        {
            lock (sync)
            {
                string path = FilePath;
                if (!File.Exists(path))
                    return new List<VehicleApplication>();
                return XDocument.Load(path).Root.Elements("Application").Select(e => Read(e)).ToList();
            }
        }

        /// <summary>Loads the store, lets change edit the list, and saves it when change returns true.</summary>
        public static bool Update(Func<List<VehicleApplication>, bool> change)
        {
            lock (sync)
            {
                List<VehicleApplication> applications = Load();
                if (!change(applications))
                    return false;
                var root = new XElement("Licences", applications.Select(a => Write(a)));
                string path = FilePath;
                string folder = Path.GetDirectoryName(Path.GetFullPath(path));
                Directory.CreateDirectory(folder);
                new XDocument(root).Save(path);
                return true;
            }
        }

        private static VehicleApplication Read(XElement e)
        {
            var application = new VehicleApplication
            {
                ApplicationId = (ApplicationId)Int(e, "Id"),
                Name = (string)e.Attribute("Name") ?? string.Empty,
                Description = (string)e.Attribute("Description") ?? string.Empty,
                Version = e.Attribute("Version") == null ? null : new Version((string)e.Attribute("Version")),
                ModuleId = Int(e, "ModuleId"),
                MaxUsageCount = Int(e, "MaxUsageCount"),
                UsageCount = Int(e, "UsageCount"),
                ShowSuiteApplications = (bool?)e.Attribute("ShowSuiteApplications") ?? false,
            };
            XAttribute status = e.Attribute("Status");
            if (status != null)
                application.RegistrationStatus = (RegistrationStatus)Enum.Parse(typeof(RegistrationStatus), status.Value, true);
            XAttribute expires = e.Attribute("Expires");
            if (expires != null)
                application.Expires = DateTime.Parse(expires.Value, CultureInfo.InvariantCulture);
            application.SuiteList.AddRange(e.Elements("Application").Select(s => Read(s)));
            return application;
        }

        private static XElement Write(VehicleApplication a)
        {
            var e = new XElement("Application",
                new XAttribute("Id", (int)a.ApplicationId),
                new XAttribute("Name", a.Name ?? string.Empty),
                new XAttribute("Description", a.Description ?? string.Empty),
                new XAttribute("ModuleId", a.ModuleId),
                new XAttribute("Status", a.RegistrationStatus),
                new XAttribute("MaxUsageCount", a.MaxUsageCount),
                new XAttribute("UsageCount", a.UsageCount),
                new XAttribute("ShowSuiteApplications", a.ShowSuiteApplications),
                a.SuiteList.Select(s => Write(s)));
            if (a.Version != null)
                e.Add(new XAttribute("Version", a.Version.ToString()));
            if (a.Expires.HasValue)
                e.Add(new XAttribute("Expires", a.Expires.Value.ToString("s", CultureInfo.InvariantCulture)));
            return e;
        }

        private static int Int(XElement e, string name)
        {
            return (int?)e.Attribute(name) ?? 0;
        }
    }
}
