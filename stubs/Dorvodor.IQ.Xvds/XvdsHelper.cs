// Stand-in for Dorvodor.IQ.Xvds.XvdsHelper (the XVDS runtime): message-box codes a module sends with a message.
namespace Dorvodor.IQ.Xvds
{
    public static class XvdsHelper
    {
        public const int MB_OK = 0x0;
        public const int MB_YESNO = 0x4;
        public const int MB_ICONSTOP = 0x10;
        public const int MB_ICONQUESTION = 0x20;
        /// <summary>The Yes button's result (IDYES).</summary>
        public const int USER_BUTTON_YES = 6;
    }
}
