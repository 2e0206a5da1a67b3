// Stand-in for the maker's RP1210 types (Dorvodor.IQ.BusDiagnostics): bus states, error codes,
// exceptions and the status query of the adapter.
using System;

namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Bus states. The screen uses None/Disconnected/DetectSpeed and the lamp Null/Checking/Idle/
    /// Active/Cancelled; Null is None and Checking is DetectSpeed.
    /// </summary>
    public enum BusStatus
    {
        None = 0,
        Null = None,
        Disconnected = 1,
        DetectSpeed = 2,
        Checking = DetectSpeed,
        Idle = 3,
        Active = 4,
        Cancelled = 5,
    }

    /// <summary>RP1210 error codes; every error is above 127.</summary>
    public enum RP1210ErrorCode : short
    {
        CannotCommunicate = 128,
        InvalidClientId = 129,
        AlreadyConnected = 130,
        NoConnectionStarted = 131,
        InvalidConfiguration = 134,
        Queue_Full = 137,
        Queue_Near_Full = 138,
        InvalidHandle = 139,
        SendError = 140,
        HardwareNotResponding = 142,
        InvalidArguments = 144,
        ReceiveBufferEmpty = 145,
        ClientNotConnected = 148,
        CannotConnected = 149,
        Invalid_Adapter = 150,
    }

    public class RP1210Exception : Exception
    {
        public RP1210Exception(short errorCode)
            : base("RP1210 error " + errorCode)
        {
            ErrorCode = errorCode;
        }

        public short ErrorCode { get; private set; }
    }

    /// <summary>Raised when the client connection to the adapter cannot be made.</summary>
    public class RP1210ClientConnectException : RP1210Exception
    {
        public RP1210ClientConnectException(short errorCode)
            : base(errorCode)
        {
        }
    }

    public enum IoctlCommand
    {
        GetStatus = 1,
    }

    /// <summary>One parameter/value pair of an Ioctl call.</summary>
    public struct Config
    {
        public uint Parameter;
        public uint Value;
    }
}
