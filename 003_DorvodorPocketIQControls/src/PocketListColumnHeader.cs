using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.IQ.Common.TouchControls;
using TouchControls = Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Represents a column header in a <see cref="PocketList"/> control.
    /// </summary>
    public class PocketListColumnHeader : TouchControls.TouchListColumnHeader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PocketListColumnHeader"/> class.
        /// </summary>
        public PocketListColumnHeader() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PocketListColumnHeader"/> class with a specific
        /// column header text.
        /// </summary>
        /// <param name="text">The column header text.</param>
        public PocketListColumnHeader(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Gets the <see cref="PocketList"/> that contains the column header.
        /// </summary>
        /// <value>The <see cref="PocketList"/> that contains the column header.</value>
        public PocketList PocketList
        {
            // This returns null when the header is not attached, or when the owning touch list is
            // not a PocketList.
            get { return TouchList as PocketList; }
            // The setter is internal, so only this assembly can attach a header to a list.
            internal set { TouchList = value; }
        }
    }
}
