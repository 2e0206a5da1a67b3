namespace Dorvodor.PocketIQ.Infrastructure.BusinessObjects
{
    /// <summary>
    /// Buttons of a message view. Values are the Win32 MB_* button values, since ints from
    /// vehicle messages and plug-ins are cast into this type; the differently cased names are
    /// synonyms.
    /// </summary>
    public enum MessageViewButtons
    {
        None = -1,
        OK = 0,
        Ok = OK,
        OKCancel = 1,
        OkCancel = OKCancel,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5
    }
}
