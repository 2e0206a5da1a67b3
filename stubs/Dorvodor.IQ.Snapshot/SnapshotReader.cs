// Stand-in for the maker's Dorvodor.IQ.Snapshot.SnapshotReader and SnapshotPlayer: load a .rec
// recording written by SnapshotRecorder.
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.IQ.Snapshot
{
    public class SnapshotReader
    {
        public SnapshotReader()
        {
            Clear();
        }

        public SnapshotHeader Header { get; internal set; }
        public int RecordingLength { get; internal set; }
        public IList<SnapshotModule> Modules { get; private set; }

        /// <summary>Every parameter detail of every module, in recorded order.</summary>
        public IList<SnapshotParameterDetail> ParameterDetails { get; private set; }

        /// <summary>Every sample, in recorded order.</summary>
        public IList<SnapshotParameter> Parameters { get; private set; }
        public IList<SnapshotFault> Faults { get; private set; }
        public IList<SnapshotBookmark> Bookmarks { get; private set; }

        /// <summary>Loads a recording; throws FormatException on a file that is not one.</summary>
        public void Load(string path)
        {
            Clear();
            SnapshotFile.Read(path, this);
            foreach (var detail in ParameterDetails)
            {
                // Stable sort: samples with one timestamp keep their recorded order.
                var sorted = detail.Parameters.OrderBy(p => p.Timestamp).ToList();
                detail.Parameters.Clear();
                detail.Parameters.AddRange(sorted);
            }
        }

        private void Clear()
        {
            Header = null;
            RecordingLength = 0;
            Modules = new List<SnapshotModule>();
            ParameterDetails = new List<SnapshotParameterDetail>();
            Parameters = new List<SnapshotParameter>();
            Faults = new List<SnapshotFault>();
            Bookmarks = new List<SnapshotBookmark>();
        }
    }

    /// <summary>Plays back a loaded recording (the program draws playback itself from the reader).</summary>
    public class SnapshotPlayer
    {
        public SnapshotPlayer(SnapshotReader reader)
        {
            Reader = reader;
        }

        public SnapshotReader Reader { get; private set; }
    }
}
