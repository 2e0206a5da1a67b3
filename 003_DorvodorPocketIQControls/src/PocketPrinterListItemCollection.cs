using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Typed view over TouchListItemCollection for PocketPrinterList, with the members the list
    /// uses. Items are stored by the base, and every cast here needs each stored item to be a
    /// PocketPrinterListItem.
    /// </summary>
    public class PocketPrinterListItemCollection : TouchListItemCollection
    {
        public PocketPrinterListItemCollection(PocketPrinterList pocketPrinterList) : base(pocketPrinterList) { }

        /// <summary>
        /// Adds a PocketPrinterListItem with the specified text and returns it.
        /// </summary>
        public PocketPrinterListItem Add(string text)
        {
            PocketPrinterListItem item = new PocketPrinterListItem(text);
            this.Add(item);
            return item;
        }

        /// <summary>
        /// Get or set the item at the specified index.
        /// </summary>
        public new PocketPrinterListItem this[int index]
        {
            get { return (PocketPrinterListItem)base[index]; }
            set { base[index] = value; }
        }
    }
}
