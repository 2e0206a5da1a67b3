// Stand-in for Dorvodor.IQ.Xvds.Module (the XVDS runtime): one module of the simulated vehicle, with its
// registration, datapoints, categories, faults, commands and test scripts from the vehicle file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Licence = Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.IQ.Xvds
{
    public class Module
    {
        private const int ManualEntryToolModuleId = 1048;
        private static int lastHandle;
        private readonly object syncRoot = new object();
        private readonly XvdsClient client;
        private readonly XElement definition;
        private readonly Dictionary<uint, Datapoint> datapoints = new Dictionary<uint, Datapoint>();
        private readonly List<Category> categories = new List<Category>();
        private readonly List<Datapoint> subscribed = new List<Datapoint>();
        private readonly List<FaultCode> faultCodes = new List<FaultCode>();
        private readonly Dictionary<FaultCode, DateTime> lastOccurrence = new Dictionary<FaultCode, DateTime>();
        private readonly Dictionary<Datapoint, string> pending = new Dictionary<Datapoint, string>();
        private readonly Queue<string> replies = new Queue<string>();
        private bool faultsLoaded;
        private bool faultsSubscribed;
        private bool querying;
        private bool calibrating;
        private bool batchCalibration;
        private int runningCommands;
        private TestRun test;

        internal Module(XvdsClient client, AutoIdItem item, XElement definition)
        {
            this.client = client;
            this.definition = definition;
            Handle = Interlocked.Increment(ref lastHandle);
            Name = item.EcuLongName;
            ShortName = item.EcuShortName;
            ApplicationName = item.ApplicationName;
            Protocol = item.Protocol;
            ModuleId = item.ModuleId;
            EcuId = item.EcuId;
            FamilyIndex = item.FamilyIndex;
            ParentModuleId = item.ParentModuleId;
            Visible = item.IsVisible;
            Critical = item.IsCritical;
            Channel = item.Channel;
            UsageCountModuleId = item.UsageCountModuleId;
            FallbackModuleId = VehicleFile.Int(definition, "FallbackModuleId", 0);
            FallbackApplicationName = VehicleFile.Text(definition, "FallbackApplicationName", string.Empty);
            CanClearAllFaults = VehicleFile.Bool(definition, "CanClearAllFaults", true);
            if (definition == null)
            {
                return;
            }

            foreach (XElement e in definition.Elements("Datapoint"))
            {
                uint id = (uint)VehicleFile.Int(e, "Id", 0);
                datapoints[id] = new Datapoint(this, id, e);
            }

            foreach (XElement e in definition.Elements("Category"))
            {
                CategoryType type = VehicleFile.Enum(e, "Type", CategoryType.DataList);
                List<Datapoint> list = new List<Datapoint>();
                if (type == CategoryType.FreezeFrame)
                {
                    // Stored values, separate from the live datapoints.
                    list.AddRange(e.Elements("Datapoint").Select(d => new Datapoint(this, (uint)VehicleFile.Int(d, "Id", 0), d)));
                }
                else
                {
                    foreach (string id in VehicleFile.Text(e, "Datapoints", string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        list.Add(CreateDatapoint(uint.Parse(id, CultureInfo.InvariantCulture)));
                    }
                }

                string symbolicName = VehicleFile.Text(e, "SymbolicName", string.Empty);
                categories.Add(new Category(this, VehicleFile.Int(e, "Id", 0), type, symbolicName, VehicleFile.Text(e, "Description", symbolicName), list));
            }
        }

        public event DatapointReceivedEventHandler DatapointReceived;

        public event EventHandler<DataInputMessageReceivedEventArgs> DataInputMessageReceived;

        public int Handle { get; private set; }
        public string Name { get; private set; }
        public string ShortName { get; private set; }
        public string ApplicationName { get; private set; }
        public Protocol Protocol { get; private set; }
        public int ModuleId { get; private set; }
        public int EcuId { get; private set; }
        public int FamilyIndex { get; private set; }
        public int ParentModuleId { get; private set; }
        public bool Visible { get; private set; }
        public bool Critical { get; private set; }
        public short Channel { get; private set; }
        public int UsageCountModuleId { get; private set; }
        public int FallbackModuleId { get; private set; }
        public string FallbackApplicationName { get; private set; }
        public bool CanClearAllFaults { get; private set; }
        public bool Registered { get; private set; }
        public RegistrationStatus RegistrationStatus { get; private set; }
        public int RegistrationResult { get; private set; }
        public ConnectionStatus ConnectionStatus { get; internal set; }
        public UnitType UnitType { get; set; }

        /// <summary>A registered module with a visible GUI.</summary>
        public bool NeedsGuiSupport
        {
            get { return Registered && Visible; }
        }

        public bool RunningIOCommand
        {
            get { lock (syncRoot) { return runningCommands > 0 || test != null; } }
        }

        public IEnumerable<FaultCode> FaultCodes
        {
            get { lock (syncRoot) { return faultCodes.ToArray(); } }
        }

        public IEnumerable<Datapoint> SubscribedDatapoints
        {
            get { lock (syncRoot) { return subscribed.ToArray(); } }
        }

        internal Category SelectedCategory { get; set; }

        /// <summary>
        /// Registers the vehicle application. It fails for an item the vehicle file does not have
        /// (result 2), with the ignition off (3, except the manual entry tool), when the licence
        /// store does not have the application (4) or its evaluation is used up or expired (5), or
        /// when the file's module gives a RegistrationResult.
        /// </summary>
        public bool Register()
        {
            int result = 0;
            if (definition == null)
            {
                result = 2;
            }
            else if (client.PowerState.PowerSource != PowerSource.Ignition && ModuleId != ManualEntryToolModuleId)
            {
                result = 3;
            }
            else
            {
                result = LicenceResult();
                if (result == 0)
                {
                    result = VehicleFile.Int(definition, "RegistrationResult", 0);
                }
            }

            RegistrationResult = result;
            Registered = result == 0;
            RegistrationStatus = Registered ? RegistrationStatus.Success : RegistrationStatus.Failed;
            ConnectionStatus = Registered ? ConnectionStatus.Connected : ConnectionStatus.Disconnected;
            return Registered;
        }

        /// <summary>
        /// The licence store's answer for the module's application, found as its usage is counted
        /// (by application id, else by module id, the UsageCountModuleId): 4 when it is not
        /// installed, 5 when its evaluation is used up or it has expired, else 0.
        /// </summary>
        private int LicenceResult()
        {
            IList<Licence.VehicleApplication> applications = Licence.ActivationCodeManager.GetInstalledApplications();
            Licence.VehicleApplication application = applications.FirstOrDefault(a => a.ApplicationId == UsageCountModuleId)
                ?? applications.FirstOrDefault(a => a.ModuleId == UsageCountModuleId);
            if (application == null)
            {
                return 4;
            }

            return application.IsExpired ? 5 : 0;
        }

        /// <summary>Ends the module's session; it leaves XvdsClient.Modules.</summary>
        public void Unregister()
        {
            lock (syncRoot)
            {
                subscribed.Clear();
                faultsSubscribed = false;
                querying = false;
                Registered = false;
                ConnectionStatus = ConnectionStatus.Disconnected;
                Monitor.PulseAll(syncRoot);
            }

            client.Remove(this);
        }

        /// <summary>Takes the names of the vehicle file's module.</summary>
        public void UpdateModuleInformation()
        {
            Name = VehicleFile.Text(definition, "EcuLongName", Name);
            ShortName = VehicleFile.Text(definition, "EcuShortName", ShortName);
            ApplicationName = VehicleFile.Text(definition, "ApplicationName", ApplicationName);
        }

        public void StartVehicleApplicationQueryThread()
        {
            lock (syncRoot)
            {
                querying = Registered;
            }
        }

        /// <summary>Categories of one kind; Unknown gives all but freeze frames.</summary>
        public IList<Category> GetCategories(CategoryType type)
        {
            return categories.Where(c => c.Type == type || (type == CategoryType.Unknown && c.Type != CategoryType.FreezeFrame)).ToList();
        }

        public Category GetCategoryById(int id)
        {
            return categories.FirstOrDefault(c => c.Id == id);
        }

        /// <summary>The datapoint with this universal id, or null if the module has none.</summary>
        public Datapoint GetDatapoint(Udi udi)
        {
            lock (syncRoot)
            {
                return datapoints.Values.FirstOrDefault(d => VehicleFile.Int(d.Definition, "Udi", -1) == (int)udi);
            }
        }

        /// <summary>The datapoint with this number (the same object each time); unknown numbers give a datapoint without value.</summary>
        public Datapoint CreateDatapoint(uint id)
        {
            lock (syncRoot)
            {
                Datapoint datapoint;
                if (!datapoints.TryGetValue(id, out datapoint))
                {
                    datapoint = new Datapoint(this, id, null);
                    datapoints[id] = datapoint;
                }

                return datapoint;
            }
        }

        public void SubscribeDatapoints(IEnumerable<Datapoint> list)
        {
            Datapoint[] copy = list.ToArray();
            lock (syncRoot)
            {
                foreach (Datapoint datapoint in copy)
                {
                    if (!subscribed.Contains(datapoint))
                    {
                        subscribed.Add(datapoint);
                    }
                }
            }
        }

        public void UnsubscribeDatapoints(IEnumerable<Datapoint> list)
        {
            Datapoint[] copy = list.ToArray();
            lock (syncRoot)
            {
                foreach (Datapoint datapoint in copy)
                {
                    subscribed.Remove(datapoint);
                }
            }
        }

        public void UnsubscribeDatapoints()
        {
            lock (syncRoot)
            {
                subscribed.Clear();
            }
        }

        /// <summary>Delivers the module's faults (FaultCodes and FaultCodeReceived) from now on.</summary>
        public void SubscribeFaultCodeGroups()
        {
            FaultCode[] current;
            lock (syncRoot)
            {
                if (!Registered)
                {
                    return;
                }

                if (!faultsLoaded && definition != null)
                {
                    faultsLoaded = true;
                    foreach (XElement e in definition.Elements("Fault"))
                    {
                        FaultCode faultCode = new FaultCode(this, e);
                        faultCodes.Add(faultCode);
                        lastOccurrence[faultCode] = DateTime.UtcNow;
                    }
                }

                faultsSubscribed = true;
                current = faultCodes.ToArray();
            }

            ThreadPool.QueueUserWorkItem(delegate
            {
                foreach (FaultCode faultCode in current)
                {
                    client.OnFaultCodeReceived(faultCode);
                }
            });
        }

        public void UnsubscribeFaultCodeGroups()
        {
            lock (syncRoot)
            {
                faultsSubscribed = false;
            }
        }

        /// <summary>Clears every fault of the module.</summary>
        public bool ClearFaultCodes()
        {
            lock (syncRoot)
            {
                if (!Registered)
                {
                    return false;
                }

                faultsLoaded = true;
                faultCodes.Clear();
                lastOccurrence.Clear();
                return true;
            }
        }

        internal void RemoveFaultCode(FaultCode faultCode)
        {
            lock (syncRoot)
            {
                faultCodes.Remove(faultCode);
                lastOccurrence.Remove(faultCode);
            }
        }

        internal bool IsSubscribed(Datapoint datapoint)
        {
            lock (syncRoot)
            {
                return subscribed.Contains(datapoint);
            }
        }

        public XvdsResult RunVehicleAppCommand(VehicleAppCommand command)
        {
            bool flag = false;
            return RunVehicleAppCommand(command, new StringBuilder(), new byte[0], ref flag);
        }

        public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, ref bool flag)
        {
            return RunVehicleAppCommand(command, new StringBuilder(), new byte[0], ref flag);
        }

        public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder text)
        {
            bool flag = false;
            return RunVehicleAppCommand(command, text, new byte[0], ref flag);
        }

        public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder text, ref bool flag)
        {
            return RunVehicleAppCommand(command, text, new byte[0], ref flag);
        }

        public XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder input, byte[] buffer, ref short size, ref bool exists)
        {
            exists = false;
            XvdsResult result = RunVehicleAppCommand(command, input, buffer, ref exists);
            if (!exists)
            {
                size = 0;
            }
            else
            {
                size = 4;
            }

            return result;
        }

        /// <summary>Replies to the message of a running test.</summary>
        public void SendMessageResponse(short code, string message)
        {
            lock (syncRoot)
            {
                if (test == null)
                {
                    return;
                }

                string[] fields = XvdsClient.SplitXvdsMessage(message);
                int command;
                if (fields.Length > 1 && int.TryParse(fields[0], out command) && test.SetValueCodes.Contains(command))
                {
                    string value = fields.Skip(1).LastOrDefault(f => f.Length > 0) ?? string.Empty;
                    if (calibrating && batchCalibration)
                    {
                        pending[test.Datapoint] = value;
                    }
                    else
                    {
                        test.Datapoint.Write(value);
                    }
                }

                // The host tells the module to quit its test (e.g. a plug-in it can't run).
                test.Quit |= fields.Length == 1 && fields[0] == TestRun.TestCommandCode("QuitGxTest").ToString(CultureInfo.InvariantCulture);
                replies.Enqueue(message);
                Monitor.PulseAll(syncRoot);
            }
        }

        internal void Tick()
        {
            Datapoint[] refresh;
            List<FaultCode> changed = new List<FaultCode>();
            lock (syncRoot)
            {
                if (!Registered || !querying || ConnectionStatus == ConnectionStatus.Lost)
                {
                    return;
                }

                refresh = subscribed.ToArray();
                DateTime now = DateTime.UtcNow;
                foreach (FaultCode faultCode in faultCodes.Where(f => f.IsActive))
                {
                    double every = VehicleFile.Number(faultCode.Definition, "Every", 0);
                    if (every > 0 && (now - lastOccurrence[faultCode]).TotalSeconds >= every)
                    {
                        lastOccurrence[faultCode] = now;
                        faultCode.CountOccurrence();
                        changed.Add(faultCode);
                    }
                }

                if (!faultsSubscribed)
                {
                    changed.Clear();
                }
            }

            foreach (Datapoint datapoint in refresh)
            {
                datapoint.Refresh();
                DatapointReceivedEventHandler handler = DatapointReceived;
                if (handler != null)
                {
                    handler(this, new DatapointReceivedEventArgs(datapoint));
                }

                client.OnDatapointReceived(datapoint);
            }

            foreach (FaultCode faultCode in changed)
            {
                client.OnFaultCodeReceived(faultCode);
            }
        }

        private XvdsResult RunVehicleAppCommand(VehicleAppCommand command, StringBuilder text, byte[] buffer, ref bool flag)
        {
            if (!Registered)
            {
                return XvdsResult.Failed;
            }

            Interlocked.Increment(ref runningCommands);
            try
            {
                lock (syncRoot)
                {
                    return Run(command, text, buffer, ref flag);
                }
            }
            finally
            {
                Interlocked.Decrement(ref runningCommands);
            }
        }

        private XvdsResult Run(VehicleAppCommand command, StringBuilder text, byte[] buffer, ref bool flag)
        {
            switch (command)
            {
                case VehicleAppCommand.GetVin:
                    string vin = VehicleFile.Text(definition, "Vin", null);
                    if (string.IsNullOrEmpty(vin))
                    {
                        return XvdsResult.NotSupported;
                    }

                    text.Append(vin);
                    return XvdsResult.Ok;
                case VehicleAppCommand.UpdateTripValues:
                    flag = categories.Any(c => c.SymbolicName.StartsWith("TripData", StringComparison.OrdinalIgnoreCase));
                    return flag ? XvdsResult.Ok : XvdsResult.NotSupported;
                case VehicleAppCommand.EnterParameters:
                    pending.Clear();
                    return XvdsResult.Ok;
                case VehicleAppCommand.ExitParameters:
                    pending.Clear();
                    calibrating = false;
                    return XvdsResult.Ok;
                case VehicleAppCommand.BeginCalibration:
                    calibrating = true;
                    batchCalibration = VehicleFile.Bool(definition, "BatchCalibration", false);
                    flag = batchCalibration;
                    return XvdsResult.Success;
                case VehicleAppCommand.GetNumberOfPendingParameters:
                    text.Append(string.Join("§", pending.Keys.Select(d => d.Id.ToString(CultureInfo.InvariantCulture)).ToArray()));
                    flag = pending.Count > 0;
                    return XvdsResult.Ok;
                case VehicleAppCommand.UpdatePendingParameters:
                case VehicleAppCommand.EndCalibration:
                    flag = pending.Count > 0;
                    foreach (KeyValuePair<Datapoint, string> write in pending)
                    {
                        write.Key.Write(write.Value);
                    }

                    pending.Clear();
                    if (command == VehicleAppCommand.EndCalibration)
                    {
                        calibrating = false;
                    }
                    else
                    {
                        flag = true;
                    }

                    return XvdsResult.Ok;
                case VehicleAppCommand.StartApp:
                    return StartApp(text.ToString());
                case VehicleAppCommand.GetDataForDTC_FreezeFrame:
                    return GetFreezeFrame(text.ToString(), buffer, ref flag);
                default:
                    // UpdateStatus, StopStatus: the values are refreshed by the subscription.
                    return XvdsResult.Ok;
            }
        }

        private XvdsResult GetFreezeFrame(string input, byte[] buffer, ref bool exists)
        {
            string[] keys = XvdsClient.SplitXvdsMessage(input);
            FaultCode faultCode = faultCodes.FirstOrDefault(f => keys.Length == 3 &&
                f.GroupId.ToString(CultureInfo.InvariantCulture) == keys[0] &&
                f.FaultId.ToString(CultureInfo.InvariantCulture) == keys[1] &&
                f.Key.ToString(CultureInfo.InvariantCulture) == keys[2]);
            int category = VehicleFile.Int(faultCode == null ? null : faultCode.Definition, "FreezeFrame", 0);
            exists = category != 0 && buffer.Length >= 4;
            if (exists)
            {
                BitConverter.GetBytes(category).CopyTo(buffer, 0);
            }

            return exists ? XvdsResult.Ok : XvdsResult.NotSupported;
        }

        /// <summary>
        /// A datapoint with a Script runs it (the old architecture: the module then sends the
        /// script's messages); any other test ends at once.
        /// </summary>
        private XvdsResult StartApp(string datapointId)
        {
            uint id;
            Datapoint datapoint;
            if (!uint.TryParse(datapointId, out id) || !datapoints.TryGetValue(id, out datapoint))
            {
                return XvdsResult.Failed;
            }

            XElement script = datapoint.Script == null ? null :
                client.Vehicle.Elements("Script").FirstOrDefault(s => VehicleFile.Text(s, "Name", null) == datapoint.Script);
            if (script == null)
            {
                return XvdsResult.Success;
            }

            if (test != null)
            {
                return XvdsResult.Failed;
            }

            test = new TestRun(datapoint, script);
            replies.Clear();
            Thread thread = new Thread(RunScript);
            thread.IsBackground = true;
            thread.Start(test);
            return XvdsResult.HostSignallingNotSupported;
        }

        /// <summary>
        /// Steps of a script: Send (a test message), Await (the host's reply), General (a general
        /// message, Reason attribute), Prompt (a message box: Buttons, Icon) and Input (a text prompt;
        /// the answer is written to the datapoint).
        /// </summary>
        private void RunScript(object state)
        {
            TestRun run = (TestRun)state;
            Thread.Sleep(300);
            try
            {
                foreach (XElement step in run.Script.Elements())
                {
                    if (run.Quit)
                    {
                        // Told to quit: the module ends the test as its scripts do.
                        RaiseDataInput(run.Expand("{cmd:PerformGxTest_2}"));
                        break;
                    }

                    string text = run.Expand(step.Value);
                    switch (step.Name.LocalName)
                    {
                        case "Send":
                            // Retry="true": sent again until a handler takes it (e.g. once the
                            // host has loaded its plug-in) or the host replies, for up to 30 s.
                            bool handled = RaiseDataInput(text);
                            for (int i = 0; !handled && VehicleFile.Bool(step, "Retry", false) && i < 120 && !HasReply; i++)
                            {
                                Thread.Sleep(250);
                                handled = RaiseDataInput(text);
                            }

                            break;
                        case "Await":
                            lock (syncRoot)
                            {
                                while (replies.Count == 0 && Registered)
                                {
                                    Monitor.Wait(syncRoot, 1000);
                                }

                                if (!Registered)
                                {
                                    return;
                                }

                                replies.Dequeue();
                            }

                            break;
                        case "General":
                            client.OnGeneralMessage((int)VehicleFile.Enum(step, "Reason", ReasonIdentifiers.None), text, VehicleFile.Text(step, "Title", string.Empty));
                            break;
                        case "Prompt":
                            client.OnGenericMessage(text, VehicleFile.Int(step, "Buttons", XvdsHelper.MB_OK), VehicleFile.Int(step, "Icon", 0));
                            break;
                        case "Input":
                            string answer = client.OnGenericDataInput(text, VehicleFile.Int(step, "Buttons", XvdsHelper.MB_OK), VehicleFile.Text(step, "PasswordCharacter", "\0")[0]);
                            if (answer != null)
                            {
                                run.Datapoint.Write(answer);
                            }

                            break;
                        case "Pause":
                            Thread.Sleep(VehicleFile.Int(step, "Milliseconds", 1000));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A handler that fails ends the test, as the module would on a bad answer.
                XvdsLogger.Write(LogAuthor.Client, "Test ended: " + ex.Message);
            }
            finally
            {
                lock (syncRoot)
                {
                    test = null;
                }
            }
        }

        private bool HasReply
        {
            get { lock (syncRoot) { return replies.Count > 0; } }
        }

        private bool RaiseDataInput(string message)
        {
            EventHandler<DataInputMessageReceivedEventArgs> handlers = DataInputMessageReceived;
            if (handlers == null)
            {
                return false;
            }

            DataInputMessageReceivedEventArgs e = new DataInputMessageReceivedEventArgs(message);
            foreach (EventHandler<DataInputMessageReceivedEventArgs> handler in handlers.GetInvocationList())
            {
                handler(this, e);
                if (e.Handled)
                {
                    break;
                }
            }

            return e.Handled;
        }

        /// <summary>A running test script and the datapoint it edits.</summary>
        private class TestRun
        {
            public TestRun(Datapoint datapoint, XElement script)
            {
                Datapoint = datapoint;
                Script = script;
                SetValueCodes = VehicleFile.Text(script, "SetValue", string.Empty)
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(n => TestCommandCode(n)).ToList();
            }

            public Datapoint Datapoint { get; private set; }
            public XElement Script { get; private set; }
            public List<int> SetValueCodes { get; private set; }
            public bool Quit { get; set; }

            /// <summary>Fills in {id}, {value}, {min}, {max}, {units}, {description}, {maxLength}, {enums} and {cmd:Name}.</summary>
            public string Expand(string text)
            {
                Datapoint d = Datapoint;
                d.Refresh();
                StringBuilder enums = new StringBuilder();
                enums.Append(d.Enumerations.Count());
                foreach (DatapointEnumeration e in d.Enumerations)
                {
                    enums.AppendFormat(CultureInfo.InvariantCulture, "§{0}§{1}", e.Value, e.Description);
                }

                text = text.Replace("{id}", d.Id.ToString(CultureInfo.InvariantCulture))
                    .Replace("{value}", d.Value)
                    .Replace("{min}", d.MinimumValue)
                    .Replace("{max}", d.MaximumValue)
                    .Replace("{units}", d.Units)
                    .Replace("{description}", d.LongDescription)
                    .Replace("{maxLength}", VehicleFile.Text(d.Definition, "MaxLength", "8"))
                    .Replace("{enums}", enums.ToString());
                int start;
                while ((start = text.IndexOf("{cmd:", StringComparison.Ordinal)) >= 0)
                {
                    int end = text.IndexOf('}', start);
                    string name = text.Substring(start + 5, end - start - 5);
                    text = text.Substring(0, start) + TestCommandCode(name).ToString(CultureInfo.InvariantCulture) + text.Substring(end + 1);
                }

                return text;
            }

            /// <summary>
            /// Number of a test command by name, from the plug-in contract's TestCommand enum
            /// (Dorvodor.IQ.PluginSupport, which refers to this library and so is looked up at run time).
            /// </summary>
            internal static int TestCommandCode(string name)
            {
                Type type = Type.GetType("Dorvodor.IQ.PluginSupport.TestCommand, Dorvodor.IQ.PluginSupport", true);
                return Convert.ToInt32(Enum.Parse(type, name), CultureInfo.InvariantCulture);
            }
        }
    }
}
