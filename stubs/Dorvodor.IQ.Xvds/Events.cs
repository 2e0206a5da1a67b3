// Stand-in for the event types of Dorvodor.IQ.Xvds (the XVDS vehicle-link runtime).
using System;

namespace Dorvodor.IQ.Xvds
{
    public delegate void FaultCodeReceivedEventHandler(object sender, FaultCodeReceivedEventArgs e);

    public delegate void DatapointReceivedEventHandler(object sender, DatapointReceivedEventArgs e);

    public delegate void GeneralMessageReceivedEventHandler(object sender, GeneralMessageReceivedEventArgs e);

    public class FaultCodeReceivedEventArgs : EventArgs
    {
        public FaultCodeReceivedEventArgs(FaultCode faultCode)
        {
            FaultCode = faultCode;
        }

        public FaultCode FaultCode { get; private set; }
    }

    public class DatapointReceivedEventArgs : EventArgs
    {
        public DatapointReceivedEventArgs(Datapoint datapoint)
        {
            Datapoint = datapoint;
        }

        public Datapoint Datapoint { get; private set; }
    }

    public class ConnectionStatusReceivedEventArgs : EventArgs
    {
        public ConnectionStatusReceivedEventArgs(Module module)
        {
            Module = module;
        }

        public Module Module { get; private set; }
    }

    public class PowerNotificationReceivedEventArgs : EventArgs
    {
        public PowerNotificationReceivedEventArgs(PowerSource powerSource)
        {
            PowerSource = powerSource;
        }

        public PowerSource PowerSource { get; private set; }
    }

    public class GeneralMessageReceivedEventArgs : EventArgs
    {
        public GeneralMessageReceivedEventArgs(int reason, string message, string title)
        {
            Reason = reason;
            Message = message;
            Title = title;
        }

        public int Reason { get; private set; }
        public string Message { get; private set; }
        public string Title { get; private set; }
    }

    /// <summary>A module asks for text; the handler fills in ResponseMessage and Result before it returns.</summary>
    public class GenericDataInputMessageReceivedEventArgs : EventArgs
    {
        public GenericDataInputMessageReceivedEventArgs(string message, int buttons, char passwordCharacter)
        {
            Message = message;
            Buttons = buttons;
            PasswordCharacter = passwordCharacter;
        }

        public string Message { get; private set; }
        public string ResponseMessage { get; set; }
        public int Buttons { get; private set; }
        public char PasswordCharacter { get; private set; }
        public int Result { get; set; }
    }

    /// <summary>A module-driven message box; the handler sets Result before it returns.</summary>
    public class GenericMessageReceivedEventArgs : EventArgs
    {
        public GenericMessageReceivedEventArgs(string message, int buttons, int icon)
        {
            Message = message;
            Buttons = buttons;
            Icon = icon;
        }

        public string Message { get; private set; }
        public int Buttons { get; private set; }
        public int Icon { get; private set; }
        public int Result { get; set; }
    }

    public class DataInputMessageReceivedEventArgs : EventArgs
    {
        public DataInputMessageReceivedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
        public bool Handled { get; set; }
    }
}
