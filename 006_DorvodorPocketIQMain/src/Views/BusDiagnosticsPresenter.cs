/*
 * Drives a bus diagnostics screen for an RP1210 adapter. It reacts to view events, reads a cable
 * ID, connects on the chosen protocol and streams bus messages into a queue that the view's timer
 * drains. Slow adapter work runs on thread-pool threads and on a dedicated background reader
 * thread, and each ...Complete routine is run through RootWorkItem.Invoke. Opening a connection
 * runs in a fixed order: ReadCableIdThread, then ReadCableIdComplete, then BeginConnect, then
 * ConnectThread, which starts the reader thread only after Connect succeeds. The reader, queue,
 * module list and timing object are shared between those threads and the timer handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.BusDiagnostics;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class BusDiagnosticsPresenter
    {
        /// <summary>
        /// Used as the reader's buffer size, the queue's per-message size and the initial capacity
        /// of every row in messageList.
        /// </summary>
        private const short MessageBufferSize = 2048;
        private const int ModuleListCapacity = 20;           // initial capacity for list of modules on this bus

        /// <summary>
        /// Shared by the UI handlers, the thread-pool work items and BusMessageThread; its
        /// IsConnected state controls the reader loop.
        /// </summary>
        private BusMessageReader reader;
        /// <summary>
        /// Filled by BusMessageThread and drained on each view timer tick through FetchMessageList.
        /// </summary>
        private BusMessageQueue queue;

        private Thread busMessageThread;
        /// <summary>
        /// Preallocated rows, one per message slot the view fetches, reused on every timer tick
        /// instead of being rebuilt.
        /// </summary>
        private List<List<byte>> messageList;
        private SortedList<string, double> moduleList;
        private MessageTiming messageTiming;
        /// <summary>
        /// Counts timer ticks since BeginConnect; compared against messageUpdateInterval to
        /// throttle module list refreshes.
        /// </summary>
        private int messageUpdateCount;
        private int messageUpdateInterval;

        private BusStatusTracker busStatusTracker;

        /// <summary>
        /// These strings must match the case labels in SetProtocolParameters, or the protocol falls
        /// to the default interval of 0.
        /// </summary>
        readonly string[] protocols = new string[] { "J1939 - Ch1", "J1939 - Ch2", "J1708", "CAN - Ch1", "CAN - Ch2" };

        public BusDiagnosticsPresenter(IBusDiagnosticsView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.ProtocolChanged += View_ProtocolChanged;
            View.OpenConnection += View_OpenConnection;
            View.CloseConnection += View_CloseConnection;
            View.MessageTimerEvent += View_MessageTimerEvent;

            messageList = new List<List<byte>>(View.FetchMessageListSize);
            for (int i = 0; i < View.FetchMessageListSize; i++)
            {
                messageList.Add(new List<byte>(MessageBufferSize));
            }

            reader = new BusMessageReader(MessageBufferSize);
            moduleList = new SortedList<string, double>(ModuleListCapacity);

            messageTiming = new MessageTiming(10, 5);
            queue = new BusMessageQueue(MessageBufferSize, View.FetchMessageListSize, messageTiming);

            // The tracker reports status changes back through OnUpdateBusStatus, which writes them
            // to the view.
            busStatusTracker = new BusStatusTracker(OnUpdateBusStatus);
        }

        public IBusDiagnosticsView View
        {
            get;
            private set;
        }

        public bool IsConnected
        {
            get { return reader.IsConnected; }
        }

        private void OnUpdateBusStatus(BusStatus busStatus)
        {
            View.BusStatus = busStatus;
        }

        /// <summary>
        /// Ignored while connected, so a new protocol takes effect only after a disconnect; the
        /// interval, the timing object and the reader all receive the same name.
        /// </summary>
        public void SetProtocol(string protocolName)
        {
            if (IsConnected == false)
            {
                SetProtocolParameters(protocolName);
                messageTiming.SetProtocolParameters(protocolName);
                reader.Protocol = protocolName;
            }
        }

        /// <summary>
        /// The interval is in timer ticks between module list refreshes. For example, J1939
        /// refreshes every 10 ticks and J1708 every 40, while CAN and unknown names get 0, which
        /// turns refreshes off.
        /// </summary>
        private void SetProtocolParameters(string protocolName)
        {
            switch (protocolName)
            {
                case "J1939 - Ch1":
                case "J1939 - Ch2":
                    messageUpdateInterval = 10;
                    break;

                case "J1708":
                    messageUpdateInterval = 40;
                    break;

                case "CAN - Ch1":
                case "CAN - Ch2":
                    messageUpdateInterval = 0;
                    break;

                default:
                    messageUpdateInterval = 0;
                    break;
            }
        }

        /// <summary>
        /// First step of opening a connection; the cable ID is read on a pool thread before
        /// BeginConnect runs.
        /// </summary>
        private void BeginReadCableId()
        {
            View.BusStatus = BusStatus.DetectSpeed;
            View.CableId = "Detecting...";
            View.ConnectionSpeed = string.Empty;

            // queue the method to run
            ThreadPool.QueueUserWorkItem(ReadCableIdThread);
        }

        private void BeginConnect()
        {
            try
            {
                // Prevents a second session from resetting the queue and starting another reader
                // thread while one is active.
                if (IsConnected == true)
                {
                    return;
                }

                View.BusStatus = BusStatus.DetectSpeed;
                View.ConnectionSpeed = "Detecting...";

                // Per-session state is reset here, on the calling thread, before any message can
                // be queued.
                busStatusTracker.Start();
                messageUpdateCount = 0;
                queue.Clear();
                moduleList.Clear();
                messageTiming.Clear();

                // The thread is only created here; ConnectThread starts it after reader.Connect
                // succeeds, so its loop begins with IsConnected true.
                busMessageThread = new Thread(BusMessageThread);
                busMessageThread.Name = "BusMessageThread";
                busMessageThread.IsBackground = true;
                busMessageThread.Priority = ThreadPriority.AboveNormal;

                ThreadPool.QueueUserWorkItem(ConnectThread);
            }
            catch
            {
                // A setup failure queues a disconnect to reset the reader and view, then rethrows
                // to the caller.
                BeginDisconnect();
                throw;
            }
        }

        /// <summary>
        /// Any exception from Connect or Start is captured and passed to ConnectComplete instead of
        /// escaping on the pool thread.
        /// </summary>
        private void ConnectThread(object o)
        {
            Exception rpEx = null;

            try
            {
                reader.Connect();

                busMessageThread.Start();
            }
            catch (Exception ex)
            {
                rpEx = ex;
            }

            // Invoke the completion routine on the main thread.
            // Otherwise the MessageBox will be behind the main form.
            RootWorkItem.Invoke(new Action(() => ConnectComplete(rpEx)));
        }

        private void ConnectComplete(Exception ex)
        {
            if (ex == null)
            {
                View.Connected = true;
                View.ConnectionSpeed = reader.ConnectionSpeed;
            }
            else
            {
                string message = GetExceptionMessage(ex);
                View.ShowRp1210Error(message);
                // A failed connect is followed by a disconnect so that the view and bus status
                // tracker are reset.
                BeginDisconnect();
            }
        }

        /// <summary>
        /// Returns at once; the disconnect itself runs on a pool thread and DisconnectComplete
        /// updates the view afterwards.
        /// </summary>
        public void BeginDisconnect()
        {
            ThreadPool.QueueUserWorkItem(DisconnectThread);
        }

        private void DisconnectThread(object o)
        {
            Exception rpEx = null;
            try
            {
                reader.Disconnect();
            }
            catch (Exception ex)
            {
                rpEx = ex;
            }

            // Invoke the completion routine on the main thread.
            // Otherwise the MessageBox will be behind the main form.
            RootWorkItem.Invoke(new Action(() => DisconnectComplete(rpEx)));
        }

        private void DisconnectComplete(Exception ex)
        {
            // The view is marked disconnected and the tracker reset even when Disconnect threw.
            View.Connected = false;
            busStatusTracker.Reset();

            if (ex != null)
            {
                string message = GetExceptionMessage(ex);
                View.ShowRp1210Error(message);
            }
        }

        /// <summary>
        /// While connected to the RP1210 adapter a thread is running this method.
        /// It continuously reads messages from the adapter and updates the UI list.
        /// </summary>
        private void BusMessageThread()
        {
            string messageText = null;
            short rp1210ErrorCode = 0;
            short rp1210MessageSize = 0;

            try
            {
                byte[] readBuffer = new byte[MessageBufferSize];

                // The loop ends when a disconnect clears IsConnected, on a fatal error code, or on
                // an exception.
                while (IsConnected)
                {
                    rp1210ErrorCode = reader.ReadMessage(out rp1210MessageSize, readBuffer);
                    // A read that returns after a disconnect is dropped instead of being queued or
                    // reported as an error.
                    if (IsConnected == false)
                    {
                        break;
                    }

                    // A positive size is queued. A size of 0 with a code of 127 or below is
                    // ignored and reading continues. A code above 127, for example 128, is fatal:
                    // its text is built, a disconnect is queued and the loop exits.
                    if (rp1210MessageSize > 0)
                    {
                        queue.AddMessage(readBuffer, rp1210MessageSize);
                    }
                    else if (rp1210ErrorCode > 127)
                    {
                        RP1210Exception ex = new RP1210Exception(rp1210ErrorCode);
                        messageText = GetExceptionMessage(ex);

                        BeginDisconnect();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // GetExceptionMessage yields an empty string for exceptions other than
                // RP1210Exception, so BusMessageComplete shows nothing for them.
                messageText = GetExceptionMessage(ex);
            }

            // Invoke the completion routine on the main thread.
            // Otherwise the MessageBox will be behind the main form.
            RootWorkItem.Invoke(new Action(() => BusMessageComplete(messageText)));
        }

        private void BusMessageComplete(string message)
        {
            // A normal end of the loop leaves the message null, so no error is shown.
            if (String.IsNullOrEmpty(message) == false)
            {
                View.ShowRp1210Error(message);
            }
        }

        private void UpdateModuleMessageTimings()
        {
            if (messageUpdateInterval != 0)
            {
                // Because of the post-increment, the first tick (count 0) refreshes. With an
                // interval of 10 the refreshes then fall on ticks 0, 10, 20 and so on.
                if ((messageUpdateCount++ % messageUpdateInterval) == 0)
                {
                    messageTiming.UpdateModuleList(moduleList);
                    View.UpdateModuleList(moduleList);
                }
            }
        }

        private void UpdateBusStatus(int messageCount)
        {
            busStatusTracker.TestBusStatus(messageCount);
        }

        /// <summary>
        /// Builds text only for RP1210Exception and its subclasses, adding a "Connection error: "
        /// prefix for connect failures; a null or other exception gives "".
        /// </summary>
        private string GetExceptionMessage(Exception e)
        {
            StringBuilder sb = new StringBuilder();

            if (e != null)
            {
                RP1210Exception rpEx = e as RP1210Exception;
                if (rpEx != null)
                {
                    if (rpEx is RP1210ClientConnectException)
                    {
                        sb.Append("Connection error: ");
                    }

                    sb.Append(GetRP1210ExceptionMessage(rpEx));
                }
            }

            return sb.ToString();
        }

        private string GetRP1210ExceptionMessage(RP1210Exception rpEx)
        {
            // Several codes map to one message; an unlisted code is formatted through the enum,
            // for example as "RP1210 error. (Name)".
            RP1210ErrorCode code = (RP1210ErrorCode)(((RP1210Exception)rpEx).ErrorCode);
            switch (code)
            {
                case RP1210ErrorCode.CannotCommunicate:
                    return "DLL not initialized.";
                case RP1210ErrorCode.InvalidClientId:
                case RP1210ErrorCode.NoConnectionStarted:
                case RP1210ErrorCode.AlreadyConnected:
                case RP1210ErrorCode.ClientNotConnected:
                    return "Client not connected.";
                case RP1210ErrorCode.HardwareNotResponding:
                case RP1210ErrorCode.ReceiveBufferEmpty:
                case RP1210ErrorCode.InvalidConfiguration:
                case RP1210ErrorCode.CannotConnected:
                    return "Device not responding.";
                case RP1210ErrorCode.Queue_Full:
                case RP1210ErrorCode.InvalidHandle:
                case RP1210ErrorCode.InvalidArguments:
                case RP1210ErrorCode.SendError:
                case RP1210ErrorCode.Queue_Near_Full:
                    return "Queue full or corrupt.";
                case RP1210ErrorCode.Invalid_Adapter:
                    return "Adapter not responding.";
                default:
                    return string.Format("RP1210 error. ({0})", code);
            }
        }


        /// <summary>
        /// Each activation loads the RP1210 interface and resets the view, pairing with the unload
        /// in View_Deactivated.
        /// </summary>
        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            moduleList.Clear();
            reader.LoadRP1210Interface();

            View.Connected = false;
            View.ShowProtocols(protocols);
            View.BusStatus = BusStatus.Disconnected;
            View.CableId = null;
            View.ConnectionSpeed = null;
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Unlike BeginDisconnect, this disconnects synchronously on the calling thread, so the
            // interface is unloaded only after the disconnect returns.
            reader.Disconnect();
            reader.UnloadRP1210Interface();
            View.BusStatus = BusStatus.None;
        }

        private void View_CloseConnection(object sender, EventArgs e)
        {
            if (IsConnected)
            {
                BeginDisconnect();
            }
        }

        /// <summary>
        /// On each timer tick this fetches queued messages into the reusable rows, refreshes module
        /// timings when the interval is due, hands the rows to the view and feeds the fetched
        /// amount to the status tracker.
        /// </summary>
        private void View_MessageTimerEvent(object sender, EventArgs e)
        {
            int bufferUsed;
            queue.FetchMessageList(messageList, out bufferUsed);

            UpdateModuleMessageTimings();

            View.AddMessageList(messageList, bufferUsed);

            UpdateBusStatus(bufferUsed);
        }

        private void View_OpenConnection(object sender, EventArgs e)
        {
            // Ignored while connected, so repeated open requests do not start a second cable read
            // and connect.
            if (IsConnected == false)
            {
                View.BusStatus = BusStatus.None;
                BeginReadCableId();
            }
        }

        private void View_ProtocolChanged(object sender, GenericEventArgs<string> e)
        {
            // If already connected, SetProtocol changes nothing, yet the status below is still set
            // to Disconnected.
            SetProtocol(e.Value);

            View.BusStatus = BusStatus.None;
            View.BusStatus = BusStatus.Disconnected;
        }

        /// <summary>
        /// Runs on a pool thread; the adapter calls in ReadCableId can block.
        /// </summary>
        private void ReadCableIdThread(object state)
        {
            string cableId = ReadCableId();

            // Invoke the method back on the main thread since the threadpool
            // thread can't update the UI.
            RootWorkItem.Invoke(new Action(() => ReadCableIdComplete(cableId)));
        }

        private void ReadCableIdComplete(string cableId)
        {
            View.CableId = cableId;
            // By the time BeginConnect runs, ReadCableId's finally block has disconnected the
            // query connection and restored the user's protocol.
            BeginConnect();
        }

        private string ReadCableId()
        {
            // Saved here so that the finally block can put it back after the temporary connection.
            string protocol = reader.Protocol;

            try
            {
                if (reader.IsConnected == true)
                {
                    reader.Disconnect();
                }

                // The query connects with the protocol string "NULL" rather than the selected bus
                // protocol.
                reader.Protocol = "NULL";
                reader.Connect();

                if (reader.IsConnected)
                {
                    // Four status parameters are requested, but only the Value of the second entry
                    // is used. It is formatted as uppercase hex, for example 255 gives "FF".
                    Config[] configs = new Config[4];
                    configs[0].Parameter = 65536u;
                    configs[1].Parameter = 65537u;
                    configs[2].Parameter = 65538u;
                    configs[3].Parameter = 65539u;

                    // request the cable id
                    reader.Ioctl(IoctlCommand.GetStatus, ref configs);

                    uint cableId = configs[1].Value;
                    return cableId.ToString("X");
                }
                else
                {
                    // Failure texts are returned in place of an ID and shown to the user as the
                    // cable ID.
                    return "RP1210 Not Connected";
                }
            }
            catch
            {
                return "Error Getting Cable ID";
            }
            finally
            {
                // On every return path the query connection is closed and the protocol restored,
                // so the connection opened here is not carried into BeginConnect.
                if (reader.IsConnected)
                {
                    reader.Disconnect();
                }

                reader.Protocol = protocol;
            }
        }
    }
}
