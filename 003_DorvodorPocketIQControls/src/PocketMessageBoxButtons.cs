namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Specifies the buttons that are displayed on a <see cref="PocketMessageBox"/>
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public enum PocketMessageBoxButtons
    {
        /// <summary>
        /// None = -1 falls outside the Win32 button codes, which run from 0 to 5 and are matched by
        /// the other members.
        /// </summary>
        None = -1,
        OK = 0,
        OKCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5,
    }
}
