/*
 * Holds the display state of one list entry: its text, an optional sub-text, flags for enabled,
 * selected and separator, and a free Tag object for caller data. The properties are plain storage
 * with no checks or change events, so callers must re-read them after changing them.
 */
namespace Dorvodor.PocketIQ.Main.Model
{
    /// <summary>
    /// Wrapper for selectable list items
    /// </summary>
    public class SelectableItem
    {
        /// <summary>
        /// The shorter constructors all chain to the three-argument one, so an item starts enabled
        /// and unselected unless told otherwise; the parameterless one leaves Text null.
        /// </summary>
        public SelectableItem() : this(null, true, false) { }
        public SelectableItem(string text) : this(text, true, false) { }
        public SelectableItem(string text, bool enabled) : this(text, enabled, false) { }
        public SelectableItem(string text, bool enabled, bool selected)
        {
            this.text = text;
            this.enabled = enabled;
            this.selected = selected;
        }

        #region members

        private string subText;
        private string text;
        private bool enabled;
        private bool selected;
        private bool showSeparator;

        #endregion

        #region public API

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string SubText
        {
            get { return subText; }
            set { subText = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public bool ShowSeparator
        {
            get { return showSeparator; }
            set { showSeparator = value; }
        }

        public object Tag { get; set; }

        /// <summary>
        /// Returns only the main text, never SubText, and returns null for an item built with the
        /// parameterless constructor.
        /// </summary>
        public override string ToString()
        {
            return text;
        }
        #endregion
    }
}
