namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Stored owner information.
    /// </summary>
    public interface IOwnerSettings
    {
        Owner Owner { get; set; }

        void Save();
    }
}
