/*
 * Holds the web proxy setting in static properties that the static constructor loads once from
 * Proxy.xml and that Save writes back. GetProxy builds a WebProxy from the current values and adds
 * credentials only when authentication is flagged. Changes to the properties stay in memory until
 * Save is called.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// The web proxy setting, kept in Proxy.xml in the application directory.
    /// </summary>
    public static class PocketIQProxy
    {
        private const string FileName = "Proxy.xml";

        private static readonly object lockObject = new object();

        static PocketIQProxy()
        {
            Dictionary<string, string> values = SettingsFile.ReadValues(FileName);

            string address = SettingsFile.GetValue(values, "Address");
            Uri uri;
            // If the address is missing or not absolute, Address stays null, so GetProxy returns
            // null and no proxy is used.
            if (!string.IsNullOrEmpty(address) && Uri.TryCreate(address, UriKind.Absolute, out uri))
            {
                Address = uri;
            }

            bool flag;
            string text = SettingsFile.GetValue(values, "RequiresAuthentication");
            // Text that is missing or cannot be parsed counts as false.
            RequiresAuthentication = text != null && bool.TryParse(text, out flag) && flag;
            Username = SettingsFile.GetValue(values, "Username");
            Password = SettingsFile.GetValue(values, "Password");
            Domain = SettingsFile.GetValue(values, "Domain");
        }

        /// <summary>
        /// Null when no proxy is used.
        /// </summary>
        public static Uri Address { get; set; }

        public static bool RequiresAuthentication { get; set; }

        public static string Username { get; set; }

        public static string Password { get; set; }

        public static string Domain { get; set; }

        /// <summary>
        /// The stored proxy, or null when no address is set.
        /// </summary>
        public static WebProxy GetProxy()
        {
            if (Address == null)
            {
                return null;
            }

            WebProxy proxy = new WebProxy(Address);
            if (RequiresAuthentication)
            {
                proxy.Credentials = new NetworkCredential(Username, Password, Domain);
            }

            return proxy;
        }

        public static void Save()
        {
            lock (lockObject)
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                // A null address is stored as null, and WriteValues leaves it out, so the next
                // load finds no address.
                values["Address"] = Address != null ? Address.ToString() : null;
                // bool.ToString gives "True" or "False", and bool.TryParse in the static
                // constructor reads these back.
                values["RequiresAuthentication"] = RequiresAuthentication.ToString();
                values["Username"] = Username;
                values["Password"] = Password;
                values["Domain"] = Domain;
                SettingsFile.WriteValues(FileName, "Proxy", values);
            }
        }
    }
}
