// Stand-in for the maker's Dorvodor.CE.Threading (CE named events): thin adapter over System.Threading.EventWaitHandle.
using System;

namespace Dorvodor.CE.Threading
{
    public enum EventResetMode
    {
        AutoReset = 0,
        ManualReset = 1
    }

    public class EventWaitHandle : System.Threading.EventWaitHandle
    {
        public EventWaitHandle(bool initialState, EventResetMode mode)
            : base(initialState, (System.Threading.EventResetMode)mode)
        {
        }

        /// <summary>
        /// The name addressed a system-wide CE event (for example the power manager's activity timer);
        /// no such event exists off the device, so the event is process-local.
        /// </summary>
        public EventWaitHandle(bool initialState, EventResetMode mode, string name)
            : base(initialState, (System.Threading.EventResetMode)mode)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }
}
