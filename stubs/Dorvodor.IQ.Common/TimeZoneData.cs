// Stand-in for Dorvodor.IQ.Common.TimeZoneData (the maker's wrapper of the device's time-zone API).
// The zones are the system's; setting one changes the program's zone, not the machine's. Each zone
// is named by its offset from UTC and its system id, so no two zones share a name.
using System;
using System.Collections.Generic;

namespace Dorvodor.IQ.Common
{
    public class TimeZoneInformation
    {
        internal TimeZoneInformation(TimeZoneInfo zone)
        {
            Zone = zone;
        }

        public string DisplayName
        {
            get
            {
                TimeSpan offset = Zone.BaseUtcOffset;
                return string.Format("(UTC{0}{1:hh\\:mm}) {2}", offset < TimeSpan.Zero ? "-" : "+", offset, Zone.Id);
            }
        }

        internal TimeZoneInfo Zone { get; private set; }
    }

    public static class TimeZoneData
    {
        private static readonly object SyncRoot = new object();
        private static TimeZoneInfo current;
        private static bool autoDst = true;

        public static List<TimeZoneInformation> TimeZones
        {
            get
            {
                List<TimeZoneInformation> zones = new List<TimeZoneInformation>();
                foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
                {
                    zones.Add(new TimeZoneInformation(zone));
                }

                return zones;
            }
        }

        public static bool AutoDst
        {
            get { lock (SyncRoot) { return autoDst; } }
            set { lock (SyncRoot) { autoDst = value; } }
        }

        public static TimeZoneInformation GetTimeZone()
        {
            lock (SyncRoot)
            {
                return new TimeZoneInformation(current ?? TimeZoneInfo.Local);
            }
        }

        public static bool SetTimeZone(TimeZoneInformation timeZone)
        {
            if (timeZone == null)
            {
                return false;
            }

            lock (SyncRoot)
            {
                current = timeZone.Zone;
            }

            return true;
        }
    }
}
