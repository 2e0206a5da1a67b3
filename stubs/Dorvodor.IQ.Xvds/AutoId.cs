// Stand-in for Dorvodor.IQ.Xvds.AutoId and AutoIdBypass (the bus scan done by the vehicle interface):
// the scan finds the modules of the simulated vehicle file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dorvodor.IQ.Xvds
{
    public class AutoId : IDisposable
    {
        private readonly List<AutoIdItem> items = new List<AutoIdItem>();
        private XElement vehicle;

        public AutoId(string language)
        {
            Language = language;
        }

        public string Language { get; private set; }

        public IEnumerable<AutoIdItem> AutoIdItems
        {
            get { return items.ToArray(); }
        }

        public void Register()
        {
            vehicle = VehicleFile.Load();
        }

        public void Unregister()
        {
            vehicle = null;
        }

        /// <summary>
        /// Finds the file's modules (not those marked Fallback); a DPF auto scan asks only the engine (J1939
        /// address 0). Nothing answers with the ignition off.
        /// </summary>
        public bool Scan(AutoIdScanMode mode)
        {
            items.Clear();
            XElement v = Vehicle;
            XvdsLogger.Write(LogAuthor.AutoIdScan, "Scan " + mode);
            if (!VehicleFile.Bool(v, "Ignition", false))
            {
                return false;
            }

            foreach (XElement m in v.Elements("Module").Where(o => !VehicleFile.Bool(o, "Fallback", false)))
            {
                AutoIdItem item = VehicleFile.ReadItem(m);
                if (mode == AutoIdScanMode.DpfAutoScan && (item.Protocol != Protocol.J1939 || item.EcuId != 0))
                {
                    continue;
                }

                XvdsLogger.Write(LogAuthor.AutoIdScan, string.Format("Found {0} {1}/{2}", item.EcuLongName, item.Protocol, item.EcuId));
                items.Add(item);
            }

            return items.Count > 0;
        }

        /// <summary>ECU addresses of the file's modules with this module id and protocol.</summary>
        public short[] GetSupportedAddresses(short moduleId, Protocol protocol)
        {
            return Vehicle.Elements("Module")
                .Select(m => VehicleFile.ReadItem(m))
                .Where(i => i.ModuleId == moduleId && i.Protocol == protocol)
                .Select(i => i.EcuId)
                .ToArray();
        }

        /// <summary>The hidden children (ParentModuleId) of the module at this address.</summary>
        public AutoIdItem[] GetAdditionalAutoIdItems(ModuleInformation information)
        {
            return Vehicle.Elements("Module")
                .Select(m => VehicleFile.ReadItem(m))
                .Where(i => i.ParentModuleId != 0 && i.ParentModuleId == information.ModuleId && (short)i.Protocol == information.Protocol)
                .ToArray();
        }

        public void Dispose()
        {
            vehicle = null;
        }

        private XElement Vehicle
        {
            get
            {
                if (vehicle == null)
                {
                    vehicle = VehicleFile.Load();
                }

                return vehicle;
            }
        }
    }

    /// <summary>
    /// Bypass.xml: a fixed list of modules used instead of a scan, one element per item with
    /// attributes named like the AutoIdItem properties, e.g.
    /// &lt;Bypass&gt;&lt;AutoIdItem Protocol="J1939" EcuId="0" ModuleId="5" ApplicationName="Engine" /&gt;&lt;/Bypass&gt;.
    /// </summary>
    public static class AutoIdBypass
    {
        public static IEnumerable<AutoIdItem> Load(string path)
        {
            if (!File.Exists(path))
            {
                return new AutoIdItem[0];
            }

            return XDocument.Load(path).Root.Elements("AutoIdItem").Select(e => VehicleFile.ReadItem(e)).ToArray();
        }
    }
}
