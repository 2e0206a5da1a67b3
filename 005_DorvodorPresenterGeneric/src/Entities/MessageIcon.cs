/*
 * Icon choices in steps of 0x10, so none overlaps the button values below 0x10.
 */
namespace Dorvodor.Presenter.Generic.Entities
{
    public enum MessageIcon
    {
        None = 0x00000000,
        Hand = 0x00000010,
        Question = 0x00000020,
        Exclamation = 0x00000030,
        Asterisk = 0x00000040,
    }
}
