/*
 * Lists kinds of data input, from plain strings and numbers to dropdowns, radio choices and
 * password entry.
 */
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Model
{
    public enum DataInputType
    {
        Generic,
        String,
        DropDown,
        Numeric,
        ChangePassword,
        EnterPassword,
        Radio
    }
}
