// Stand-in for the maker's bus-monitor helpers (Dorvodor.IQ.BusDiagnostics): the message queue
// between the reader thread and the screen, per-source message rates, and the bus activity tracker.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Keeps the last listSize messages until they are fetched. FetchMessageList moves them, oldest
    /// first, into the caller's first lists and tells how many lists it filled.
    /// </summary>
    public class BusMessageQueue
    {
        private readonly object sync = new object();
        private readonly short bufferSize;
        private readonly byte[][] ring;
        private readonly int[] lengths;
        private readonly MessageTiming timing;
        private int start;
        private int count;

        public BusMessageQueue(short bufferSize, short listSize, MessageTiming timing)
        {
            this.bufferSize = bufferSize;
            this.timing = timing;
            ring = new byte[listSize][];
            lengths = new int[listSize];
            for (int i = 0; i < listSize; i++)
                ring[i] = new byte[bufferSize];
        }

        /// <summary>Copies the message in and counts it for its source in the timing.</summary>
        public void AddMessage(byte[] message, short size)
        {
            int length = Math.Min(Math.Min((int)size, bufferSize), message.Length);
            lock (sync)
            {
                if (ring.Length == 0)
                    return;
                int slot = (start + count) % ring.Length;
                if (count == ring.Length)
                    start = (start + 1) % ring.Length;
                else
                    count++;
                Array.Copy(message, ring[slot], length);
                lengths[slot] = length;
            }
            if (timing != null)
                timing.AddMessage(message, length);
        }

        public void Clear()
        {
            lock (sync)
            {
                start = 0;
                count = 0;
            }
        }

        public void FetchMessageList(List<List<byte>> messageList, out int bufferUsed)
        {
            lock (sync)
            {
                bufferUsed = Math.Min(count, messageList.Count);
                for (int i = 0; i < messageList.Count; i++)
                {
                    messageList[i].Clear();
                    if (i < bufferUsed)
                    {
                        int slot = (start + i) % ring.Length;
                        for (int b = 0; b < lengths[slot]; b++)
                            messageList[i].Add(ring[slot][b]);
                    }
                }
                start = 0;
                count = 0;
            }
        }
    }

    /// <summary>
    /// Message rates per source (J1939 source address, J1708 MID) over a sliding window of
    /// windowSeconds; a source silent for timeoutSeconds shows 0. CAN traffic is not timed.
    /// </summary>
    public class MessageTiming
    {
        private const int TimeStampLength = 5;
        private readonly object sync = new object();
        private readonly long windowMs;
        private readonly long timeoutMs;
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Dictionary<string, Queue<long>> arrivals = new Dictionary<string, Queue<long>>();
        private long startMs;
        private int sourceOffset = -1;
        private string nameFormat;

        public MessageTiming(int windowSeconds, int timeoutSeconds)
        {
            windowMs = windowSeconds * 1000L;
            timeoutMs = timeoutSeconds * 1000L;
        }

        public void SetProtocolParameters(string protocolName)
        {
            lock (sync)
            {
                switch (protocolName)
                {
                    case "J1939 - Ch1":
                    case "J1939 - Ch2":
                        // time stamp, PGN (3 bytes), priority, then the source address
                        sourceOffset = TimeStampLength + 4;
                        nameFormat = "SA {0}";
                        break;
                    case "J1708":
                        sourceOffset = TimeStampLength;
                        nameFormat = "MID {0}";
                        break;
                    default:
                        sourceOffset = -1;
                        break;
                }
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                arrivals.Clear();
                startMs = clock.ElapsedMilliseconds;
            }
        }

        internal void AddMessage(byte[] message, int length)
        {
            lock (sync)
            {
                if (sourceOffset < 0 || length <= sourceOffset)
                    return;
                string name = string.Format(nameFormat, message[sourceOffset]);
                Queue<long> times;
                if (!arrivals.TryGetValue(name, out times))
                    arrivals[name] = times = new Queue<long>();
                times.Enqueue(clock.ElapsedMilliseconds);
            }
        }

        /// <summary>Sets moduleList[source] to its messages per second.</summary>
        public void UpdateModuleList(SortedList<string, double> moduleList)
        {
            lock (sync)
            {
                long now = clock.ElapsedMilliseconds;
                double seconds = Math.Max(1.0, Math.Min(windowMs, now - startMs) / 1000.0);
                foreach (KeyValuePair<string, Queue<long>> source in arrivals)
                {
                    Queue<long> times = source.Value;
                    while (times.Count > 0 && now - times.Peek() > windowMs)
                        times.Dequeue();
                    bool silent = times.Count == 0 || now - LastOf(times) > timeoutMs;
                    moduleList[source.Key] = silent ? 0.0 : times.Count / seconds;
                }
            }
        }

        private static long LastOf(Queue<long> times)
        {
            long last = 0;
            foreach (long t in times)
                last = t;
            return last;
        }
    }

    /// <summary>
    /// Judges the bus from the number of messages seen per check: Checking after Start, Active while
    /// messages come, Idle after IdleMs without any, Cancelled after Reset. Calls back on each change.
    /// </summary>
    public class BusStatusTracker
    {
        private const long IdleMs = 2000;
        private readonly Action<BusStatus> statusChanged;
        private readonly Stopwatch clock = new Stopwatch();
        private BusStatus status = BusStatus.None;
        private bool running;

        public BusStatusTracker(Action<BusStatus> statusChanged)
        {
            this.statusChanged = statusChanged;
        }

        public void Start()
        {
            running = true;
            clock.Reset();
            clock.Start();
            SetStatus(BusStatus.Checking);
        }

        public void Reset()
        {
            running = false;
            clock.Reset();
            SetStatus(BusStatus.Cancelled);
        }

        public void TestBusStatus(int messageCount)
        {
            if (!running)
                return;
            if (messageCount > 0)
            {
                clock.Reset();
                clock.Start();
                SetStatus(BusStatus.Active);
            }
            else if (clock.ElapsedMilliseconds >= IdleMs)
            {
                SetStatus(BusStatus.Idle);
            }
        }

        private void SetStatus(BusStatus value)
        {
            if (status == value)
                return;
            status = value;
            if (statusChanged != null)
                statusChanged(value);
        }
    }
}
