/*
 * Declares a bus diagnostics view. It raises events to open and close a connection, change
 * protocol and fetch messages on a timer. A presenter pushes back bus status, cable id, speed, the
 * module list, captured messages and RP1210 errors, and reads how many messages to fetch.
 */
using System;
using System.Collections.Generic;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.PocketIQ.Infrastructure.Views;
using System.Collections;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IBusDiagnosticsView : IPocketView, ISmartPart, IDisposable
    {
        void ShowRp1210Error(string message);

        void AddMessageList(List<List<byte>> messageList, int messageCount);

        void ShowProtocols(IEnumerable<string> protocols);

        void UpdateModuleList(SortedList<string, double> moduleList);

        BusStatus BusStatus { get; set; }

        string CableId { get; set; }

        bool Connected { get; set; }

        string ConnectionSpeed { get; set; }

        short FetchMessageListSize { get; }

        event EventHandler<GenericEventArgs<string>> ProtocolChanged;

        event EventHandler OpenConnection;

        event EventHandler CloseConnection;

        event EventHandler MessageTimerEvent;
    }
}
