namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// State of the vehicle connection. ConnectionService sets Disconnected, Connecting,
    /// Connected and Disconnecting; the other names are the words its readers test for the same
    /// states, so they are synonyms. File and Demo are never set by the service.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>No vehicle connected.</summary>
        Disconnected = 0,
        None = Disconnected,
        Closed = Disconnected,
        Complete = Disconnected,
        Ethernet = Disconnected,

        /// <summary>A connection is being made (modules scanned and registered).</summary>
        Connecting = 1,
        Scan = Connecting,

        /// <summary>A vehicle is connected.</summary>
        Connected = 2,
        Adapter = Connected,
        Bluetooth = Connected,
        Generic = Connected,
        Onboard = Connected,
        RDV = Connected,

        /// <summary>The connection is being closed.</summary>
        Disconnecting = 3,
        Disconnect = Disconnecting,
        Serial = Disconnecting,

        File = 4,
        Demo = 5
    }
}
