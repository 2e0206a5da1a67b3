using System;
using System.Globalization;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Keeps local times shown by the program in step with the system time zone; the time zone
    /// screen calls Refresh after it changes the zone.
    /// </summary>
    public class DateTimeService : IDateTimeService
    {
        /// <summary>
        /// Gets a value indicating whether the service has been started.
        /// </summary>
        public bool Running { get; private set; }

        #region IDateTimeService Members

        /// <summary>
        /// Starts the service; the cached time zone is read afresh.
        /// </summary>
        public void Start()
        {
            Refresh();
            Running = true;
        }

        /// <summary>
        /// Drops the cached time zone and culture data, so DateTime.Now and formatted times use
        /// the current system settings.
        /// </summary>
        public void Refresh()
        {
            TimeZoneInfo.ClearCachedData();
            CultureInfo.CurrentCulture.ClearCachedData();
        }

        #endregion
    }
}
