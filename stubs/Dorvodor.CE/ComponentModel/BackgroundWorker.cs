// Stand-in for the maker's Dorvodor.CE.ComponentModel.BackgroundWorker: adapter over System.ComponentModel.BackgroundWorker.
using System;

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

    public class BackgroundWorker : IDisposable
    {
        private readonly System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

        public event DoWorkEventHandler DoWork;

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public BackgroundWorker()
        {
            this.worker.DoWork += this.Worker_DoWork;
            this.worker.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
        }

        public bool IsBusy
        {
            get { return this.worker.IsBusy; }
        }

        public void RunWorkerAsync()
        {
            this.worker.RunWorkerAsync();
        }

        public void RunWorkerAsync(object argument)
        {
            this.worker.RunWorkerAsync(argument);
        }

        public void Dispose()
        {
            this.worker.Dispose();
        }

        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DoWorkEventArgs args = new DoWorkEventArgs(e.Argument);
            DoWorkEventHandler handler = this.DoWork;
            if (handler != null)
            {
                handler(this, args);
            }
            e.Result = args.Result;
            e.Cancel = args.Cancel;
        }

        private void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            RunWorkerCompletedEventHandler handler = this.RunWorkerCompleted;
            if (handler != null)
            {
                // e.Result throws when Error is set; pass null then, as callers check Error first.
                object result = (e.Error == null && !e.Cancelled) ? e.Result : null;
                handler(this, new RunWorkerCompletedEventArgs(result, e.Error, e.Cancelled));
            }
        }
    }
}
