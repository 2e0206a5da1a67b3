/*
 * Keeps program settings in static fields that the static constructor loads from Settings.xml on
 * first use; they are written back only when Save is called. Each setter raises PropertyChanged
 * with its own name, and only when the value actually changes, so repeated assignments notify
 * nobody. Load overwrites every field from the file or with defaults and raises no events. Load
 * and Save share one lock, so a save never interleaves with a load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Program settings, kept in Settings.xml in the application directory.
    /// </summary>
    public static class Settings
    {
        #region Member Variables

        private const string FileName = "Settings.xml";
        /// <summary>
        /// This default is used when the file has no Language value or an empty one.
        /// </summary>
        private const string DefaultLanguage = "en-US";

        private static readonly object lockObject = new object();

        private static string language;
        private static UnitOfMeasure? units;
        private static bool migrateToUrs;
        private static DateTime migrateToUrsDisplayedDateTime;
        private static string updateZone;

        #endregion

        #region Constructors

        static Settings()
        {
            // This runs once, before any member is first used, so the properties start from the
            // file's values.
            Load();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the property name when a setting changes value.
        /// </summary>
        public static event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Language-region identifier, e.g. en-US.
        /// </summary>
        public static string Language
        {
            get { return language; }
            set
            {
                // The string comparison is ordinal, so a change in letter case alone still counts
                // as a change and raises the event.
                if (language != value)
                {
                    language = value;
                    OnPropertyChanged("Language");
                }
            }
        }

        /// <summary>
        /// Null until the user has chosen units.
        /// </summary>
        public static UnitOfMeasure? Units
        {
            get { return units; }
            set
            {
                if (units != value)
                {
                    units = value;
                    OnPropertyChanged("Units");
                }
            }
        }

        public static bool MigrateToUrs
        {
            get { return migrateToUrs; }
            set
            {
                if (migrateToUrs != value)
                {
                    migrateToUrs = value;
                    OnPropertyChanged("MigrateToUrs");
                }
            }
        }

        /// <summary>
        /// DateTime.MinValue until the migration message has been shown.
        /// </summary>
        public static DateTime MigrateToUrsDisplayedDateTime
        {
            get { return migrateToUrsDisplayedDateTime; }
            set
            {
                if (migrateToUrsDisplayedDateTime != value)
                {
                    migrateToUrsDisplayedDateTime = value;
                    OnPropertyChanged("MigrateToUrsDisplayedDateTime");
                }
            }
        }

        /// <summary>
        /// Zone code sent with manifest requests; null when none is set.
        /// </summary>
        public static string UpdateZone
        {
            get { return updateZone; }
            set
            {
                if (updateZone != value)
                {
                    updateZone = value;
                    OnPropertyChanged("UpdateZone");
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the settings file; values it lacks take their defaults.
        /// </summary>
        public static void Load()
        {
            lock (lockObject)
            {
                Dictionary<string, string> values = SettingsFile.ReadValues(FileName);

                string text = SettingsFile.GetValue(values, "Language");
                language = string.IsNullOrEmpty(text) ? DefaultLanguage : text;

                // units is reset first so that a missing or unreadable Units value leaves it unset
                // instead of keeping a value from an earlier Load.
                units = null;
                text = SettingsFile.GetValue(values, "Units");
                if (!string.IsNullOrEmpty(text))
                {
                    try
                    {
                        // Parsing ignores case. Text that Enum.Parse cannot read throws
                        // ArgumentException, which is caught below, leaving units null.
                        units = (UnitOfMeasure)Enum.Parse(typeof(UnitOfMeasure), text, true);
                    }
                    catch (ArgumentException)
                    {
                    }
                }

                bool flag;
                text = SettingsFile.GetValue(values, "MigrateToUrs");
                migrateToUrs = text != null && bool.TryParse(text, out flag) && flag;

                DateTime dateTime;
                text = SettingsFile.GetValue(values, "MigrateToUrsDisplayedDateTime");
                // Reads with the invariant culture and round-trip kind to match the "o" format
                // that Save writes, for example "0001-01-01T00:00:00.0000000". Text that cannot be
                // read falls back to DateTime.MinValue.
                migrateToUrsDisplayedDateTime = text != null &&
                    DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTime)
                    ? dateTime : DateTime.MinValue;

                // There is no default, so a missing value leaves the zone null.
                updateZone = SettingsFile.GetValue(values, "UpdateZone");
            }
        }

        /// <summary>
        /// Writes every setting to the settings file.
        /// </summary>
        public static void Save()
        {
            lock (lockObject)
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                values["Language"] = language;
                // Unset units are written as null, which WriteValues leaves out, so the next Load
                // sees them as unset again.
                values["Units"] = units.HasValue ? units.Value.ToString() : null;
                values["MigrateToUrs"] = migrateToUrs.ToString(CultureInfo.InvariantCulture);
                // DateTime.MinValue is written as well, so an unset time comes back as MinValue.
                values["MigrateToUrsDisplayedDateTime"] = migrateToUrsDisplayedDateTime.ToString("o", CultureInfo.InvariantCulture);
                values["UpdateZone"] = updateZone;
                SettingsFile.WriteValues(FileName, "Settings", values);
            }
        }

        #endregion

        #region Private Methods

        private static void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that one removed between the null check and the
            // call cannot cause a null invocation. The sender is null because the event is static.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(null, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
