// Stand-in for Dorvodor.IQ.Xvds.XvdsClient (the XVDS runtime and the vehicle interface, a device these
// machines lack). The vehicle is simulated from a data file: DORVODOR_VEHICLE_FILE, or
// ExampleVehicle.xml beside this assembly. A timer refreshes subscribed values, counts fault
// occurrences and follows the file's ignition attribute (edit the file to switch it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Dorvodor.IQ.Xvds
{
    public class XvdsClient : IDisposable
    {
        private const int TickMilliseconds = 500;
        private readonly object syncRoot = new object();
        private readonly List<Module> modules = new List<Module>();
        private readonly string path;
        private XElement vehicle;
        private DateTime fileTime;
        private PowerSource powerSource;
        private Timer timer;
        private int ticking;

        public XvdsClient()
        {
            path = VehicleFile.FilePath;
            vehicle = VehicleFile.Load();
            fileTime = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            powerSource = IgnitionOf(vehicle);
            timer = new Timer(Tick, null, TickMilliseconds, TickMilliseconds);
        }

        public event EventHandler<ConnectionStatusReceivedEventArgs> ConnectionStatusReceived;

        public event EventHandler<PowerNotificationReceivedEventArgs> PowerNotificationReceived;

        public event FaultCodeReceivedEventHandler FaultCodeReceived;

        public event DatapointReceivedEventHandler DatapointReceived;

        public event GeneralMessageReceivedEventHandler GeneralMessageReceived;

        public event EventHandler<GenericDataInputMessageReceivedEventArgs> GenericDataInputMessageReceived;

        public event EventHandler<GenericMessageReceivedEventArgs> GenericMessageReceived;

        /// <summary>Every module made by CreateModule and not yet unregistered (a copy).</summary>
        public IList<Module> Modules
        {
            get { lock (syncRoot) { return modules.ToList(); } }
        }

        public PowerState PowerState
        {
            get { return new PowerState(powerSource, VehicleFile.Int(Vehicle, "BatteryPercent", 100)); }
        }

        internal XElement Vehicle
        {
            get { lock (syncRoot) { return vehicle; } }
        }

        /// <summary>Splits a message on '§', keeping empty fields.</summary>
        public static string[] SplitXvdsMessage(string message)
        {
            return string.IsNullOrEmpty(message) ? new string[0] : message.Split('§');
        }

        /// <summary>A new, unregistered module for the item; the vehicle file's matching module answers for it.</summary>
        public Module CreateModule(AutoIdItem item)
        {
            XElement definition = Vehicle.Elements("Module").FirstOrDefault(m =>
            {
                AutoIdItem i = VehicleFile.ReadItem(m);
                return i.EcuId == item.EcuId && i.Protocol == item.Protocol && i.ModuleId == item.ModuleId;
            });
            Module module = new Module(this, item, definition);
            lock (syncRoot)
            {
                modules.Add(module);
            }

            return module;
        }

        public void SubscribeFaultCodeGroups()
        {
            foreach (Module module in Modules.Where(m => m.Registered))
            {
                module.SubscribeFaultCodeGroups();
            }
        }

        public void UnsubscribeFaultCodeGroups()
        {
            foreach (Module module in Modules)
            {
                module.UnsubscribeFaultCodeGroups();
            }
        }

        public void Dispose()
        {
            Timer t = Interlocked.Exchange(ref timer, null);
            if (t != null)
            {
                t.Dispose();
            }

            foreach (Module module in Modules)
            {
                module.Unregister();
            }
        }

        internal void Remove(Module module)
        {
            lock (syncRoot)
            {
                modules.Remove(module);
            }
        }

        internal void OnFaultCodeReceived(FaultCode faultCode)
        {
            FaultCodeReceivedEventHandler handler = FaultCodeReceived;
            if (handler != null)
            {
                handler(this, new FaultCodeReceivedEventArgs(faultCode));
            }
        }

        internal void OnDatapointReceived(Datapoint datapoint)
        {
            DatapointReceivedEventHandler handler = DatapointReceived;
            if (handler != null)
            {
                handler(this, new DatapointReceivedEventArgs(datapoint));
            }
        }

        internal void OnGeneralMessage(int reason, string message, string title)
        {
            GeneralMessageReceivedEventHandler handler = GeneralMessageReceived;
            if (handler != null)
            {
                handler(this, new GeneralMessageReceivedEventArgs(reason, message, title));
            }
        }

        /// <summary>Asks the user through the handler; returns its Result (0 without a handler).</summary>
        internal int OnGenericMessage(string message, int buttons, int icon)
        {
            GenericMessageReceivedEventArgs e = new GenericMessageReceivedEventArgs(message, buttons, icon);
            EventHandler<GenericMessageReceivedEventArgs> handler = GenericMessageReceived;
            if (handler != null)
            {
                handler(this, e);
            }

            return e.Result;
        }

        /// <summary>Asks the user for text through the handler; returns the answer (null if none).</summary>
        internal string OnGenericDataInput(string message, int buttons, char passwordCharacter)
        {
            GenericDataInputMessageReceivedEventArgs e = new GenericDataInputMessageReceivedEventArgs(message, buttons, passwordCharacter);
            EventHandler<GenericDataInputMessageReceivedEventArgs> handler = GenericDataInputMessageReceived;
            if (handler != null)
            {
                handler(this, e);
            }

            return e.ResponseMessage;
        }

        private static PowerSource IgnitionOf(XElement v)
        {
            return VehicleFile.Bool(v, "Ignition", false) ? PowerSource.Ignition : PowerSource.Battery;
        }

        private void Tick(object state)
        {
            // Skips a tick while the previous one (event handlers included) still runs.
            if (Interlocked.Exchange(ref ticking, 1) == 1)
            {
                return;
            }

            try
            {
                FollowFile();
                foreach (Module module in Modules)
                {
                    module.Tick();
                }
            }
            finally
            {
                Interlocked.Exchange(ref ticking, 0);
            }
        }

        /// <summary>Re-reads the file when it changes; an ignition change is a power notification.</summary>
        private void FollowFile()
        {
            if (!File.Exists(path) || File.GetLastWriteTimeUtc(path) == fileTime)
            {
                return;
            }

            XElement v;
            try
            {
                fileTime = File.GetLastWriteTimeUtc(path);
                v = VehicleFile.Load();
            }
            catch (System.Xml.XmlException)
            {
                return;
            }
            catch (IOException)
            {
                return;
            }

            lock (syncRoot)
            {
                vehicle = v;
            }

            PowerSource newSource = IgnitionOf(v);
            if (newSource == powerSource)
            {
                return;
            }

            powerSource = newSource;
            EventHandler<PowerNotificationReceivedEventArgs> power = PowerNotificationReceived;
            if (power != null)
            {
                power(this, new PowerNotificationReceivedEventArgs(newSource));
            }

            // Key off takes the link from every module, registered or not; key on restores the registered ones.
            foreach (Module module in Modules.Where(m => m.Registered || newSource != PowerSource.Ignition))
            {
                module.ConnectionStatus = newSource == PowerSource.Ignition ? ConnectionStatus.Connected : ConnectionStatus.Lost;
                EventHandler<ConnectionStatusReceivedEventArgs> status = ConnectionStatusReceived;
                if (status != null)
                {
                    status(this, new ConnectionStatusReceivedEventArgs(module));
                }
            }
        }
    }
}
