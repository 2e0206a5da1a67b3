namespace Dorvodor.PocketIQ.Infrastructure.BusinessObjects
{
    /// <summary>
    /// Icon of a message view. The first values are the Win32 MB_ICON* values, since ints from
    /// vehicle messages and plug-ins are cast into this type; the program's own kinds follow.
    /// </summary>
    public enum MessageViewType
    {
        None = 0,
        Default = None,
        Error = 0x10,
        ERROR = Error,
        Question = 0x20,
        Exclamation = 0x30,
        Warning = Exclamation,
        Information = 0x40,
        Info = Information,
        Alert = 0x100,
        Check = 0x200,
        Custom = 0x300,
        Success = 0x400,
        Yield = 0x500
    }
}
