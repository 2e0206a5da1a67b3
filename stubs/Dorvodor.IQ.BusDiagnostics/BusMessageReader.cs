// Stand-in for the maker's BusMessageReader, which talks to an RP1210 bus adapter. There is no
// adapter here: the bus traffic comes from a data file, DORVODOR_RP1210_DATA or Rp1210Bus.txt in the
// program folder, with lines "cable|<hex id>", "speed|<protocol>|<text>" and
// "msg|<protocol>|<interval ms>|<hex bytes after the time stamp>", replayed in a loop while connected.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Dorvodor.IQ.BusDiagnostics
{
    public class BusMessageReader
    {
        public const string PathVariable = "DORVODOR_RP1210_DATA";
        private const int TimeStampLength = 5;
        private const int IdleWaitMs = 100;
        private const uint CableIdParameter = 65537u;

        private readonly short bufferSize;
        private readonly ManualResetEvent disconnected = new ManualResetEvent(true);
        private bool loaded;
        private uint cableId;
        private Dictionary<string, string> speeds;
        private Dictionary<string, List<KeyValuePair<int, byte[]>>> traffic;
        private List<KeyValuePair<int, byte[]>> messages;
        private int nextMessage;
        private DateTime connectTime;
        private volatile bool connected;

        public BusMessageReader(short bufferSize)
        {
            this.bufferSize = bufferSize;
            Protocol = string.Empty;
        }

        public string Protocol { get; set; }

        public bool IsConnected
        {
            get { return connected; }
        }

        /// <summary>The bus speed given for the connected protocol, or an empty string.</summary>
        public string ConnectionSpeed { get; private set; }

        /// <summary>Reads the traffic file; without it the adapter counts as absent.</summary>
        public void LoadRP1210Interface()
        {
            string path = Environment.GetEnvironmentVariable(PathVariable);
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rp1210Bus.txt");
            speeds = new Dictionary<string, string>();
            traffic = new Dictionary<string, List<KeyValuePair<int, byte[]>>>();
            cableId = 0;
            loaded = File.Exists(path);
            if (!loaded)
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('|');
                if (f[0] == "cable" && f.Length == 2)
                    cableId = uint.Parse(f[1].Trim(), NumberStyles.HexNumber);
                else if (f[0] == "speed" && f.Length == 3)
                    speeds[f[1]] = f[2].Trim();
                else if (f[0] == "msg" && f.Length == 4)
                {
                    if (!traffic.ContainsKey(f[1]))
                        traffic[f[1]] = new List<KeyValuePair<int, byte[]>>();
                    traffic[f[1]].Add(new KeyValuePair<int, byte[]>(int.Parse(f[2]), ParseBytes(f[3])));
                }
            }
        }

        public void UnloadRP1210Interface()
        {
            Disconnect();
            loaded = false;
        }

        public void Connect()
        {
            if (!loaded)
                throw new RP1210ClientConnectException((short)RP1210ErrorCode.CannotCommunicate);
            if (connected)
                throw new RP1210ClientConnectException((short)RP1210ErrorCode.AlreadyConnected);
            string speed;
            ConnectionSpeed = speeds.TryGetValue(Protocol, out speed) ? speed : string.Empty;
            if (!traffic.TryGetValue(Protocol, out messages))
                messages = new List<KeyValuePair<int, byte[]>>();
            nextMessage = 0;
            connectTime = DateTime.Now;
            disconnected.Reset();
            connected = true;
        }

        public void Disconnect()
        {
            connected = false;
            disconnected.Set();
        }

        /// <summary>
        /// Waits for the next message of the bus and copies it, after a 5-byte time stamp (4 bytes of
        /// milliseconds since connect, big-endian, and an echo byte), into buffer. Returns 0, or an
        /// RP1210 error code when not connected; size is 0 when nothing was read.
        /// </summary>
        public short ReadMessage(out short size, byte[] buffer)
        {
            size = 0;
            if (!connected)
                return (short)RP1210ErrorCode.ClientNotConnected;
            if (messages.Count == 0)
            {
                disconnected.WaitOne(IdleWaitMs, false);
                return 0;
            }
            KeyValuePair<int, byte[]> message = messages[nextMessage];
            nextMessage = (nextMessage + 1) % messages.Count;
            if (disconnected.WaitOne(message.Key, false))
                return 0;

            uint stamp = (uint)(DateTime.Now - connectTime).TotalMilliseconds;
            int length = Math.Min(Math.Min(buffer.Length, bufferSize), TimeStampLength + message.Value.Length);
            if (length < TimeStampLength)
                return (short)RP1210ErrorCode.InvalidArguments;
            buffer[0] = (byte)(stamp >> 24);
            buffer[1] = (byte)(stamp >> 16);
            buffer[2] = (byte)(stamp >> 8);
            buffer[3] = (byte)stamp;
            buffer[4] = 0;
            Array.Copy(message.Value, 0, buffer, TimeStampLength, length - TimeStampLength);
            size = (short)length;
            return 0;
        }

        /// <summary>GetStatus fills in the cable id (parameter 65537); other parameters read 0.</summary>
        public void Ioctl(IoctlCommand command, ref Config[] configs)
        {
            if (!connected)
                throw new RP1210Exception((short)RP1210ErrorCode.ClientNotConnected);
            if (command != IoctlCommand.GetStatus || configs == null)
                throw new RP1210Exception((short)RP1210ErrorCode.InvalidArguments);
            for (int i = 0; i < configs.Length; i++)
                configs[i].Value = configs[i].Parameter == CableIdParameter ? cableId : 0u;
        }

        private static byte[] ParseBytes(string text)
        {
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                bytes[i] = byte.Parse(parts[i], NumberStyles.HexNumber);
            return bytes;
        }
    }
}
