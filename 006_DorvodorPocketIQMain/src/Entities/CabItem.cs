using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// A package from a manifest on its way through download/copy, install or uninstall. The
    /// installer and uninstaller services set its status, progress and error.
    /// </summary>
    public class CabItem : ICabItem
    {
        public CabItem(ManifestItem manifestItem)
            : this(manifestItem, CabStatus.None)
        {
        }

        public CabItem(ManifestItem manifestItem, CabStatus status)
        {
            this.ManifestItem = manifestItem;
            this.Status = status;
        }

        public ManifestItem ManifestItem { get; private set; }

        public CabStatus Status { get; set; }

        public object Error { get; set; }

        public long Length { get; set; }

        public long Transferred { get; set; }

        /// <summary>
        /// Where the package was copied or downloaded to.
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// The installed application, once installed (or the one to remove).
        /// </summary>
        public VehicleApplication VehicleApplication { get; set; }

        /// <summary>
        /// True for the operating system and system packages, which take effect only after a restart.
        /// </summary>
        public bool NeedRestart
        {
            get
            {
                return this.ManifestItem != null &&
                    (this.ManifestItem.CabType == CabType.OS || this.ManifestItem.CabType == CabType.System);
            }
        }

        public string GetStatusDescription()
        {
            return CabItemStatusHelper.GetStatusDescription(this);
        }
    }
}
