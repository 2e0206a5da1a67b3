/*
 * Turns a cab item's status into one line of display text taken from the Strings resources. The
 * transfer states add progress text built from the transferred and total lengths. The two error
 * states pass the item's error object to a private helper, which picks a message by the error's
 * type.
 */
using System;
using Dorvodor.IQ.CabSupport;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;

namespace Dorvodor.PocketIQ.Main.Entities
{
    internal static class CabItemStatusHelper
    {
        public static string GetStatusDescription(ICabItem cabItem)
        {
            // Download, and any status not listed here, gives an empty string; AlreadyInstalled
            // reuses the Installed text.
            switch (cabItem.Status)
            {
                default:
                    return String.Empty;
                case CabStatus.Download:
                    return String.Empty;
                case CabStatus.Downloading:
                    // Downloading and Copying both pass Transferred and Length to
                    // ProgressFormatter and put the result into their own format string.
                    return String.Format(Strings.FormatDownloadingSingleLine,
                        ProgressFormatter.GetProgressText(cabItem.Transferred, cabItem.Length));
                case CabStatus.Downloaded:
                    return Strings.Downloaded;
                case CabStatus.DownloadFailed:
                    return Strings.DownloadFailed;
                case CabStatus.Copying:
                    return String.Format(Strings.FormatCopyingSingleLine,
                        ProgressFormatter.GetProgressText(cabItem.Transferred, cabItem.Length));
                case CabStatus.Copied:
                    return Strings.Copied;
                case CabStatus.CopyFailed:
                    return Strings.CopyFailed;
                case CabStatus.Installing:
                    return Strings.Installing;
                case CabStatus.Installed:
                    return Strings.Installed;
                case CabStatus.InstallError:
                    return GetErrorText(cabItem.Error);
                case CabStatus.AlreadyInstalled:
                    return Strings.Installed;
                case CabStatus.Uninstalling:
                    return Strings.Uninstalling;
                case CabStatus.Uninstalled:
                    return Strings.Uninstalled;
                case CabStatus.UninstallError:
                    return GetErrorText(cabItem.Error);
            }
        }

        /// <summary>
        /// The checks run in this order: missing file, then format error, then WceLoadError with
        /// its Code. Any other object, null included, falls through to the general format with the
        /// error itself as the argument.
        /// </summary>
        private static string GetErrorText(object error)
        {
            if (error is System.IO.FileNotFoundException)
            {
                return Strings.CabFileNotFound;
            }
            if (error is FormatException)
            {
                return Strings.CabFileNotValid;
            }
            var wceLoadError = error as WceLoadError;
            if (wceLoadError != null)
            {
                return String.Format(Strings.FormatWceLoadError, wceLoadError.Code);
            }
            return String.Format(Strings.FormatError, error);
        }
    }
}
