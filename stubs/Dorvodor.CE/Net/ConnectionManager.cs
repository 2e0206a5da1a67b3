// Stand-in for the maker's Dorvodor.CE.Net.CM (managed wrapper of the Windows Embedded Compact 7 Connection Manager).
// No Connection Manager exists off the device: ConnectionManagerSession keeps the connection configs in memory
// (shared by all sessions of the process); a config that is acquired counts as connected. The NativeWifi stand-in's
// radio is the same one: it fills these configs from its networks file and shows the acquired one as connected.
using System;
using System.Collections.Generic;
using System.Threading;
using Dorvodor.CE.Net.CM.Enumerations;

namespace Dorvodor.CE.Net.CM.Enumerations
{
    public enum CM_NOTIFICATION_CODE
    {
        CM_NOTIFICATION_TYPE_UNKNOWN = 0,
        CM_NOTIFICATION_TYPE_CONFIG_UPDATE = 1,
        CM_NOTIFICATION_TYPE_CONNECTION_START = 2,
        CM_NOTIFICATION_TYPE_CONNECTION_END = 3,
        CM_NOTIFICATION_TYPE_CONNECTION_UNAVAILABLE = 4
    }

    public enum CM_CONNECTION_STATE
    {
        UNKNOWN = 0,
        DISCONNECTED = 1,
        CONNECTING = 2,
        CONNECTED = 3
    }
}

namespace Dorvodor.CE.Net.CM
{
    public enum CM_CONNECTION_CONNECT_BEHAVIOR
    {
        MANUAL = 0,
        AUTO = 1
    }

    public enum CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM
    {
        ZERO_TO_TRIES_TO_INFINITY = 0
    }

    /// <summary>Connection Manager constants and the notification payload (also reachable as top-level CM_NOTIFICATION).</summary>
    public static class CM
    {
        /// <summary>Type of Wi-Fi connection configs.</summary>
        public static readonly Guid CM_CSP_WIFI_TYPE = new Guid("7d1a2c5e-0f3b-4a51-9c1e-2b6f00d1a001");

        public enum CM_PRIORITY
        {
            NORMAL = 0,
            NORMAL_IF_NETWORK_IS_WIFI = 1
        }

        public enum CM_CHARACTERISTIC
        {
            CM_NO_CHARACTERISTIC = 0
        }

        /// <summary>Notification kinds, as values of CM_NOTIFICATION_CODE.</summary>
        public static class CM_NOTIFICATION_TYPE
        {
            public const CM_NOTIFICATION_CODE CONFIG_UPDATE = CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONFIG_UPDATE;
            public const CM_NOTIFICATION_CODE CONNECTION_START = CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONNECTION_START;
            public const CM_NOTIFICATION_CODE CONNECTION_END = CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONNECTION_END;
            public const CM_NOTIFICATION_CODE CONNECTION_UNAVAILABLE = CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONNECTION_UNAVAILABLE;
        }

        /// <summary>Connection states, as values of Enumerations.CM_CONNECTION_STATE.</summary>
        public static class CM_CONNECTION_STATE
        {
            public const Enumerations.CM_CONNECTION_STATE UNKNOWN = Enumerations.CM_CONNECTION_STATE.UNKNOWN;
            public const Enumerations.CM_CONNECTION_STATE DISCONNECTED = Enumerations.CM_CONNECTION_STATE.DISCONNECTED;
            public const Enumerations.CM_CONNECTION_STATE CONNECTING = Enumerations.CM_CONNECTION_STATE.CONNECTING;
            public const Enumerations.CM_CONNECTION_STATE CONNECTED = Enumerations.CM_CONNECTION_STATE.CONNECTED;
        }

        public class CM_NOTIFICATION
        {
            protected CM_NOTIFICATION(CM_NOTIFICATION_CODE type, string connection, Enumerations.CM_CONNECTION_STATE state)
            {
                this.Type = type;
                this.StateUpdate = new CM_STATE_UPDATE(connection, state);
                this.ConfigUpdate = new CM_CONFIG_UPDATE(connection);
            }

            public CM_NOTIFICATION_CODE Type { get; private set; }

            public CM_STATE_UPDATE StateUpdate { get; private set; }

            public CM_CONFIG_UPDATE ConfigUpdate { get; private set; }
        }

        public class CM_STATE_UPDATE
        {
            public CM_STATE_UPDATE(string connection, Enumerations.CM_CONNECTION_STATE state)
            {
                this.szConnection = connection;
                this.State = state;
            }

            public string szConnection { get; private set; }

            public Enumerations.CM_CONNECTION_STATE State { get; private set; }
        }

        public class CM_CONFIG_UPDATE
        {
            public CM_CONFIG_UPDATE(string connection)
            {
                this.szConnection = connection;
            }

            public string szConnection { get; private set; }
        }
    }

    /// <summary>A Connection Manager notification.</summary>
    public class CM_NOTIFICATION : CM.CM_NOTIFICATION
    {
        public CM_NOTIFICATION(CM_NOTIFICATION_CODE type, string connection, CM_CONNECTION_STATE state)
            : base(type, connection, state)
        {
        }
    }

    public delegate void CmNotificationHandler(CM_NOTIFICATION notification);

    public class CmException : Exception
    {
        public CmException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Wi-Fi part of a connection config.</summary>
    public class CM_WIFI_INFO
    {
        public int Version { get; set; }

        public bool InterfaceSpecific { get; set; }

        public Guid InterfaceGuid { get; set; }

        public int cbDevConfig { get; set; }

        public int cbUserDataOffset { get; set; }

        /// <summary>The WLAN profile XML.</summary>
        public string DevConfigXml { get; set; }
    }

    /// <summary>A connection config (on the device a view over a native buffer; here a property bag).</summary>
    public class CM_CONNECTION_CONFIG
    {
        private readonly CM_WIFI_INFO wifiInfo = new CM_WIFI_INFO();

        public CM_CONNECTION_CONFIG(byte[] buffer)
        {
            this.Buffer = buffer;
        }

        public byte[] Buffer { get; private set; }

        public int Version { get; set; }

        public string szDescription { get; set; }

        public Guid Type { get; set; }

        public int Characteristic1 { get; set; }

        public int Characteristic2 { get; set; }

        public int Characteristic3 { get; set; }

        public CM_CONNECTION_CONNECT_BEHAVIOR ConnectBehavior { get; set; }

        public CM_TIME_BASED_AUTO_RECONNECT_ALGORITHM ReconnectAlg { get; set; }

        public int DelaySec { get; set; }

        public int Attempts { get; set; }

        public int AttemptsExceededDelaySec { get; set; }

        public bool fEnabled { get; set; }

        public int cbTypeSpecificInfo { get; set; }

        public CM_WIFI_INFO WiFiSpecificInfo
        {
            get { return this.wifiInfo; }
        }
    }

    public class CM_CONNECTION_DETAILS
    {
        public CM_CONNECTION_DETAILS(byte[] buffer)
        {
            this.Buffer = buffer;
        }

        public byte[] Buffer { get; private set; }

        public int Version { get; set; }

        public string szName { get; set; }

        public Guid Type { get; set; }

        public CM_CONNECTION_STATE State { get; set; }
    }

    public class ConnectionManagerSession : IDisposable
    {
        private static readonly object StoreLock = new object();
        private static readonly Dictionary<string, CM_CONNECTION_CONFIG> Configs = new Dictionary<string, CM_CONNECTION_CONFIG>();
        private static readonly Dictionary<string, CM_CONNECTION_STATE> States = new Dictionary<string, CM_CONNECTION_STATE>();
        private static readonly Queue<CM_NOTIFICATION> Pending = new Queue<CM_NOTIFICATION>();
        private static bool draining;
        private static event CmNotificationHandler AllSessions;

        private bool disposed;

        public event CmNotificationHandler CmNotification;

        public ConnectionManagerSession()
        {
            AllSessions += this.Forward;
        }

        public CM.CM_PRIORITY Priority { get; private set; }

        /// <summary>
        /// The value is only stored; nothing in this class reads Priority, so it has no effect on
        /// which config AcquireConnection connects.
        /// </summary>
        public void SetPriority(CM.CM_PRIORITY priority)
        {
            this.Priority = priority;
        }

        public List<string> GetConnectionNames()
        {
            lock (StoreLock)
            {
                return new List<string>(Configs.Keys);
            }
        }

        public CM_CONNECTION_CONFIG GetConnectionConfiguration(string name)
        {
            lock (StoreLock)
            {
                CM_CONNECTION_CONFIG config;
                if (!Configs.TryGetValue(name, out config))
                {
                    throw new CmException("No connection config named " + name);
                }
                return config;
            }
        }

        /// <summary>Details of a stored connection, or null when no config has that name.</summary>
        public CM_CONNECTION_DETAILS GetConnectionDetails(string name)
        {
            lock (StoreLock)
            {
                CM_CONNECTION_CONFIG config;
                if (name == null || !Configs.TryGetValue(name, out config))
                {
                    return null;
                }
                CM_CONNECTION_DETAILS details = new CM_CONNECTION_DETAILS(new byte[0]);
                details.Version = 1;
                details.szName = name;
                details.Type = config.Type;
                details.State = States[name];
                return details;
            }
        }

        public void AddConnectionConfiguration(string name, CM_CONNECTION_CONFIG config)
        {
            lock (StoreLock)
            {
                if (Configs.ContainsKey(name))
                {
                    throw new CmException("A connection config named " + name + " exists");
                }
                Configs[name] = config;
                States[name] = CM_CONNECTION_STATE.UNKNOWN;
            }
            Raise(CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONFIG_UPDATE, name, CM_CONNECTION_STATE.UNKNOWN);
        }

        public void UpdateConnectionConfiguration(string name, CM_CONNECTION_CONFIG config)
        {
            CM_CONNECTION_STATE state;
            lock (StoreLock)
            {
                if (!Configs.ContainsKey(name))
                {
                    throw new CmException("No connection config named " + name);
                }
                Configs[name] = config;
                state = States[name];
            }
            Raise(CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONFIG_UPDATE, name, state);
        }

        public void DeleteConnectionConfiguration(string name)
        {
            lock (StoreLock)
            {
                if (!Configs.Remove(name))
                {
                    throw new CmException("No connection config named " + name);
                }
                States.Remove(name);
            }
            Raise(CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONFIG_UPDATE, name, CM_CONNECTION_STATE.UNKNOWN);
        }

        /// <summary>Connects the named config; other connections are disconnected.</summary>
        public void AcquireConnection(string name)
        {
            lock (StoreLock)
            {
                if (!Configs.ContainsKey(name))
                {
                    throw new CmException("No connection config named " + name);
                }
                foreach (string key in new List<string>(States.Keys))
                {
                    // Every other stored config, whatever its state, becomes DISCONNECTED, and no
                    // notification reports those changes; only the acquired name is announced.
                    States[key] = key == name ? CM_CONNECTION_STATE.CONNECTED : CM_CONNECTION_STATE.DISCONNECTED;
                }
            }
            // Both notifications are enqueued in one Raise call under the Pending lock, so START
            // always reaches handlers before END and nothing raised on another thread can fall
            // between them.
            Raise(
                new CM_NOTIFICATION(CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONNECTION_START, name, CM_CONNECTION_STATE.CONNECTING),
                new CM_NOTIFICATION(CM_NOTIFICATION_CODE.CM_NOTIFICATION_TYPE_CONNECTION_END, name, CM_CONNECTION_STATE.CONNECTED));
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.disposed = true;
                // Delivery stops only by leaving the static AllSessions event; a session that is
                // never disposed keeps receiving notifications and stays reachable from that
                // static event.
                AllSessions -= this.Forward;
            }
        }

        private static void Raise(CM_NOTIFICATION_CODE type, string name, CM_CONNECTION_STATE state)
        {
            Raise(new CM_NOTIFICATION(type, name, state));
        }

        /// <summary>Notifications arrive in order on a worker thread, as on the device.</summary>
        private static void Raise(params CM_NOTIFICATION[] notifications)
        {
            lock (Pending)
            {
                foreach (CM_NOTIFICATION notification in notifications)
                {
                    Pending.Enqueue(notification);
                }
                // A drain already running will dequeue these notifications too, so at most one
                // worker delivers at a time and the queue order is kept.
                if (draining)
                {
                    return;
                }
                draining = true;
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                while (true)
                {
                    CM_NOTIFICATION notification;
                    lock (Pending)
                    {
                        if (Pending.Count == 0)
                        {
                            draining = false;
                            return;
                        }
                        notification = Pending.Dequeue();
                    }
                    // Handlers run with neither Pending nor StoreLock held, so a handler may call
                    // back into a session; whatever it raises is queued behind the current
                    // notifications and delivered by this same loop.
                    CmNotificationHandler handler = AllSessions;
                    if (handler != null)
                    {
                        handler(notification);
                    }
                }
            });
        }

        private void Forward(CM_NOTIFICATION notification)
        {
            CmNotificationHandler handler = this.CmNotification;
            if (handler != null)
            {
                handler(notification);
            }
        }
    }
}
