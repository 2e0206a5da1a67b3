// Stand-in for the maker's Dorvodor.CE.ComponentModel.BackgroundWorker.
using System;
using System.Threading;

namespace Dorvodor.CE.ComponentModel
{
    public class DoWorkEventArgs : System.ComponentModel.CancelEventArgs
    {
        public DoWorkEventArgs(object argument)
        {
            this.Argument = argument;
        }

        public object Argument { get; private set; }

        public object Result { get; set; }
    }

    public class RunWorkerCompletedEventArgs : EventArgs
    {
        public RunWorkerCompletedEventArgs(object result, Exception error, bool cancelled)
        {
            this.Result = result;
            this.Error = error;
            this.Cancelled = cancelled;
        }

        public object Result { get; private set; }

        public Exception Error { get; private set; }

        public bool Cancelled { get; private set; }
    }

    public delegate void DoWorkEventHandler(object sender, DoWorkEventArgs e);

    public delegate void RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);

    /// <summary>
    /// Runs DoWork on a pool thread and raises RunWorkerCompleted on that thread when it ends: the
    /// handlers of the program marshal to the UI thread themselves (RootWorkItem.Invoke).
    /// </summary>
    public class BackgroundWorker : IDisposable
    {
        private bool busy;

        public event DoWorkEventHandler DoWork;

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public bool IsBusy
        {
            get { return this.busy; }
        }

        public void RunWorkerAsync()
        {
            this.RunWorkerAsync(null);
        }

        public void RunWorkerAsync(object argument)
        {
            if (this.busy)
            {
                throw new InvalidOperationException("The worker is busy.");
            }

            this.busy = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                DoWorkEventArgs args = new DoWorkEventArgs(argument);
                Exception error = null;
                try
                {
                    DoWorkEventHandler handler = this.DoWork;
                    if (handler != null)
                    {
                        handler(this, args);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                RunWorkerCompletedEventArgs done = new RunWorkerCompletedEventArgs(error == null && !args.Cancel ? args.Result : null, error, args.Cancel);
                this.busy = false;
                RunWorkerCompletedEventHandler completed = this.RunWorkerCompleted;
                if (completed != null)
                {
                    completed(this, done);
                }
            });
        }

        public void Dispose()
        {
        }
    }
}
