// Stand-in for the maker's Dorvodor.CE.IO.IniFile: reads and writes INI files, keeping the order of sections,
// keys, comments and blank lines. Section and key names are matched without regard to case.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorvodor.CE.IO
{
    public class IniFile
    {
        private readonly List<IniSection> sections = new List<IniSection>();

        public IniFile()
        {
            // Lines ahead of the first [section] header.
            this.sections.Add(new IniSection(null));
        }

        /// <summary>Gets a section by name; a missing one is created.</summary>
        public IniSection this[string section]
        {
            get
            {
                foreach (IniSection s in this.sections)
                {
                    if (s.Name != null && string.Equals(s.Name, section, StringComparison.OrdinalIgnoreCase))
                    {
                        return s;
                    }
                }
                IniSection added = new IniSection(section);
                this.sections.Add(added);
                return added;
            }
        }

        public IEnumerable<IniSection> Sections
        {
            get
            {
                foreach (IniSection s in this.sections)
                {
                    if (s.Name != null)
                    {
                        yield return s;
                    }
                }
            }
        }

        /// <summary>Reads an INI file; a missing file gives an empty one.</summary>
        public static IniFile FromFile(string path)
        {
            IniFile ini = new IniFile();
            if (!File.Exists(path))
            {
                return ini;
            }
            IniSection current = ini.sections[0];
            foreach (string line in File.ReadAllLines(path))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    current = ini[trimmed.Substring(1, trimmed.Length - 2).Trim()];
                }
                else
                {
                    current.AddLine(line);
                }
            }
            return ini;
        }

        public void Save(string path)
        {
            StringBuilder text = new StringBuilder();
            foreach (IniSection s in this.sections)
            {
                s.Write(text);
            }
            File.WriteAllText(path, text.ToString());
        }
    }

    /// <summary>One [section] of an INI file.</summary>
    public class IniSection
    {
        // Each entry is a key/value pair, or a comment/blank line (key null, value holding the raw line).
        private readonly List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();

        internal IniSection(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Gets a value (null when the key is missing) or sets it, adding a missing key.</summary>
        public string this[string key]
        {
            get
            {
                int index = this.IndexOf(key);
                return index < 0 ? null : this.lines[index].Value;
            }
            set
            {
                int index = this.IndexOf(key);
                KeyValuePair<string, string> entry = new KeyValuePair<string, string>(index < 0 ? key : this.lines[index].Key, value ?? string.Empty);
                if (index >= 0)
                {
                    this.lines[index] = entry;
                    return;
                }
                // New keys go after the last key, ahead of trailing blank lines.
                int insertAt = this.lines.Count;
                while (insertAt > 0 && this.lines[insertAt - 1].Key == null && this.lines[insertAt - 1].Value.Trim().Length == 0)
                {
                    insertAt--;
                }
                this.lines.Insert(insertAt, entry);
            }
        }

        public IEnumerable<string> Keys
        {
            get
            {
                foreach (KeyValuePair<string, string> line in this.lines)
                {
                    if (line.Key != null)
                    {
                        yield return line.Key;
                    }
                }
            }
        }

        internal void AddLine(string line)
        {
            string trimmed = line.Trim();
            int equals = line.IndexOf('=');
            if (trimmed.Length == 0 || trimmed.StartsWith(";") || trimmed.StartsWith("#") || equals < 0)
            {
                this.lines.Add(new KeyValuePair<string, string>(null, line));
            }
            else
            {
                this.lines.Add(new KeyValuePair<string, string>(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
            }
        }

        internal void Write(StringBuilder text)
        {
            if (this.Name != null)
            {
                text.Append('[').Append(this.Name).Append(']').Append("\r\n");
            }
            foreach (KeyValuePair<string, string> line in this.lines)
            {
                if (line.Key == null)
                {
                    text.Append(line.Value).Append("\r\n");
                }
                else
                {
                    text.Append(line.Key).Append('=').Append(line.Value).Append("\r\n");
                }
            }
        }

        private int IndexOf(string key)
        {
            for (int i = 0; i < this.lines.Count; i++)
            {
                if (this.lines[i].Key != null && string.Equals(this.lines[i].Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
