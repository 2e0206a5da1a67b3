/*
 * Maps settings file names to paths in the application directory and stores data in two forms:
 * whole objects through XmlSerializer, and flat files whose root holds one child element per named
 * value. A missing or unreadable file reads as absent, giving null or an empty dictionary, so
 * callers fall back to defaults. Writing creates the directory if needed and replaces the whole
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Reads and writes the settings files kept in the application directory.
    /// </summary>
    internal static class SettingsFile
    {
        internal static string GetPath(string fileName)
        {
            return Path.Combine(Paths.ApplicationDirectory, fileName);
        }

        /// <summary>
        /// Returns the stored object, or null when the file is missing or unreadable.
        /// </summary>
        internal static T Deserialize<T>(string fileName) where T : class
        {
            string path = GetPath(fileName);
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    // A malformed or mismatched file makes XmlSerializer throw
                    // InvalidOperationException, which is caught below.
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the readers, this method catches nothing, so write failures reach the caller.
        /// </summary>
        internal static void Serialize<T>(string fileName, T value)
        {
            string path = GetPath(fileName);
            // File.Create truncates any existing file, so the previous contents are replaced
            // entirely.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        /// <summary>
        /// Reads a flat file of named values; missing or unreadable files give an empty set.
        /// </summary>
        internal static Dictionary<string, string> ReadValues(string fileName)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            string path = GetPath(fileName);
            if (!File.Exists(path))
            {
                return values;
            }

            try
            {
                foreach (XElement element in XDocument.Load(path).Root.Elements())
                {
                    // Only direct children of the root are read, keyed by local name. If a name
                    // repeats, the last value wins, and a nested element contributes its
                    // concatenated text.
                    values[element.Name.LocalName] = element.Value;
                }
            }
            catch (XmlException)
            {
            }
            catch (IOException)
            {
            }

            return values;
        }

        /// <summary>
        /// Writes named values; null values are left out.
        /// </summary>
        internal static void WriteValues(string fileName, string rootName, IDictionary<string, string> values)
        {
            XElement root = new XElement(rootName);
            foreach (KeyValuePair<string, string> pair in values)
            {
                // Because nulls are skipped, a value set to null is absent from the file, and
                // GetValue reports it as null on the next read.
                if (pair.Value != null)
                {
                    root.Add(new XElement(pair.Key, pair.Value));
                }
            }

            string path = GetPath(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(root).Save(path);
        }

        internal static string GetValue(Dictionary<string, string> values, string name)
        {
            string value;
            // A name that is not present gives null.
            return values.TryGetValue(name, out value) ? value : null;
        }
    }
}
