// Part of the stand-in for Dorvodor.IQ.Xvds (the XVDS runtime and vehicle interface): reads the file
// that describes the simulated vehicle (see ExampleVehicle.xml).
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Dorvodor.IQ.Xvds
{
    internal static class VehicleFile
    {
        /// <summary>Environment variable naming the vehicle file; without it, ExampleVehicle.xml beside this assembly.</summary>
        public const string PathVariable = "DORVODOR_VEHICLE_FILE";

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(PathVariable);
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }

                return Path.Combine(Path.GetDirectoryName(typeof(VehicleFile).Assembly.Location), "ExampleVehicle.xml");
            }
        }

        /// <summary>The vehicle element, or an empty vehicle (ignition off) if the file is missing.</summary>
        public static XElement Load()
        {
            string path = FilePath;
            if (!File.Exists(path))
            {
                return new XElement("Vehicle", new XAttribute("Ignition", "off"));
            }

            return XDocument.Load(path).Root;
        }

        public static string Text(XElement e, string name, string fallback)
        {
            XAttribute a = e == null ? null : e.Attribute(name);
            return a == null ? fallback : a.Value;
        }

        public static int Int(XElement e, string name, int fallback)
        {
            int value;
            return int.TryParse(Text(e, name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public static double Number(XElement e, string name, double fallback)
        {
            double value;
            return double.TryParse(Text(e, name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public static bool Bool(XElement e, string name, bool fallback)
        {
            string text = Text(e, name, null);
            if (text == null)
            {
                return fallback;
            }

            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("on", StringComparison.OrdinalIgnoreCase);
        }

        public static T Enum<T>(XElement e, string name, T fallback) where T : struct
        {
            string text = Text(e, name, null);
            T value;
            return text != null && System.Enum.TryParse(text, true, out value) ? value : fallback;
        }

        /// <summary>An AutoIdItem from attributes named like its properties (vehicle file and Bypass.xml).</summary>
        public static AutoIdItem ReadItem(XElement e)
        {
            AutoIdItem item = new AutoIdItem();
            item.ApplicationName = Text(e, "ApplicationName", string.Empty);
            item.Channel = (short)Int(e, "Channel", 0);
            item.EcuId = (short)Int(e, "EcuId", 0);
            item.EcuLongName = Text(e, "EcuLongName", string.Empty);
            item.EcuShortName = Text(e, "EcuShortName", item.EcuLongName);
            item.FamilyIndex = (short)Int(e, "FamilyIndex", 0);
            item.IsCritical = Bool(e, "IsCritical", false);
            item.IsVisible = Bool(e, "IsVisible", true);
            item.ModuleId = (short)Int(e, "ModuleId", 0);
            item.ParentModuleId = (short)Int(e, "ParentModuleId", 0);
            item.Protocol = Enum(e, "Protocol", Protocol.UNDEFINED);
            item.UsageCountModuleId = (short)Int(e, "UsageCountModuleId", item.ModuleId);
            item.BusSpeed = Int(e, "BusSpeed", 0);
            item.CanHeaderType = (short)Int(e, "CanHeaderType", 0);
            item.ReceivedMake = Text(e, "ReceivedMake", null);
            item.ReceivedModel = Text(e, "ReceivedModel", null);
            return item;
        }
    }
}
