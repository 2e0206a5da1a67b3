using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Extended mouse event arguments with click count and wheel delta properties.
    /// </summary>
    public class MouseEventArgsEx : MouseEventArgs
    {
        private int clicks;
        private int delta;

        /// <summary>
        /// Constructs a new instance of the <see cref="MouseEventArgsEx"/> class.
        /// </summary>
        public MouseEventArgsEx(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            // These copies are what the getters below return.
            this.clicks = clicks;
            this.delta = delta;
        }

        /// <summary>
        /// Gets the number of times that the mouse button was pressed and released.
        /// </summary>
        public int Clicks
        {
            get { return clicks; }
        }

        /// <summary>
        /// Gets a signed count of the number of detents the mouse wheel has rotated,
        /// multiplied by the WHEEL_DELTA constant (120).
        /// </summary>
        public int Delta
        {
            get { return delta; }
        }

        /// <summary>
        /// Gets the x-coordinate and y-coordinate where the mouse event occured.
        /// </summary>
        public Point Location
        {
            // A new Point is built on every call from the base X and Y.
            get { return new Point(this.X, this.Y); }
        }
    }
}
