namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Admin menu. The list of text items and the ItemActivate event are those of the
    /// ManageApplicationsView, which has the same contract.
    /// </summary>
    public class AdminView : ManageApplicationsView, IAdminView
    {
        public AdminView()
        {
            Controls["pocketHeader1"].Text = Strings.Admin;
        }
    }
}
