using System;
using System.Runtime.InteropServices;

namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// Sets the device clock (local time).
    /// </summary>
    public static class SetDateTime
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Milliseconds;
        }

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SYSTEMTIME time);

        /// <summary>
        /// Sets the date and keeps the time of day; false when the date is invalid or the clock
        /// cannot be set.
        /// </summary>
        public static bool SetDate(int year, int month, int day)
        {
            DateTime now = DateTime.Now;
            DateTime value;
            if (!TryCreate(year, month, day, now.Hour, now.Minute, now.Second, out value))
            {
                return false;
            }

            return SetLocal(value);
        }

        /// <summary>
        /// Sets the time of day (seconds zero) and keeps the date; false when the time is invalid
        /// or the clock cannot be set.
        /// </summary>
        public static bool SetTime(int hour, int minute)
        {
            DateTime now = DateTime.Now;
            DateTime value;
            if (!TryCreate(now.Year, now.Month, now.Day, hour, minute, 0, out value))
            {
                return false;
            }

            return SetLocal(value);
        }

        private static bool TryCreate(int year, int month, int day, int hour, int minute, int second, out DateTime value)
        {
            try
            {
                value = new DateTime(year, month, day, hour, minute, second);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                value = DateTime.MinValue;
                return false;
            }
        }

        private static bool SetLocal(DateTime value)
        {
            SYSTEMTIME time = new SYSTEMTIME();
            time.Year = (ushort)value.Year;
            time.Month = (ushort)value.Month;
            time.DayOfWeek = (ushort)value.DayOfWeek;
            time.Day = (ushort)value.Day;
            time.Hour = (ushort)value.Hour;
            time.Minute = (ushort)value.Minute;
            time.Second = (ushort)value.Second;

            try
            {
                return SetLocalTime(ref time);
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }
    }
}
