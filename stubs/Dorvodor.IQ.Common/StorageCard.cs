// Stand-in for Dorvodor.IQ.Common.StorageCard (the maker's utility library): the mounted storage cards.
using System.Collections.Generic;
using System.IO;

namespace Dorvodor.IQ.Common
{
    /// <summary>
    /// A storage card is one of the device's card folders that exists (\Storage Card, \SDMemory,
    /// \USB Hard Disk).
    /// </summary>
    public class StorageCard
    {
        private static readonly string[] CardFolders = { @"\Storage Card", @"\SDMemory", @"\USB Hard Disk" };

        private StorageCard(DirectoryInfo directoryInfo)
        {
            DirectoryInfo = directoryInfo;
        }

        public DirectoryInfo DirectoryInfo { get; private set; }

        public static StorageCard[] GetStorageCards()
        {
            List<StorageCard> cards = new List<StorageCard>();
            foreach (string folder in CardFolders)
            {
                if (Directory.Exists(folder))
                {
                    cards.Add(new StorageCard(new DirectoryInfo(folder)));
                }
            }

            return cards.ToArray();
        }
    }
}
