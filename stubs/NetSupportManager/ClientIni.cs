// Part of the NetSupport client stand-ins (stubs/NetSupportManager): client32.ini, which sits beside
// client32.exe, cksini.exe and clunload.exe, read and written line by line. Section and key names are
// matched without regard to case; other lines are kept as they are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace NetSupportManager
{
    internal class ClientIni
    {
        public static readonly string Folder = ProgramFolder();

        public static readonly string FileName = Path.Combine(Folder, "client32.ini");

        private readonly List<string> lines;

        private ClientIni(List<string> lines)
        {
            this.lines = lines;
        }

        /// <summary>The ini beside the program; null when there is none.</summary>
        public static ClientIni Load()
        {
            return File.Exists(FileName) ? new ClientIni(new List<string>(File.ReadAllLines(FileName))) : null;
        }

        /// <summary>A key's value, or null when the section or key is missing.</summary>
        public string Get(string section, string key)
        {
            int start = this.SectionStart(section);
            int line = start < 0 ? -1 : this.KeyLine(start, this.SectionEnd(start), key);
            return line < 0 ? null : this.lines[line].Substring(this.lines[line].IndexOf('=') + 1).Trim();
        }

        /// <summary>Sets a key, adding a missing section or key.</summary>
        public void Set(string section, string key, string value)
        {
            int start = this.SectionStart(section);
            if (start < 0)
            {
                this.lines.Add("[" + section + "]");
                start = this.lines.Count;
            }
            int end = this.SectionEnd(start);
            int line = this.KeyLine(start, end, key);
            if (line >= 0)
            {
                this.lines[line] = key + "=" + value;
                return;
            }
            while (end > start && this.lines[end - 1].Trim().Length == 0)
            {
                end--;
            }
            this.lines.Insert(end, key + "=" + value);
        }

        public void Save()
        {
            File.WriteAllText(FileName, string.Join("\r\n", this.lines) + "\r\n");
        }

        // The folder of the running program. Started by a device path (\FlashFX Disk\...), Mono gives
        // the program's location as that path behind the working folder.
        private static string ProgramFolder()
        {
            string location = Assembly.GetEntryAssembly().Location;
            int devicePath = location.IndexOf("/\\", StringComparison.Ordinal);
            if (devicePath >= 0)
            {
                location = location.Substring(devicePath + 1);
            }
            return Path.GetDirectoryName(location.Replace('\\', Path.DirectorySeparatorChar));
        }

        // The first line after the [section] header; -1 when there is no such section.
        private int SectionStart(string section)
        {
            int header = this.lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
            return header < 0 ? -1 : header + 1;
        }

        private int SectionEnd(int start)
        {
            int next = this.lines.FindIndex(start, l => l.Trim().StartsWith("["));
            return next < 0 ? this.lines.Count : next;
        }

        private int KeyLine(int start, int end, string key)
        {
            for (int i = start; i < end; i++)
            {
                int equals = this.lines[i].IndexOf('=');
                if (equals > 0 && !this.lines[i].TrimStart().StartsWith(";") &&
                    string.Equals(this.lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
