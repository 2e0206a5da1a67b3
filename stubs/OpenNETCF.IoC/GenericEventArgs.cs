// Stand-in for OpenNETCF.IoC.GenericEventArgs<T> and GenericCancelEventArgs<T>.
using System;
using System.ComponentModel;

namespace OpenNETCF.IoC
{
    /// <summary>
    /// Event data carrying one value.
    /// </summary>
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>
    /// Cancellable event data carrying one value.
    /// </summary>
    public class GenericCancelEventArgs<T> : CancelEventArgs
    {
        public GenericCancelEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
