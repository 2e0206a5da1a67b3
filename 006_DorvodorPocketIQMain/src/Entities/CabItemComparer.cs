/*
 * Orders cab items for display. Null items sort last and test plans come first, then applications.
 * When both items are system packages, application id 12008 comes first. Items of equal rank fall
 * back to description ascending, and within the same description the higher version comes first.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;

namespace Dorvodor.PocketIQ.Main.Entities
{
    class CabItemComparer : IComparer<ICabItem>
    {
        #region IComparer<ICabItem> Members

        public int Compare(ICabItem x, ICabItem y)
        {
            if (x == null && y == null)
                return 0;
            // A null item ranks after any real item, so a null x returns 1 and a null y returns
            // -1.
            if (x == null)
                return 1;
            if (y == null)
                return -1;

            // When both items are test plans (or both applications, or both system package 12008)
            // neither branch applies, so equal types fall through to the description and version
            // ordering.
            if (y.ManifestItem.CabType == CabType.Testplan && x.ManifestItem.CabType != CabType.Testplan)
                return 1;
            if (x.ManifestItem.CabType == CabType.Testplan && y.ManifestItem.CabType != CabType.Testplan)
                return -1;

            if (y.ManifestItem.CabType == CabType.Application && x.ManifestItem.CabType != CabType.Application)
                return 1;
            if (x.ManifestItem.CabType == CabType.Application && y.ManifestItem.CabType != CabType.Application)
                return -1;

            if (x.ManifestItem.CabType == CabType.System && y.ManifestItem.CabType == CabType.System)
            {
                if (y.ManifestItem.ApplicationId == 12008 && x.ManifestItem.ApplicationId != 12008)
                    return 1;
                if (x.ManifestItem.ApplicationId == 12008 && y.ManifestItem.ApplicationId != 12008)
                    return -1;
            }

            // Ranks fall through to here when types tie, or when only one item is a system
            // package.
            int result = x.ManifestItem.Description.CompareTo(y.ManifestItem.Description);

            if (result != 0)
                return result;

            // The arguments are swapped so versions sort descending; for example, 2.0 sorts before
            // 1.5 under the same description.
            return y.ManifestItem.Version.CompareTo(x.ManifestItem.Version);
        }

        #endregion
    }
}
