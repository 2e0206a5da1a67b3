using System;
using Dorvodor.IQ.Platform.InstallHelper;

namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// A software package offered for installation, from a local CAB file or the server manifest.
    /// </summary>
    public class ManifestItem
    {
        public int ApplicationId { get; set; }
        public CabType CabType { get; set; }
        public string Description { get; set; }
        public short Major { get; set; }
        public short Minor { get; set; }
        public short Build { get; set; }

        /// <summary>
        /// -1 when the package has no revision.
        /// </summary>
        public short Revision { get; set; }

        public string Link { get; set; }
        public bool IsManditory { get; set; }
        public bool IsUpcoming { get; set; }
        public string GuideLink { get; set; }
        public DateTime GuideModifiedDate { get; set; }
        public string LogoLink { get; set; }
        public DateTime LogoModifiedDate { get; set; }
        public DateTime PublicationDate { get; set; }
        public int MinimumSystemBundle { get; set; }

        /// <summary>
        /// Major.Minor[.Build[.Revision]]; negative parts are left out.
        /// </summary>
        public Version Version
        {
            get
            {
                if (Build < 0)
                {
                    return new Version(Major, Minor);
                }

                if (Revision < 0)
                {
                    return new Version(Major, Minor, Build);
                }

                return new Version(Major, Minor, Build, Revision);
            }
        }
    }
}
