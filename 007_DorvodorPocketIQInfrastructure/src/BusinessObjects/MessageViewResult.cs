namespace Dorvodor.PocketIQ.Infrastructure.BusinessObjects
{
    /// <summary>
    /// Button chosen in a message view. Values are the Win32 ID* values, since the result is cast
    /// back to int for vehicle messages and plug-ins.
    /// </summary>
    public enum MessageViewResult
    {
        None = 0,
        OK = 1,
        Ok = OK,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}
