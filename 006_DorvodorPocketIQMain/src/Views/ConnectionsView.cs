namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Connections menu. The list of strings and the ItemActivate event are those of the
    /// ConfigureView, which has the same contract.
    /// </summary>
    public class ConnectionsView : ConfigureView, IConnectionsView
    {
        public ConnectionsView()
        {
            Controls["pocketHeader1"].Text = Strings.AdminManageConnections;
        }
    }
}
