using System;
using System.Linq;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// Provides methods to get properly formatted string from the long data coming from IQSLogic progress.
    /// </summary>
    public class ProgressFormatter
    {
        /// <summary>
        /// Unit names indexed by how many times the value was divided by 1024; index 4 is the last
        /// valid one.
        /// </summary>
        private static string[] suffix = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Gets the formatted bytes with total.
        /// </summary>
        /// <param name="bytesTransferred">The bytes transferred.</param>
        /// <param name="bytesTotal">The bytes total.</param>
        /// <returns></returns>
        public static string GetProgressText(long bytesTransferred, long bytesTotal)
        {
            return string.Format(Strings.FormatProgressBytes, FormatBytes(bytesTransferred), FormatBytes(bytesTotal));
        }

        /// <summary>
        /// Divides by 1024 until the integer quotient is below 1024. 1536 gives "2 KB" because KB
        /// is shown without decimals; 5242880 gives "5.00 MB". Negative input never enters the loop
        /// and prints in B.
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            int pos = 0;
            double total = bytes;

            // Each step divides the already truncated integer, so lower-level remainders drop out
            // of total.
            for (; (int)(bytes / 1024) > 0; bytes /= 1024)
            {
                total = (double)bytes / 1024.0;
                pos++;
            }

            // B and KB are shown as whole numbers, MB and up with two decimals.
            if (pos < 2)
                return String.Format("{0:0} {1}", total, suffix[pos]);

            if (pos < 5)
                return String.Format("{0:0.00} {1}", total, suffix[pos]);

            throw new Exception("FormatBytes index out of range.");
        }
    }
}
