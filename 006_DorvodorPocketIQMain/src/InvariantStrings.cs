/*
 * Holds fixed display strings for language names and brand names, which do not change with the
 * selected language.
 */
namespace Dorvodor.PocketIQ.Main
{
    /// <summary>
    /// Constant strings used throughout the PocketIQ application.
    /// </summary>
    public static class InvariantStrings
    {
        #region Language Strings

        public const string English = "English";

        /// <summary>
        /// The accented letters are part of the constant's value, so saving the file in another
        /// encoding would change it.
        /// </summary>
        public const string French = "Français";

        public const string Portuguese = "Português";

        public const string Spanish = "Español";

        #endregion

        #region Brand

        public const string MelledorPocketIq2 = "Pocket iQ 2";

        public const string DorvodorPocketIq2 = "Pocket HD";

        #endregion
    }
}
