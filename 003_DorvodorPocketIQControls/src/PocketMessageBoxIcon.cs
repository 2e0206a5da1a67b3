/*
 * Lists the icons a message box can show, each with its own fixed value.
 */
namespace Dorvodor.PocketIQ.Controls
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public enum PocketMessageBoxIcon
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64,
    }
}
