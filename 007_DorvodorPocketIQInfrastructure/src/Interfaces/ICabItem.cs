using Dorvodor.IQ.CabSupport;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Infrastructure.Interfaces
{
    /// <summary>
    /// A package being downloaded, installed or removed.
    /// </summary>
    public interface ICabItem
    {
        ManifestItem ManifestItem { get; }

        CabStatus Status { get; }

        /// <summary>
        /// The last error: an exception, an error code or null.
        /// </summary>
        object Error { get; }

        long Length { get; }

        long Transferred { get; }

        string GetStatusDescription();
    }
}
