/*
 * Answers ShowMessage returns as an int; the presenter compares them against Yes before writing.
 */
namespace Dorvodor.Presenter.Generic.Entities
{
    public enum MessageResult
    {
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
