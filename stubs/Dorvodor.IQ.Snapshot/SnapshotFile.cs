// Stand-in for the maker's .rec recording file format (Dorvodor.IQ.Snapshot): a binary file holding
// the header, the modules with their parameter details and enumerations, every sample, the faults,
// the bookmarks and the recording length.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorvodor.IQ.Snapshot
{
    internal static class SnapshotFile
    {
        private const string Magic = "DORVODOR-IQ-REC";
        private const int Version = 1;

        public static void Write(string path, SnapshotHeader header, int recordingLength, IList<SnapshotModule> modules,
            IList<SnapshotParameter> samples, IList<SnapshotFault> faults, IList<SnapshotBookmark> bookmarks)
        {
            // Modules that samples or faults point at are written too, even if no longer listed.
            var allModules = new List<SnapshotModule>(modules);
            foreach (var sample in samples)
            {
                if (sample.Detail != null && sample.Detail.Module != null && !allModules.Contains(sample.Detail.Module))
                {
                    allModules.Add(sample.Detail.Module);
                }
            }
            foreach (var fault in faults)
            {
                if (fault.Module != null && !allModules.Contains(fault.Module))
                {
                    allModules.Add(fault.Module);
                }
            }

            using (var writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
            {
                writer.Write(Magic);
                writer.Write(Version);
                writer.Write(header != null);
                if (header != null)
                {
                    WriteString(writer, header.SessionName);
                    WriteString(writer, header.Vin);
                }
                writer.Write(recordingLength);

                writer.Write(allModules.Count);
                foreach (var module in allModules)
                {
                    writer.Write(module.Id);
                    writer.Write(module.ModuleId);
                    WriteString(writer, module.Name);
                    WriteString(writer, module.ApplicationName);
                    writer.Write(module.ParameterDetails.Count);
                    foreach (var pair in module.ParameterDetails)
                    {
                        var detail = pair.Value;
                        writer.Write(pair.Key);
                        writer.Write(detail.Id);
                        WriteString(writer, detail.Description);
                        WriteString(writer, detail.EnglishUnits);
                        WriteString(writer, detail.MetricUnits);
                        writer.Write(detail.Enumerations.Count);
                        foreach (var enumeration in detail.Enumerations)
                        {
                            writer.Write(enumeration.Value);
                            WriteString(writer, enumeration.Description);
                        }
                    }
                }

                // Samples whose detail is not registered in its module are skipped: they could not be read back.
                var written = new List<SnapshotParameter>();
                foreach (var sample in samples)
                {
                    if (sample.Detail != null && sample.Detail.Module != null && FindKey(sample.Detail) != null)
                    {
                        written.Add(sample);
                    }
                }
                writer.Write(written.Count);
                foreach (var sample in written)
                {
                    writer.Write(allModules.IndexOf(sample.Detail.Module));
                    writer.Write(FindKey(sample.Detail).Value);
                    writer.Write(sample.Timestamp);
                    WriteString(writer, sample.EnglishValue);
                    WriteString(writer, sample.MetricValue);
                }

                writer.Write(faults.Count);
                foreach (var fault in faults)
                {
                    writer.Write(fault.Timestamp);
                    WriteString(writer, fault.Description);
                    WriteString(writer, fault.FlashCode);
                    WriteString(writer, fault.FlashCodeType);
                    WriteString(writer, fault.Fmi);
                    WriteString(writer, fault.FmiDescription);
                    WriteString(writer, fault.Id);
                    WriteString(writer, fault.IdType);
                    WriteString(writer, fault.Occurrences);
                    writer.Write(fault.Module == null ? -1 : allModules.IndexOf(fault.Module));
                }

                writer.Write(bookmarks.Count);
                foreach (var bookmark in bookmarks)
                {
                    writer.Write(bookmark.Timestamp);
                }
                writer.Write(Magic);
            }
        }

        /// <summary>
        /// Reads a recording; throws FormatException when the file is not a recording or is cut short.
        /// </summary>
        public static void Read(string path, SnapshotReader target)
        {
            using (var reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
            {
                try
                {
                    if (reader.ReadString() != Magic)
                    {
                        throw new FormatException("Not a recording file.");
                    }
                    if (reader.ReadInt32() != Version)
                    {
                        throw new FormatException("Unsupported recording version.");
                    }
                    if (reader.ReadBoolean())
                    {
                        string sessionName = ReadString(reader);
                        target.Header = new SnapshotHeader(sessionName, ReadString(reader));
                    }
                    target.RecordingLength = reader.ReadInt32();

                    int moduleCount = ReadCount(reader);
                    for (int m = 0; m < moduleCount; m++)
                    {
                        int id = reader.ReadInt32();
                        int moduleId = reader.ReadInt32();
                        string name = ReadString(reader);
                        var module = new SnapshotModule(id, moduleId, name, ReadString(reader));
                        int detailCount = ReadCount(reader);
                        for (int d = 0; d < detailCount; d++)
                        {
                            int key = reader.ReadInt32();
                            var detail = new SnapshotParameterDetail(module, reader.ReadInt32());
                            detail.Description = ReadString(reader);
                            detail.EnglishUnits = ReadString(reader);
                            detail.MetricUnits = ReadString(reader);
                            int enumerationCount = ReadCount(reader);
                            for (int e = 0; e < enumerationCount; e++)
                            {
                                int value = reader.ReadInt32();
                                detail.Enumerations.Add(new SnapshotParameterEnumeration(value, ReadString(reader)));
                            }
                            module.ParameterDetails.Add(key, detail);
                            target.ParameterDetails.Add(detail);
                        }
                        target.Modules.Add(module);
                    }

                    int sampleCount = ReadCount(reader);
                    for (int s = 0; s < sampleCount; s++)
                    {
                        var module = GetModule(target, reader.ReadInt32());
                        var detail = module.ParameterDetails[reader.ReadInt32()];
                        if (detail == null)
                        {
                            throw new FormatException("A sample names an unknown parameter.");
                        }
                        var sample = new SnapshotParameter(detail, reader.ReadInt32());
                        sample.EnglishValue = ReadString(reader);
                        sample.MetricValue = ReadString(reader);
                        target.Parameters.Add(sample);
                        detail.Parameters.Add(sample);
                    }

                    int faultCount = ReadCount(reader);
                    for (int f = 0; f < faultCount; f++)
                    {
                        int timestamp = reader.ReadInt32();
                        var fault = new SnapshotFault(timestamp, ReadString(reader));
                        fault.FlashCode = ReadString(reader);
                        fault.FlashCodeType = ReadString(reader);
                        fault.Fmi = ReadString(reader);
                        fault.FmiDescription = ReadString(reader);
                        fault.Id = ReadString(reader);
                        fault.IdType = ReadString(reader);
                        fault.Occurrences = ReadString(reader);
                        int moduleIndex = reader.ReadInt32();
                        fault.Module = moduleIndex < 0 ? null : GetModule(target, moduleIndex);
                        target.Faults.Add(fault);
                    }

                    int bookmarkCount = ReadCount(reader);
                    for (int b = 0; b < bookmarkCount; b++)
                    {
                        target.Bookmarks.Add(new SnapshotBookmark(reader.ReadInt32()));
                    }
                    if (reader.ReadString() != Magic)
                    {
                        throw new FormatException("The recording file has no end mark.");
                    }
                }
                catch (EndOfStreamException)
                {
                    throw new FormatException("The recording file is cut short.");
                }
            }
        }

        private static int? FindKey(SnapshotParameterDetail detail)
        {
            foreach (var pair in detail.Module.ParameterDetails)
            {
                if (pair.Value == detail)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        private static SnapshotModule GetModule(SnapshotReader target, int index)
        {
            if (index < 0 || index >= target.Modules.Count)
            {
                throw new FormatException("The recording names an unknown module.");
            }
            return target.Modules[index];
        }

        private static int ReadCount(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            if (count < 0 || count > reader.BaseStream.Length)
            {
                throw new FormatException("The recording file holds a bad count.");
            }
            return count;
        }

        private static void WriteString(BinaryWriter writer, string value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value);
            }
        }

        private static string ReadString(BinaryReader reader)
        {
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }
    }
}
