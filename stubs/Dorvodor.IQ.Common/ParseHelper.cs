// Stand-in for Dorvodor.IQ.Common.ParseHelper (the maker's utility library): number parsing that never throws.
using System;
using System.Globalization;

namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// Parses numbers written by modules and users (invariant culture, surrounding blanks allowed).
    /// On failure the out value is 0 and the ref value is left as it was.
    /// </summary>
    public static class ParseHelper
    {
        public static bool TryParse(string s, out int result)
        {
            return int.TryParse(Clean(s), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out uint result)
        {
            return uint.TryParse(Clean(s), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        public static bool TryParse(string s, out double result)
        {
            return double.TryParse(Clean(s), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Keeps the old value when the text is no number. Generic, because C# cannot overload
        /// (string, out int) with (string, ref int); callers use it with int and double.
        /// </summary>
        public static bool TryParse<T>(string s, ref T result)
        {
            double value;
            if (!TryParse(s, out value))
            {
                return false;
            }

            try
            {
                result = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        private static string Clean(string s)
        {
            return s == null ? null : s.Trim();
        }
    }
}
