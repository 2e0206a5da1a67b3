namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Specifies identifiers to indicate the return value of <see cref="PocketMessageBox"/>.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public enum PocketDialogResult
    {
       /// <summary>
       /// Values 1 to 7 match the Win32 IDOK to IDNO results; None = 0 means no button.
       /// </summary>
       None = 0,
       OK = 1,
       Cancel = 2,
       Abort = 3,
       Retry = 4,
       Ignore = 5,
       Yes = 6,
       No = 7,
    }
}
