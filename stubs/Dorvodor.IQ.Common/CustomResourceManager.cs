// Stand-in for Dorvodor.IQ.Common.CustomResourceManager (the maker's localisation helper): the current
// UI culture and re-applying a form's resources when it changes.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Dorvodor.IQ.Common
{
    public sealed class CustomResourceManager
    {
        public enum SupportedLanguage
        {
            English,
            Deutsche,
            Espanol,
            Italiano,
            Arabic,
            Farsi
        }

        private static readonly CultureInfo DefaultCulture = new CultureInfo("en-US");
        private static readonly CustomResourceManager instance = new CustomResourceManager();

        private CultureInfo culture = DefaultCulture;

        private CustomResourceManager()
        {
        }

        public event EventHandler CultureChanged;

        public static CustomResourceManager Instance
        {
            get { return instance; }
        }

        /// <summary>The UI culture; setting a different one sets the thread cultures and raises CultureChanged.</summary>
        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                CultureInfo newCulture = value ?? DefaultCulture;
                if (newCulture.Name == culture.Name)
                {
                    return;
                }

                culture = newCulture;
                Thread.CurrentThread.CurrentUICulture = culture;
                if (CultureChanged != null)
                {
                    CultureChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool IsDefaultCulture
        {
            get { return culture.Name == DefaultCulture.Name; }
        }

        public SupportedLanguage Language
        {
            get
            {
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "de": return SupportedLanguage.Deutsche;
                    case "es": return SupportedLanguage.Espanol;
                    case "it": return SupportedLanguage.Italiano;
                    case "ar": return SupportedLanguage.Arabic;
                    case "fa": return SupportedLanguage.Farsi;
                    default: return SupportedLanguage.English;
                }
            }
            set { Culture = GetCulture(value); }
        }

        /// <summary>Culture of a language-region identifier such as "en-US"; unknown ones give en-US.</summary>
        public CultureInfo GetCulture(string languageRegionIdentifier)
        {
            try
            {
                return string.IsNullOrEmpty(languageRegionIdentifier) ? DefaultCulture : new CultureInfo(languageRegionIdentifier);
            }
            catch (ArgumentException)
            {
                return DefaultCulture;
            }
        }

        public CultureInfo GetCulture(SupportedLanguage language)
        {
            switch (language)
            {
                case SupportedLanguage.Deutsche: return new CultureInfo("de-DE");
                case SupportedLanguage.Espanol: return new CultureInfo("es-ES");
                case SupportedLanguage.Italiano: return new CultureInfo("it-IT");
                case SupportedLanguage.Arabic: return new CultureInfo("ar-SA");
                case SupportedLanguage.Farsi: return new CultureInfo("fa-IR");
                default: return DefaultCulture;
            }
        }

        /// <summary>
        /// Re-applies the control's resources (its .resx, by control name) in the current culture.
        /// </summary>
        public void UpdateControls(Control control)
        {
            if (control == null)
            {
                return;
            }

            ComponentResourceManager resources = new ComponentResourceManager(control.GetType());
            try
            {
                resources.ApplyResources(control, "$this", culture);
                ApplyToChildren(resources, control);
            }
            catch (MissingManifestResourceException)
            {
                // The control has no resources of its own.
            }
        }

        private void ApplyToChildren(ComponentResourceManager resources, Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (!string.IsNullOrEmpty(child.Name))
                {
                    resources.ApplyResources(child, child.Name, culture);
                }

                ApplyToChildren(resources, child);
            }
        }
    }
}
