/*
 * Presents a language picker on an ILanguageView and applies the user's choice. Each time the view
 * is activated it shows the name of the stored language and lists the offered languages. Picking
 * an item maps the name to a region identifier and saves it to Settings. It then switches the
 * custom resource manager's culture, confirms the choice in a message dialog and navigates back.
 * The two static maps are inverses over four languages, and unknown input falls back to English or
 * en-US.
 */
using System;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    class LanguagePresenter
    {
        #region Dependency Properties

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        public ILanguageView View { get; private set; }

        #endregion

        #region Construction

        public LanguagePresenter(ILanguageView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ItemActivate += View_ItemActivate;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This runs on every activation, so the current-language label always reflects the saved
        /// setting.
        /// </summary>
        void View_Activated(object sender, EventArgs e)
        {
            View.CurrentLanguage = GetLanguageName(Settings.Language);

            // Only English is listed here, although both maps below also cover French, Portuguese
            // and Spanish.
            string[] languages = new [] { "English" };
            
            View.DisplayItems(languages);
        }

        void View_ItemActivate(object sender, GenericEventArgs<string> e)
        {
            // An unrecognised item name is saved as en-US.
            Settings.Language = GetLanguageRegionIdentifier(e.Value);

            Settings.Save();

            // The culture is switched only after saving, so the live culture and the stored
            // setting agree.
            IQ.Common.CustomResourceManager.Instance.Culture = 
                IQ.Common.CustomResourceManager.Instance.GetCulture(Settings.Language);

            // The shown name is rebuilt from the saved identifier; for example, "Español" becomes
            // "es-ES" and then "Español" again.
            MessageDialogService.Show(string.Format(Strings.LanguageSelected, GetLanguageName(Settings.Language)));

            Main.Services.NavigationService.ShowPreviousView();
        }

        static string GetLanguageName(string languageRegionIdentifier)
        {
            switch(languageRegionIdentifier)
            {
                case "en-US":
                    return "English";
                case "fr-CA":
                    return "Français";
                case "pt-BR":
                    return "Português";
                case "es-ES":
                    return "Español";
            }

            // Unmatched identifiers, including null, display as English; a null string matches no
            // case, so the switch simply falls through.
            return "English";
        }

        static string GetLanguageRegionIdentifier(string language)
        {
            switch (language)
            {
                case "English":
                    return "en-US";
                case "Français":
                    return "fr-CA";
                case "Português":
                    return "pt-BR";
                case "Español":
                    return "es-ES";
            }

            return "en-US";
        }

        #endregion
    }
}
