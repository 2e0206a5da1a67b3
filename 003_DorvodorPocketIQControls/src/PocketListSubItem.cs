/*
 * Sub item of a PocketListItem that reaches its owner through the base TouchListItem link. The
 * constructors chain to the three-argument one, and an image index of -1 is used when none is
 * given. AlphaImageList reads from the owner, so it needs one to be set.
 */
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketListSubItem : TouchListSubItem
    {
        internal PocketListItem pocketListItem;

        public PocketListSubItem() : this(null, string.Empty, -1)
        {
        }

        public PocketListSubItem(PocketListItem owner, string text) : this(owner, text, -1)
        {
        }

        public PocketListSubItem(PocketListItem owner, string text, int index)
        {
            pocketListItem = owner;
            ImageIndex = index;
            Text = text;
        }

        public AlphaImageList AlphaImageList
        {
            get { return this.PocketListItem.AlphaImageList; }
        }

        public PocketListItem PocketListItem
        {
            get { return TouchListItem as PocketListItem; }
            internal set { TouchListItem = value; }
        }
    }
}
