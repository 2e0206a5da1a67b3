// Stand-in for OpenNETCF.IoC.RootWorkItem: the application-wide container and UI-thread marshaller.
using System;
using System.Windows.Forms;
using OpenNETCF.IoC.UI;

namespace OpenNETCF.IoC
{
    public static class RootWorkItem
    {
        /// <summary>
        /// Id of the Control in Items through which Invoke and BeginInvoke reach the UI thread.
        /// </summary>
        public const string EventInvokerId = "IOCEventInvoker";

        private static readonly ServiceCollection services = new ServiceCollection();
        private static readonly ManagedObjectCollection<object> items = new ManagedObjectCollection<object>();
        private static readonly ManagedObjectCollection<ISmartPart> smartParts = new ManagedObjectCollection<ISmartPart>();
        private static readonly WorkspaceCollection workspaces = new WorkspaceCollection();

        public static ServiceCollection Services
        {
            get { return services; }
        }

        public static ManagedObjectCollection<object> Items
        {
            get { return items; }
        }

        public static ManagedObjectCollection<ISmartPart> SmartParts
        {
            get { return smartParts; }
        }

        public static WorkspaceCollection Workspaces
        {
            get { return workspaces; }
        }

        /// <summary>
        /// The invoker control when it has a window handle, otherwise null.
        /// </summary>
        private static Control Invoker
        {
            get
            {
                Control invoker = items.Get<Control>(EventInvokerId);
                if (invoker == null || invoker.IsDisposed || !invoker.IsHandleCreated)
                {
                    return null;
                }
                return invoker;
            }
        }

        /// <summary>
        /// True when the caller is not on the invoker's thread.
        /// </summary>
        public static bool InvokeRequired
        {
            get
            {
                Control invoker = Invoker;
                return invoker != null && invoker.InvokeRequired;
            }
        }

        /// <summary>
        /// Runs the delegate on the UI thread and waits for it; runs it directly when already
        /// there or when there is no invoker.
        /// </summary>
        public static object Invoke(Delegate method, params object[] args)
        {
            Control invoker = Invoker;
            if (invoker != null && invoker.InvokeRequired)
            {
                return invoker.Invoke(method, args);
            }
            return Run(method, args);
        }

        /// <summary>
        /// Posts the delegate to the UI thread (in call order); runs it directly when there is
        /// no invoker.
        /// </summary>
        public static void BeginInvoke(Delegate method, params object[] args)
        {
            Control invoker = Invoker;
            if (invoker != null)
            {
                invoker.BeginInvoke(method, args);
                return;
            }
            Run(method, args);
        }

        private static object Run(Delegate method, object[] args)
        {
            Action action = method as Action;
            if (action != null && (args == null || args.Length == 0))
            {
                action();
                return null;
            }
            return method.DynamicInvoke(args);
        }
    }
}
