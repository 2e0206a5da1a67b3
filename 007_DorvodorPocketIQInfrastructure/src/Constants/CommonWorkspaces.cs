using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Infrastructure.Constants
{
    /// <summary>
    /// The workspaces of the main window, set when the window is built.
    /// </summary>
    public static class CommonWorkspaces
    {
        public static DeckWorkspace Body { get; set; }

        public static Workspace Header { get; set; }

        public static Workspace Navigation { get; set; }
    }
}
