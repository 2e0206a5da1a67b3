// Stand-in for the maker's Dorvodor.IQ.Snapshot data classes: header, module, parameter details,
// samples, enumerations, faults and bookmarks of a recording.
using System.Collections;
using System.Collections.Generic;

namespace Dorvodor.IQ.Snapshot
{
    public class SnapshotHeader
    {
        public SnapshotHeader(string sessionName, string vin)
        {
            SessionName = sessionName;
            Vin = vin;
        }

        public string SessionName { get; set; }
        public string Vin { get; set; }
    }

    public class SnapshotModule
    {
        public SnapshotModule(int handle, int moduleId, string name, string applicationName)
        {
            Id = handle;
            ModuleId = moduleId;
            Name = name;
            ApplicationName = applicationName;
            ParameterDetails = new SnapshotParameterDetailCollection();
        }

        /// <summary>The module handle of the vehicle link.</summary>
        public int Id { get; private set; }
        public int ModuleId { get; private set; }
        public string Name { get; private set; }
        public string ApplicationName { get; private set; }
        public SnapshotParameterDetailCollection ParameterDetails { get; private set; }
    }

    /// <summary>
    /// Parameter details keyed by parameter id, in the order added; the indexer gives null for a
    /// missing id.
    /// </summary>
    public class SnapshotParameterDetailCollection : IEnumerable<KeyValuePair<int, SnapshotParameterDetail>>
    {
        private readonly Dictionary<int, SnapshotParameterDetail> byId = new Dictionary<int, SnapshotParameterDetail>();
        private readonly List<KeyValuePair<int, SnapshotParameterDetail>> items = new List<KeyValuePair<int, SnapshotParameterDetail>>();

        public int Count
        {
            get { return items.Count; }
        }

        public SnapshotParameterDetail this[int id]
        {
            get
            {
                SnapshotParameterDetail detail;
                return byId.TryGetValue(id, out detail) ? detail : null;
            }
        }

        public void Add(int id, SnapshotParameterDetail detail)
        {
            byId.Add(id, detail);
            items.Add(new KeyValuePair<int, SnapshotParameterDetail>(id, detail));
        }

        public IEnumerator<KeyValuePair<int, SnapshotParameterDetail>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SnapshotParameterDetail
    {
        public SnapshotParameterDetail(SnapshotModule module, int id)
        {
            Module = module;
            Id = id;
            Enumerations = new List<SnapshotParameterEnumeration>();
            Parameters = new List<SnapshotParameter>();
        }

        public SnapshotModule Module { get; private set; }
        public int Id { get; private set; }
        public string Description { get; set; }
        public string EnglishUnits { get; set; }
        public string MetricUnits { get; set; }
        public List<SnapshotParameterEnumeration> Enumerations { get; private set; }

        public bool IsEnum
        {
            get { return Enumerations.Count > 0; }
        }

        /// <summary>The samples of this parameter, by timestamp ascending (filled by the reader).</summary>
        public List<SnapshotParameter> Parameters { get; private set; }
    }

    public class SnapshotParameterEnumeration
    {
        public SnapshotParameterEnumeration(int value, string description)
        {
            Value = value;
            Description = description;
        }

        public int Value { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>One sample of a parameter; Timestamp is in ms on the Environment.TickCount base.</summary>
    public class SnapshotParameter
    {
        public SnapshotParameter(SnapshotParameterDetail detail, int timestamp)
        {
            Detail = detail;
            Timestamp = timestamp;
        }

        public SnapshotParameterDetail Detail { get; private set; }
        public int Timestamp { get; private set; }
        public string EnglishValue { get; set; }
        public string MetricValue { get; set; }
    }

    public class SnapshotFault
    {
        public SnapshotFault(int timestamp, string description)
        {
            Timestamp = timestamp;
            Description = description;
        }

        public int Timestamp { get; private set; }
        public string Description { get; private set; }
        public string FlashCode { get; set; }
        public string FlashCodeType { get; set; }
        public string Fmi { get; set; }
        public string FmiDescription { get; set; }
        public string Id { get; set; }
        public string IdType { get; set; }
        public string Occurrences { get; set; }
        public SnapshotModule Module { get; set; }
    }

    public class SnapshotBookmark
    {
        public SnapshotBookmark(int timestamp)
        {
            Timestamp = timestamp;
        }

        public int Timestamp { get; private set; }
    }

    public enum SnapshotRecordingStartedReason
    {
        User,
        ViewActivate
    }

    public class SnapshotRecordingStartedEventArgs : System.EventArgs
    {
        public SnapshotRecordingStartedEventArgs(SnapshotRecordingStartedReason reason)
        {
            Reason = reason;
        }

        public SnapshotRecordingStartedReason Reason { get; private set; }
    }

    public class SnapshotRecordingStoppedEventArgs : System.EventArgs
    {
        public SnapshotRecordingStoppedEventArgs(string recordingName)
        {
            RecordingName = recordingName;
        }

        /// <summary>The file written, or null when nothing was written (pre-trigger mode).</summary>
        public string RecordingName { get; private set; }
    }

    public delegate void SnapshotRecordingStoppedEventHandler(object sender, SnapshotRecordingStoppedEventArgs e);
}
