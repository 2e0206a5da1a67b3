// Stand-in for the device's own data (serial number, product, bundle, OS and firmware versions) that
// the maker's platform library reads from the handheld. Here it is a small "key=value" text file:
// its path is the DORVODOR_DEVICE_DATA environment variable, else DeviceData.ini in the program folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Dorvodor.IQ.Platform.ActivationCodeDecoder")]
[assembly: InternalsVisibleTo("Dorvodor.IQ.CabSupport")]

namespace Dorvodor.IQ.Platform
{
    internal static class DeviceData
    {
        public const string PathVariable = "DORVODOR_DEVICE_DATA";
        private static readonly object sync = new object();

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(PathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceData.ini");
                return path;
            }
        }

        /// <summary>Returns the value for key, or null when the file or the key is missing.</summary>
        public static string Get(string key)
        {
            string value;
            lock (sync)
            {
                return Read().TryGetValue(key, out value) ? value : null;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(Get(key), out value) ? value : 0;
        }

        /// <summary>Writes key=value back into the file, keeping the other lines.</summary>
        public static void Set(string key, string value)
        {
            lock (sync)
            {
                string path = FilePath;
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                int index = lines.FindIndex(l => KeyOf(l) == key);
                string line = key + "=" + (value ?? string.Empty);
                if (index >= 0)
                    lines[index] = line;
                else
                    lines.Add(line);
                File.WriteAllLines(path, lines.ToArray());
            }
        }

        private static string KeyOf(string line)
        {
            int eq = line.IndexOf('=');
            if (eq <= 0 || line.TrimStart().StartsWith("#"))
                return null;
            return line.Substring(0, eq).Trim();
        }

        private static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string path = FilePath;
            if (!File.Exists(path))
                return values;
            foreach (string line in File.ReadAllLines(path))
            {
                string key = KeyOf(line);
                if (key != null)
                    values[key] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return values;
        }
    }
}
