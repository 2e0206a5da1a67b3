/*
 * Button sets for a message box, cast to int when passed to IGenericView.ShowMessage.
 */
namespace Dorvodor.Presenter.Generic.Entities
{
    public enum MessageButtons
    {
        OK = 0x00000000,
        OKCancel = 0x00000001,
        AbortRetryIgnore = 0x00000002,
        YesNoCancel = 0x00000003,
        YesNo = 0x00000004,
        RetryCancel = 0x00000005,
    }
}
