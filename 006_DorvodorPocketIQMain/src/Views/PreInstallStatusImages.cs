namespace Dorvodor.PocketIQ.Main.Presenters
{
    /// <summary>
    /// Image indexes of the package states in the software update list; the values follow the
    /// order in which SoftwareUpdateView fills its image list (Waiting_1..8 take 0..7).
    /// </summary>
    public enum PreInstallStatusImages
    {
        InstallSuccess = 8,
        InstallFail = 9,
        Empty = 10
    }
}
