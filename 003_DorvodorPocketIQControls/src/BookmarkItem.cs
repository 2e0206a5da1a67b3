using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents a bookmark (marker) for <see cref="PocketPlaybackBar"/>.
    /// </summary>
    public class BookmarkItem
    {
        private PocketPlaybackBar playbackBar;
        private object userData;
        private int value;


        public BookmarkItem()
        {
        }

        public BookmarkItem(int value)
            : this()
        {
            this.Value = value;
        }

        /// <summary>
        /// Gets the playback bar for this bookmark.
        /// </summary>
        /// <value>The playback bar.</value>
        public PocketPlaybackBar PlaybackBar
        {
            get { return this.playbackBar; }
            // Set only from within the assembly, so the bar to repaint is chosen when the bookmark
            // is attached.
            internal set { this.playbackBar = value; }
        }

        /// <summary>
        /// Gets or sets an arbitrary user defined object associated with this bookmark.
        /// </summary>
        public object Tag
        {
            get { return this.userData; }
            set { this.userData = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public int Value
        {
            get { return this.value; }
            set
            {
                // Repaints only on an actual change, and only while the bookmark is attached to a
                // bar.
                if (this.value != value)
                {
                    this.value = value;
                    if (this.playbackBar != null)
                        this.playbackBar.Invalidate();
                }
            }
        }


        public override string ToString()
        {
            return "BookmarkItem: {" + this.value.ToString() + "}";
        }

        /// <summary>
        /// ResetTag and ShouldSerializeTag follow the designer's Reset/ShouldSerialize naming
        /// pattern. The designer finds them by name, so being private does not hide them.
        /// </summary>
        private void ResetTag()
        {
            this.Tag = null;
        }

        private bool ShouldSerializeTag()
        {
            return (this.userData != null);
        }
    }
}
