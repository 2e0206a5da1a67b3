using System;
using System.Threading;
using Dorvodor.PocketIQ.Common;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Used to periodically reset the system timer in background threads
    /// </summary>
    class KeepAliveService : IDisposable
    {
        int count;
        Timer timer;

        /// <summary>
        /// Constructor
        /// </summary>
        public KeepAliveService()
        {
            // Created disarmed; Start arms it.
            timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Returns true if the service is running
        /// </summary>
        public bool Running
        {
            get { return count > 0; }
        }

        /// <summary>
        /// Starts the service counter
        /// </summary>
        public void Start()
        {
            // count only ever reaches 1, so repeated Start calls do not stack and a single Stop
            // disarms the timer.
            if (0 == count)
            {
                count++;
                // Fires at once and then every 1000 ms, resetting both idle timers so the device
                // stays awake.
                timer.Change(0, 1000);
            }
        }

        /// <summary>
        /// Stops the service counter
        /// </summary>
        public void Stop()
        {
            if (count > 0)
            {
                count--;
                if (0 == count)
                {
                    timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        void OnTimer(object state)
        {
            PowerManagement.ResetSystemIdleTimer();
            PowerManagement.ResetUserActivityTimer();
        }

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // Stops any further resets, whatever count holds.
            timer.Dispose();
        }

        #endregion
    }
}
