// Stand-in for the small value types of Dorvodor.IQ.Xvds (the XVDS vehicle-link runtime).
using System;
using System.Collections.Generic;
using Licence = Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.IQ.Xvds
{
    /// <summary>One module found by a scan (or made by the program); compared by value.</summary>
    public struct AutoIdItem
    {
        public string ApplicationName { get; set; }
        public short Channel { get; set; }
        public short EcuId { get; set; }
        public string EcuLongName { get; set; }
        public string EcuShortName { get; set; }
        public short FamilyIndex { get; set; }
        public bool IsCritical { get; set; }
        public bool IsVisible { get; set; }
        public short ModuleId { get; set; }
        public short ParentModuleId { get; set; }
        public Protocol Protocol { get; set; }
        public short UsageCountModuleId { get; set; }
        public int BusSpeed { get; set; }
        public short CanHeaderType { get; set; }
        public Licence.RegistrationStatus RegistrationStatus { get; set; }
        public string ReceivedMake { get; set; }
        public string ReceivedModel { get; set; }
    }

    public class ModuleInformation
    {
        public int BusSpeed { get; set; }
        public short CanHeaderType { get; set; }
        public short Channel { get; set; }
        public short EcuAddress { get; set; }
        public int ModuleId { get; set; }
        public short Protocol { get; set; }
    }

    public class PowerState
    {
        public PowerState(PowerSource powerSource, int batteryChargePercent)
        {
            PowerSource = powerSource;
            BatteryChargePercent = batteryChargePercent;
        }

        public PowerSource PowerSource { get; private set; }
        public int BatteryChargePercent { get; private set; }
    }

    public class FaultCodeAttribute
    {
        public FaultCodeAttribute(string value, string description)
        {
            Value = value;
            Description = description;
        }

        public string Value { get; internal set; }
        public string Description { get; internal set; }
    }

    public class DatapointEnumeration
    {
        public DatapointEnumeration(int value, string description)
        {
            Value = value;
            Description = description;
        }

        public int Value { get; private set; }
        public string Description { get; private set; }
    }

    public class XvdsException : Exception
    {
        public XvdsException(string message) : base(message)
        {
        }
    }

    /// <summary>Log of the vehicle link, written as text lines to a file.</summary>
    public static class XvdsLogger
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<LogAuthor> authors = new List<LogAuthor>();
        private static string file;
        private static int maxSize;

        public static bool LoggingStarted
        {
            get { lock (SyncRoot) { return file != null; } }
        }

        public static IList<LogAuthor> Authors
        {
            get { lock (SyncRoot) { return authors.ToArray(); } }
        }

        public static void Start(string fileName, int maximumSize, LogAuthor[] logAuthors, LogFileOptions options)
        {
            lock (SyncRoot)
            {
                if (file != null)
                {
                    throw new XvdsException("Logging already started");
                }

                try
                {
                    if ((options & LogFileOptions.AppendData) == 0 && System.IO.File.Exists(fileName))
                    {
                        System.IO.File.Delete(fileName);
                    }
                }
                catch (System.IO.IOException ex)
                {
                    throw new XvdsException(ex.Message);
                }

                file = fileName;
                maxSize = maximumSize;
                authors.Clear();
                authors.AddRange(logAuthors);
            }

            Write(LogAuthor.Client, "Logging started");
        }

        public static void Stop()
        {
            lock (SyncRoot)
            {
                if (file == null)
                {
                    throw new XvdsException("Logging not started");
                }

                file = null;
                authors.Clear();
            }
        }

        internal static void Write(LogAuthor author, string text)
        {
            lock (SyncRoot)
            {
                if (file == null || (!authors.Contains(author) && author != LogAuthor.Client))
                {
                    return;
                }

                try
                {
                    System.IO.FileInfo info = new System.IO.FileInfo(file);
                    if (info.Exists && info.Length > maxSize)
                    {
                        return;
                    }

                    System.IO.File.AppendAllText(file, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}\r\n", DateTime.Now, author, text));
                }
                catch (System.IO.IOException)
                {
                    // A full or missing drive stops the log, not the scan.
                }
            }
        }
    }
}
