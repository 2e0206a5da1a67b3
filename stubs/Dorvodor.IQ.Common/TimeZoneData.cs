// Stand-in for Dorvodor.IQ.Common.TimeZoneData (the maker's wrapper of the device's time-zone API).
// The zones are the system's; setting one changes the program's zone (TZ), not the machine's. Each zone
// is named by its offset from UTC and its system id, so no two zones share a name. The zone set and
// the daylight-saving flag are kept, as the device keeps them, in the registry key HKLM\Time, so
// they are still there after a restart, where the zone kept is the program's zone from the start.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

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
        private const string TimeKey = "Time";

        static TimeZoneData()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TimeKey))
            {
                string id = key == null ? null : key.GetValue("TimeZone") as string;
                if (id != null)
                {
                    Use(id);
                }
            }
        }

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
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TimeKey))
                {
                    return key == null || Convert.ToInt32(key.GetValue("AutoDST", 1)) != 0;
                }
            }
            set
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TimeKey))
                {
                    key.SetValue("AutoDST", value ? 1 : 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// The listed zone that the program's zone (the zone set last, else this machine's) is, or
        /// matches in its offsets from UTC now and in half a year.
        /// </summary>
        public static TimeZoneInformation GetTimeZone()
        {
            TimeZoneInfo local = TimeZoneInfo.Local;
            DateTime now = DateTime.UtcNow, later = now.AddMonths(6);
            List<TimeZoneInformation> zones = TimeZones;
            return zones.Find(z => z.Zone.Id == local.Id) ?? zones.Find(z => z.Zone.GetUtcOffset(now) == local.GetUtcOffset(now) && z.Zone.GetUtcOffset(later) == local.GetUtcOffset(later));
        }

        public static bool SetTimeZone(TimeZoneInformation timeZone)
        {
            if (timeZone == null)
            {
                return false;
            }

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TimeKey))
            {
                key.SetValue("TimeZone", timeZone.Zone.Id);
            }

            Use(timeZone.Zone.Id);
            return true;
        }

        // Makes the zone the program's local zone; the machine's own zone is left as it is.
        private static void Use(string id)
        {
            Environment.SetEnvironmentVariable("TZ", id);
            TimeZoneInfo.ClearCachedData();
        }
    }
}
