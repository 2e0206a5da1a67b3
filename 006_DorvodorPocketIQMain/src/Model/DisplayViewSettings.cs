/*
 * Holds a shared flag, false at start, for showing the safety message view.
 */
namespace Dorvodor.PocketIQ.Main.Model
{
    static class DisplayViewSettings
    {
        static public bool showSafetyMessageView = false;
    }
}
