namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Owner information kept in Owner.xml in the application directory.
    /// </summary>
    public class OwnerSettings : IOwnerSettings
    {
        private const string FileName = "Owner.xml";

        private readonly object lockObject = new object();
        private Owner owner;

        public OwnerSettings()
        {
            owner = SettingsFile.Deserialize<Owner>(FileName) ?? new Owner();
        }

        /// <summary>
        /// Never null; setting null stores an empty owner.
        /// </summary>
        public Owner Owner
        {
            get { return owner; }
            set { owner = value ?? new Owner(); }
        }

        public void Save()
        {
            lock (lockObject)
            {
                SettingsFile.Serialize(FileName, owner);
            }
        }
    }
}
