// Stand-in for the maker's Dorvodor.IQ.Snapshot.SnapshotRecorder: records parameter samples, faults
// and bookmarks; a normal recording stops by itself after MaxRecordingLength and is written to
// RecordingName; a pre-trigger recording keeps a rolling buffer of PreTriggerDuration ms for Save.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dorvodor.IQ.Snapshot
{
    public class SnapshotRecorder
    {
        private readonly object sync = new object();
        private readonly List<SnapshotParameter> samples = new List<SnapshotParameter>();
        private readonly List<SnapshotFault> faults = new List<SnapshotFault>();
        private readonly List<SnapshotBookmark> bookmarks = new List<SnapshotBookmark>();
        private Timer stopTimer;
        private int startTicks;
        private int stoppedLength;
        private bool recording;
        private bool preTrigger;
        private int generation;

        public SnapshotRecorder()
        {
            Modules = new List<SnapshotModule>();
            MaxRecordingLength = 20 * 60000;
            PreTriggerDuration = 15000;
        }

        public event EventHandler<SnapshotRecordingStartedEventArgs> RecordingStarted;
        public event SnapshotRecordingStoppedEventHandler RecordingStopped;

        public SnapshotHeader Header { get; set; }
        public IList<SnapshotModule> Modules { get; private set; }

        /// <summary>Length in ms after which a normal recording stops by itself.</summary>
        public int MaxRecordingLength { get; set; }

        /// <summary>Length in ms of the rolling buffer kept in pre-trigger mode.</summary>
        public int PreTriggerDuration { get; set; }

        /// <summary>The .rec file a normal recording is written to when it stops.</summary>
        public string RecordingName { get; set; }

        public bool Recording
        {
            get { lock (sync) { return recording; } }
        }

        public bool RecordingPreTrigger
        {
            get { lock (sync) { return preTrigger; } }
        }

        /// <summary>Elapsed ms of the running recording, or the length of the last one.</summary>
        public int RecordingLength
        {
            get
            {
                lock (sync)
                {
                    return (recording || preTrigger) ? unchecked(Environment.TickCount - startTicks) : stoppedLength;
                }
            }
        }

        public void Start()
        {
            Start(SnapshotRecordingStartedReason.User);
        }

        /// <summary>
        /// Starts a recording; ViewActivate starts the rolling pre-trigger buffer instead of a
        /// recording to RecordingName.
        /// </summary>
        public void Start(SnapshotRecordingStartedReason reason)
        {
            lock (sync)
            {
                StopTimer();
                samples.Clear();
                faults.Clear();
                bookmarks.Clear();
                stoppedLength = 0;
                startTicks = Environment.TickCount;
                generation++;
                preTrigger = reason == SnapshotRecordingStartedReason.ViewActivate;
                recording = !preTrigger;
                if (recording && MaxRecordingLength > 0)
                {
                    stopTimer = new Timer(OnMaxLengthReached, generation, MaxRecordingLength, Timeout.Infinite);
                }
            }

            var handler = RecordingStarted;
            if (handler != null)
            {
                handler(this, new SnapshotRecordingStartedEventArgs(reason));
            }
        }

        /// <summary>
        /// Stops the recording. A normal recording is written to RecordingName; a pre-trigger
        /// buffer is kept for Save.
        /// </summary>
        public void Stop()
        {
            StopCore(true);
        }

        private void StopCore(bool rethrow)
        {
            string written = null;
            Exception error = null;
            lock (sync)
            {
                if (!recording && !preTrigger)
                {
                    return;
                }
                StopTimer();
                stoppedLength = unchecked(Environment.TickCount - startTicks);
                if (recording)
                {
                    recording = false;
                    if (MaxRecordingLength > 0 && stoppedLength > MaxRecordingLength)
                    {
                        stoppedLength = MaxRecordingLength;
                    }
                    try
                    {
                        SnapshotFile.Write(RecordingName, Header, stoppedLength, Modules, samples, faults, bookmarks);
                        written = RecordingName;
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }
                else
                {
                    preTrigger = false;
                    TrimPreTrigger();
                }
            }

            var handler = RecordingStopped;
            if (handler != null)
            {
                handler(this, new SnapshotRecordingStoppedEventArgs(written));
            }

            // The stop event is raised even when the file could not be written; the automatic stop
            // runs on a timer thread and must not throw there.
            if (error != null && rethrow)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Writes what is held now (in pre-trigger mode the last PreTriggerDuration ms) as a
        /// recording file.
        /// </summary>
        public void Save(string path)
        {
            lock (sync)
            {
                int length;
                if (recording)
                {
                    length = unchecked(Environment.TickCount - startTicks);
                }
                else
                {
                    TrimPreTrigger();
                    length = samples.Count == 0 ? 0 : unchecked(samples[samples.Count - 1].Timestamp - samples[0].Timestamp);
                    if (length == 0 && samples.Count > 0)
                    {
                        // A single sample still makes a playable recording.
                        length = Math.Max(1, Math.Min(stoppedLength, PreTriggerDuration));
                    }
                }
                SnapshotFile.Write(path, Header, length, Modules, samples, faults, bookmarks);
            }
        }

        public void RecordParameter(SnapshotParameter parameter)
        {
            lock (sync)
            {
                if (recording || preTrigger)
                {
                    samples.Add(parameter);
                    if (preTrigger)
                    {
                        TrimPreTrigger();
                    }
                }
            }
        }

        public void RecordFault(SnapshotFault fault)
        {
            lock (sync)
            {
                if (recording || preTrigger)
                {
                    faults.Add(fault);
                }
            }
        }

        public void RecordBookmark(SnapshotBookmark bookmark)
        {
            lock (sync)
            {
                if (recording || preTrigger)
                {
                    bookmarks.Add(bookmark);
                }
            }
        }

        private void OnMaxLengthReached(object state)
        {
            // A timer of an earlier recording does not stop a later one.
            lock (sync)
            {
                if ((int)state != generation)
                {
                    return;
                }
            }
            StopCore(false);
        }

        private void StopTimer()
        {
            if (stopTimer != null)
            {
                stopTimer.Dispose();
                stopTimer = null;
            }
        }

        /// <summary>Drops what is older than PreTriggerDuration before the newest sample.</summary>
        private void TrimPreTrigger()
        {
            if (samples.Count == 0)
            {
                return;
            }
            int newest = samples[samples.Count - 1].Timestamp;
            Predicate<int> old = t => unchecked(newest - t) > PreTriggerDuration;
            int count = 0;
            while (count < samples.Count && old(samples[count].Timestamp))
            {
                count++;
            }
            samples.RemoveRange(0, count);
            faults.RemoveAll(f => old(f.Timestamp));
            bookmarks.RemoveAll(b => old(b.Timestamp));
        }
    }
}
