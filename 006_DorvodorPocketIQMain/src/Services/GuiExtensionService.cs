/*
 * Runs a module-driven GX test session and, when the module asks for one, finds, checks and hosts
 * a GUI extension plugin. RunTest records the datapoint and view, hooks the module's data-input
 * event, disables the Home key and sends StartApp; the returned result picks the New or Old
 * graphics architecture. In Old mode, incoming module messages reach ParseMessage, which queues
 * work on the UI thread through RootWorkItem.Invoke to start, end or quit a test, or passes the
 * text to the loaded plugin. StartTest finds a plugin by running an external finder process on a
 * pool thread while the UI thread waits, then checks the plugin assembly's attribute against the
 * activation service pack number. EndTest and AbortTest undo the session setup and raise the
 * ending and ended events, so the shared fields plugin, datapoint, testRunning and activeView are
 * only valid between RunTest and one of those two calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Module = Dorvodor.IQ.Xvds.Module;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Entities;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Services
{
    internal class GuiExtensionService : IDisposable
    {
        #region Compatibility

        private const int CompatibilityLevel = 0;

        #endregion Compatibility

        #region Fields

        /// <summary>
        /// Loaded extension; null until a StartTest search finds one, and reset to null by
        /// DestroyPlugin so the next StartTest searches again.
        /// </summary>
        private Plugin plugin;
        /// <summary>
        /// Set by RunTest and cleared by EndTest or AbortTest; it blocks a second RunTest and makes
        /// the message handler ignore input while false.
        /// </summary>
        private bool testRunning;
        /// <summary>
        /// True only while the StartApp command call in RunTest is in progress, so messages that
        /// arrive during that call take the New-architecture branches of ParseMessage.
        /// </summary>
        private bool usingNewGxArchitecture;

        /// <summary>
        /// Datapoint of the current test; null before RunTest and after EndTest or AbortTest.
        /// </summary>
        private Datapoint datapoint;

        /// <summary>
        /// Reset before each plugin search and set by SearchForPluginThread when the search
        /// finishes, whether or not a plugin was found, which ends the UI thread's wait loop.
        /// </summary>
        private ManualResetEvent pluginSearchCompleteEvent;

        /// <summary>
        /// View saved by RunTest and shown again in the body workspace when the test ends or is
        /// aborted.
        /// </summary>
        private ISmartPart activeView;

        #endregion Fields

        #region Constructors

        public GuiExtensionService()
        {
            pluginSearchCompleteEvent = new ManualResetEvent(false);
        }

        #endregion Constructors

        #region Events

        public event EventHandler TestEnded;

        public event EventHandler TestEnding;

        public event EventHandler TestStarted;

        public event EventHandler TestStarting;
        #endregion Events

        #region Properties

        /// <summary>
        /// Filled by the OpenNETCF.IoC container; its ServicePackNumber is the upper limit for a
        /// plugin's MinimumRequiredBundleNumber.
        /// </summary>
        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService
        {
            get;
            set;
        }

        /// <summary>
        /// Also injected; HomeEnabled is turned off while a test runs and back on when it ends.
        /// </summary>
        [ServiceDependency]
        private IKeypadService KeypadService
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Null whenever no test is running.
        /// </summary>
        public Datapoint Datapoint
        {
            get { return datapoint; }
        }

        public bool TestRunning
        {
            get { return testRunning;  }
        }
        
        /// <summary>
        /// Standard dispose pattern; the only resource released is the loaded plugin.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The handler is attached before StartApp is sent so that module messages raised during
        /// that call are already seen by ParseMessage.
        /// </summary>
        public GxArchitecture RunTest(Datapoint datapoint, ISmartPart activeView)
        {
            if (datapoint == null)
                throw new ArgumentNullException("datapoint");
            if (activeView == null)
                throw new ArgumentNullException("activeView");
            if (this.TestRunning)
                throw new InvalidOperationException(Dorvodor.PocketIQ.Main.Strings.TestAlreadyRunning);

            this.datapoint = datapoint;
            this.activeView = activeView;
            this.testRunning = true;

            AddTestEventHandlers();
            // Re-enabled by EndTest or AbortTest.
            this.KeypadService.HomeEnabled = false;

            // Tell the module that the application is running a plugin test.
            // If the module responds with XvdsResult.Success, this signifies 
            // that the module has defaulted-back to the new "Push Graphics" architecture.
            // Otherwise, an XvdsResult.HostSignallingNotSupported will be returned,
            // and the module will begin pushing out old "Change View" calls.
            this.usingNewGxArchitecture = true;
            // The option text is the datapoint id in decimal, for example id 42 gives "42".
            StringBuilder options = new StringBuilder();
            options.Append(this.datapoint.Id.ToString());
            XvdsResult result = this.datapoint.Module.RunVehicleAppCommand(VehicleAppCommand.StartApp, options);
            // From here on, incoming messages go through the Old-architecture branches.
            this.usingNewGxArchitecture = false;

            switch (result)
            {
                case XvdsResult.Success:
                    // Redefaulted to the New GXInterface architecture
                    RootWorkItem.Invoke(new Action(delegate { this.EndTest(); }));
                    return GxArchitecture.New;
                case XvdsResult.HostSignallingNotSupported:
                    // Currently running on the Old architecture
                    datapoint.Subscribe();
                    return GxArchitecture.Old;
                default:
                    // Something bad happened
                    RootWorkItem.Invoke(new Action(delegate { this.EndTest(); }));
                    // Any other result is torn down the same way as Success and reported as New.
                    return GxArchitecture.New;  // better than null.
            }
        }

        /// <summary>
        /// With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                DestroyPlugin();
        }

        #endregion Methods

        #region Private methods

        /// <summary>
        /// Calling it again after the plugin is gone does nothing.
        /// </summary>
        private void DestroyPlugin()
        {
            if (this.plugin != null)
            {
                this.plugin.Dispose();
                this.plugin = null;
            }
        }

        /// <summary>
        /// Like EndTest but tells the module AbortGxTest and keeps the loaded plugin for reuse;
        /// does nothing when no test is running.
        /// </summary>
        public void AbortTest()
        {
            if (TestRunning)
            {
                OnTestEnding(EventArgs.Empty);

                // Detached first so that module messages arriving during teardown are no longer
                // parsed.
                RemoveTestEventHandlers();

                // Tell the module that the host application has ended the test
                if (this.datapoint.Subscribed)
                {
                    // The "{0:d}" format writes the enum's numeric value, so a member with value 3
                    // is sent as "3".
                    this.datapoint.Module.SendMessageResponse(0, string.Format("{0:d}", TestCommand.AbortGxTest));
                    this.datapoint.Unsubscribe();
                }

                this.datapoint = null;
                this.KeypadService.HomeEnabled = true;

                if (activeView != null)
                {
                    CommonWorkspaces.Body.Show(activeView);
                }

                // Cleared just before TestEnded, so TestEnding handlers see TestRunning true and
                // TestEnded handlers see it false.
                this.testRunning = false;
                
                OnTestEnded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same teardown order as AbortTest, but sends EndGxTest and also disposes the plugin.
        /// </summary>
        private void EndTest()
        {
            if (TestRunning)
            {
                OnTestEnding(EventArgs.Empty);

                RemoveTestEventHandlers();

                // Tell the module that the host application has ended the test
                if (this.datapoint.Subscribed)
                {
                    this.datapoint.Module.SendMessageResponse(0, string.Format("{0:d}", TestCommand.EndGxTest));
                    this.datapoint.Unsubscribe();
                }

                this.datapoint = null;
                this.KeypadService.HomeEnabled = true;

                // Disposing here means the next StartTest runs a fresh plugin search.
                DestroyPlugin();

                if (activeView != null)
                {
                    CommonWorkspaces.Body.Show(activeView);
                }
                
                this.testRunning = false;

                OnTestEnded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Always reached through RootWorkItem.Invoke, so it runs on the UI thread; TestStarting is
        /// raised first and every return path raises TestStarted once, while each failure also
        /// shows an error and sends QuitGxTest to the module.
        /// </summary>
        private void StartTest(string message, int pluginControlId, int pluginModuleId, int sourceModuleId)
        {
            OnTestStarting(EventArgs.Empty);

            // The four generic parameter-edit views search for module id 0 instead of the given
            // id; for example control id 3 (ChangeNumericParameter) searches for plugin module 0.
            switch ((GenericViewId)pluginControlId)
            {
                case GenericViewId.ChangeStringParameter:
                case GenericViewId.ChangePassword:
                case GenericViewId.ChangeNumericParameter:
                case GenericViewId.ChangeEnumeratedParameter:
                    pluginModuleId = 0;
                    break;
            }

            // An already loaded plugin is reused as is, with no new search.
            if (this.plugin == null)
            {
                this.pluginSearchCompleteEvent.Reset();
                int[] moduleIds = new int[] { pluginModuleId, sourceModuleId };
                // The search starts a process and blocks until it exits, so it runs on a pool
                // thread while this thread polls every 100 ms and calls DoEvents to keep the UI
                // responding.
                ThreadPool.QueueUserWorkItem(SearchForPluginThread, moduleIds);
                while (!this.pluginSearchCompleteEvent.WaitOne(100, false))
                {
                    Application.DoEvents();
                }
            }

            // The search found nothing or the plugin failed to load; the error names the module id
            // that was searched for.
            if (null == this.plugin)
            {
                OnTestStarted(EventArgs.Empty);
                MessageViewHelper.Show(string.Format(Dorvodor.PocketIQ.Main.Strings.CouldNotFindPlugin, pluginModuleId), Dorvodor.PocketIQ.Main.Strings.Error, MessageViewButtons.OK, MessageViewType.ERROR);
                this.QuitTest();
                return;
            }

            // Only accept this plugin if it has not been updated since the activation code was committed.
            GuiExtensionPluginAttribute[] attributes =
                (GuiExtensionPluginAttribute[])Attribute.GetCustomAttributes
                (((object)this.plugin.IGuiExtension).GetType().Assembly, typeof(GuiExtensionPluginAttribute));

            // The first attribute whose ModuleId equals the searched id is used; an assembly may
            // carry several.
            GuiExtensionPluginAttribute guiExtensionDllAttribute = null;

            foreach (GuiExtensionPluginAttribute a in attributes)
            {
                if (a.ModuleId == pluginModuleId)
                {
                    guiExtensionDllAttribute = a;
                    break;
                }
            }

            // Rejects the plugin when no attribute matches or the required bundle is newer than
            // the service pack, for example required 5 with service pack 4.
            if (guiExtensionDllAttribute == null ||
                guiExtensionDllAttribute.MinimumRequiredBundleNumber > this.ActivationCodeManagerService.ServicePackNumber)
            {
                OnTestStarted(EventArgs.Empty);
                MessageViewHelper.Show(Dorvodor.PocketIQ.Main.Strings.NewerBundleRequired,
                    Dorvodor.PocketIQ.Main.Strings.Error, MessageViewButtons.OK, MessageViewType.ERROR);
                this.QuitTest();
                return;
            }

            // Only accept plugins that pass the current compatibility level
            if (guiExtensionDllAttribute == null ||
                0 > guiExtensionDllAttribute.CompatibilityLevel)
            {
                // Any CompatibilityLevel of 0 or above passes; a level of -1 ends up here.
                OnTestStarted(EventArgs.Empty);
                MessageViewHelper.Show(Dorvodor.PocketIQ.Main.Strings.TestNotCompatible,
                    Dorvodor.PocketIQ.Main.Strings.Error, MessageViewButtons.OK, MessageViewType.ERROR);
                this.QuitTest();
                return;
            }

            // The plugin gets the module and the body workspace before it parses anything, so it
            // can reply to the module and draw its controls.
            this.plugin.IGuiExtension.Module = datapoint.Module;
            this.plugin.IGuiExtension.Parent = (Control)(object)CommonWorkspaces.Body;

            // A StartGxTest_2 message is handed on to the plugin; StartGxTest_3 passes an empty
            // message, so the host sends the ready reply itself.
            if (!String.IsNullOrEmpty(message))
            {
                try
                {
                    this.plugin.IGuiExtension.ParseMessage(message);
                }
                catch (InvalidOperationException ex)
                {
                    // Only InvalidOperationException from the plugin is turned into an error
                    // message; other exceptions leave this method.
                    OnTestStarted(EventArgs.Empty);
                    MessageViewHelper.Show(ex.Message, Dorvodor.PocketIQ.Main.Strings.Error, MessageViewButtons.OK,
                                           MessageViewType.ERROR);
                    this.QuitTest();
                    return;
                }
            }
            else
            {
                // Tell the module the application is ready to send the VIN
                this.datapoint.Module.SendMessageResponse(0, "0");
            }

            OnTestStarted(EventArgs.Empty);
        }

        /// <summary>
        /// Only notifies the module; testRunning, the event handler and the subscription stay as
        /// they are.
        /// </summary>
        private void QuitTest()
        {
            this.datapoint.Module.SendMessageResponse(
                0, string.Format("{0:d}", TestCommand.QuitGxTest));
        }

        /// <summary>
        /// The null check covers the case of no subscribers, when the event delegate is null.
        /// </summary>
        private void OnTestEnded(EventArgs e)
        {
            if (TestEnded != null)
                TestEnded(this, e);
        }

        private void OnTestEnding(EventArgs e)
        {
            if (TestEnding != null)
                TestEnding(this, e);
        }

        private void OnTestStarted(EventArgs e)
        {
            if (TestStarted != null)
                TestStarted(this, e);
        }

        private void OnTestStarting(EventArgs e)
        {
            if (TestStarting != null)
                TestStarting(this, e);
        }

        /// <summary>
        /// Runs on the thread that raises DataInputMessageReceived; returns true when the message
        /// was taken, false when it needed a plugin and none is loaded. The first field is the
        /// command number; an empty message or empty first field throws, and a non-numeric one
        /// makes int.Parse throw.
        /// </summary>
        private bool ParseMessage(Module module, string message)
        {
            if (string.IsNullOrEmpty(message))
                throw new InvalidOperationException(Dorvodor.PocketIQ.Main.Strings.InvalidDataInputMessage);

            string[] fields = XvdsClient.SplitXvdsMessage(message);

            if (fields.Length == 0 || string.IsNullOrEmpty(fields[0]))
                throw new InvalidOperationException(Dorvodor.PocketIQ.Main.Strings.InvalidDataInputMessage);

            bool subscribed = this.datapoint.Subscribed;

            int command = int.Parse(fields[0]);

            switch ((TestCommand)command)
            {
                // In New mode the message goes to the plugin on the UI thread; in Old mode it ends
                // the test.
                case TestCommand.PerformGxTest_2:
                    if (usingNewGxArchitecture)
                    {
                        // Don't look for a plugin, the plugin has likely overwhrittn the normal plugin dll names for its own use.
                        if (plugin != null) // Where else would the command come from?
                        {
                            RootWorkItem.Invoke(new Action(delegate { this.plugin.IGuiExtension.ParseMessage(message); }));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        RootWorkItem.Invoke(new Action(delegate { this.EndTest(); }));
                    }
                    break;
                // In Old mode the optional second field is the plugin control id, and both module
                // ids come from the sending module.
                case TestCommand.StartGxTest_2:
                    if (this.usingNewGxArchitecture)
                    {
                        // Don't look for a plugin, the plugin has likely overwhrittn the normal plugin dll names for its own use.
                        if (plugin != null) // Where else would the command come from?
                        {
                            RootWorkItem.Invoke(new Action(delegate { this.plugin.IGuiExtension.ParseMessage(message); }));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        RootWorkItem.Invoke(new Action(
                                                delegate
                                                {
                                                    // For example, a second field of "3" calls StartTest
                                                    // with control id 3, which the generic-view mapping
                                                    // turns into a search for module 0.
                                                    if (fields.Length >= 2 && !string.IsNullOrEmpty(fields[1]))
                                                    {
                                                        int pluginControlId = int.Parse(fields[1]);
                                                        int pluginModuleId = module.ModuleId;
                                                        StartTest(message, pluginControlId, pluginModuleId, module.ModuleId);
                                                    }
                                                    else
                                                    {
                                                        // Without a control id no plugin is started; the
                                                        // host only raises TestStarted and sends the ready
                                                        // reply.
                                                        OnTestStarted(EventArgs.Empty);
                                                        // tell the module that the application is ready to send the VIN
                                                        this.datapoint.Module.SendMessageResponse(
                                                            0, "0");
                                                    }
                                                    // Home is turned off again once the start work has
                                                    // run, in both branches.
                                                    this.KeypadService.HomeEnabled = false;
                                                }));
                    }
                    break;
                // Handled the same way in both architectures; an optional second field replaces
                // the plugin module id, for example "57" searches for module 57 while the source
                // id stays the sender's.
                case TestCommand.StartGxTest_3:
                    RootWorkItem.Invoke(new Action(
                                            delegate
                                            {
                                                int id = module.ModuleId;
                                                if (fields.Length >= 2 && !string.IsNullOrEmpty(fields[1]))
                                                    id = int.Parse(fields[1]);
                                                StartTest(string.Empty, 0, id, module.ModuleId);
                                                this.KeypadService.HomeEnabled = false;
                                            }));
                    break;
                // Disposes the plugin and replies "0"; the test itself keeps running.
                case TestCommand.QuitGxTest_2: // Gets rid of the current test.
                    RootWorkItem.Invoke(new Action(
                                            delegate
                                            {
                                                // The parsed id is read here but is not passed to
                                                // any later call.
                                                int testId = module.ModuleId;
                                                if (fields.Length >= 2 && !string.IsNullOrEmpty(fields[1]))
                                                    testId = int.Parse(fields[1]);
                                                DestroyPlugin();
                                                module.SendMessageResponse(0, "0");
                                            }));
                    break;
                // Any other command is forwarded to the plugin directly on the calling thread, not
                // queued on the UI thread.
                default:
                    // Error if no plugin
                    if (plugin != null)
                    {
                        this.plugin.IGuiExtension.ParseMessage(message);
                    }
                    else
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Runs on a pool thread; state holds the plugin module id and the source module id, in
        /// that order. Any exception from the search counts as no plugin found.
        /// </summary>
        private void SearchForPluginThread(object state)
        {
            int[] array = (int[])state;
            int pluginModuleId = array[0];
            int sourceModuleId = array[1];
            IGuiExtension guiExtension = null;
            try
            {
                guiExtension = GuiExtensionPluginProvider.FindAndLoadPlugin(pluginModuleId);
            }
            catch (Exception)
            {
                // A missing finder or an unreadable output file counts as no plugin found.
            }
            if (guiExtension != null)
            {
                // Written from the pool thread; StartTest reads it only after the event below has
                // been set.
                plugin = new Plugin(guiExtension, pluginModuleId, sourceModuleId);
            }

            this.pluginSearchCompleteEvent.Set();
        }

        /// <summary>
        /// Skips messages while no test runs or another handler already took them; sender is cast
        /// to Module and is null if it is another type.
        /// </summary>
        private void OnModuleDataInputMessageReceived(object sender, DataInputMessageReceivedEventArgs e)
        {
            if (!this.TestRunning)
                return;

            if (e.Handled)
                return;

            Module module = sender as Module;
            // Handled stays false when ParseMessage finds no plugin for the command.
            e.Handled = ParseMessage(module, e.Message);
        }

        #endregion Private methods

        #region Test event handler methods

        /// <summary>
        /// Paired with RemoveTestEventHandlers; both act on the current datapoint's module, so they
        /// must run while datapoint is still set.
        /// </summary>
        private void AddTestEventHandlers()
        {
            datapoint.Module.DataInputMessageReceived += OnModuleDataInputMessageReceived;
        }

        private void RemoveTestEventHandlers()
        {
            datapoint.Module.DataInputMessageReceived -= OnModuleDataInputMessageReceived;
        }

        #endregion Test event handler methods

        /// <summary>
        /// Provides direct access to the gui extension plugin provider.
        /// </summary>
        private static class GuiExtensionPluginProvider
        {
            #region Fields
            /// <summary>
            /// All three paths sit under the application directory; the finder gets the plugin
            /// folder and writes its result to Plugin.xml there.
            /// </summary>
            public static string PluginFinderPath = Path.Combine(Paths.ApplicationDirectory, "PluginFinder.exe");
            public static string PluginPath = Path.Combine(Paths.ApplicationDirectory, @"Tests");
            public static string PluginOutput = Path.Combine(Paths.ApplicationDirectory, @"Tests\Plugin.xml");
            #endregion Fields

            #region Methods

            /// <summary>
            /// Finds and loads the plugin for the specified moduleId.
            /// </summary>
            /// <param name="moduleId"></param>
            /// <returns></returns>
            public static IGuiExtension FindAndLoadPlugin(int moduleId)
            {
                // Runs the finder with three arguments: the quoted plugin folder, the module id
                // and the quoted output file, for example module 12 gives "<app>\Tests" 12
                // "<app>\Tests\Plugin.xml".
                Process proc = new Process();
                proc.StartInfo.Arguments = string.Format("\"{0}\" {1} \"{2}\"",
                    GuiExtensionPluginProvider.PluginPath, moduleId, GuiExtensionPluginProvider.PluginOutput);
                proc.StartInfo.FileName = GuiExtensionPluginProvider.PluginFinderPath;
                if (proc.Start())
                {
                    // Blocks until the finder exits; exit code 0 means a result file was written,
                    // and any other code returns null.
                    proc.WaitForExit();
                    if (proc.ExitCode == 0)
                    {
                        string assemblyQualifiedName = ReadAssemblyQualifiedName(PluginOutput);
                        if (!string.IsNullOrEmpty(assemblyQualifiedName))
                            return LoadPlugin(PluginPath, assemblyQualifiedName);
                    }
                }

                return null;
            }

            /// <summary>
            /// Attempts to create an instance of a plugin of the specified type in the specified path.
            /// </summary>
            /// <param name="path"></param>
            /// <param name="assemblyName"></param>
            /// <returns></returns>
            private static IGuiExtension LoadPlugin(string path, string assemblyName)
            {
                try
                {
                    // An assembly-qualified name has the form "Type, Assembly, Version=...", so
                    // "A.B.GxView, GxLib, Version=1.0" gives "GxLib.dll" in the Tests folder.
                    string[] fields = assemblyName.Split(',');
                    string libraryPath = fields[1].Trim() + ".dll";
                    path = Path.Combine(path, libraryPath);
                    // The library is loaded from the Tests folder before the type is looked up by
                    // its full name and created with its default constructor; any failure returns
                    // null.
                    Assembly.LoadFrom(path);
                    Type type = Type.GetType(assemblyName);
                    IGuiExtension instance = (IGuiExtension)Activator.CreateInstance(type);
                    return instance;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Expects a root element named Type and returns its text content; ReadStartElement
            /// throws if the root has another name, which SearchForPluginThread treats as no
            /// plugin.
            /// </summary>
            private static string ReadAssemblyQualifiedName(string path)
            {
                string assemblyQualifiedName = null;
                using (XmlReader reader = XmlReader.Create(path))
                {
                    reader.MoveToContent();
                    reader.ReadStartElement("Type");
                    assemblyQualifiedName = reader.ReadString();
                }
                return assemblyQualifiedName;
            }
            #endregion Methods
        }

        /// <summary>
        /// Couples the loaded extension with the plugin module id it was searched under and the id
        /// of the module that asked for it.
        /// </summary>
        private class Plugin : IDisposable
        {
            public Plugin(IGuiExtension guiExtension, int moduleId, int sourceModuleId)
            {
                this.IGuiExtension = guiExtension;
                this.ModuleId = moduleId;
                this.SourceModuleId = sourceModuleId;
            }

            public IGuiExtension IGuiExtension
            {
                get;
                private set;
            }

            public int ModuleId
            {
                get;
                private set;
            }

            public int SourceModuleId
            {
                get;
                private set;
            }

            /// <summary>
            /// Disposal is forwarded to the extension through an IDisposable cast.
            /// </summary>
            public void Dispose()
            {
                ((IDisposable)this.IGuiExtension).Dispose();
            }
        }

        /// <summary>
        /// Control ids from a StartGxTest_2 message that StartTest maps to plugin module id 0.
        /// </summary>
        private enum GenericViewId
        {
            ChangeStringParameter       = 1,
            ChangeEnumeratedParameter   = 2,
            ChangeNumericParameter      = 3,
            ChangePassword              = 4,
        }
    }
}
