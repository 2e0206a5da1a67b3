using System.Drawing;
using Dorvodor.PocketIQ.Common;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Visual guidelines for any control
    /// </summary>
    /// <remarks>
    /// This class is a singleton. Style is primarily based on the 
    /// resolution: 240x320. This should be updated as new styles/resolutions are implemented.
    /// </remarks>
    internal sealed class Style
    {
        #region Member Variables

        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance is
        /// built while isPocketIq2 is still false. That only works because every property reads the
        /// flag at call time.
        /// </summary>
        private static readonly Style instance = new Style();
        /// <summary>
        /// Read once from DevicePlatform, so the model stays fixed for the life of the process.
        /// </summary>
        private static bool isPocketIq2 = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor.
        /// </summary>
        static Style()
        {
            // Initialize member variables
            isPocketIq2 = DevicePlatform.Instance.IsPocketIq2;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static Style Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Busy indicator animation size. Derived from images used in control.
        /// </summary>
        public Size BusyIndicatorSize
        {
            get
            {
                if (!isPocketIq2)
                {
                    return PocketIqStyle.BusyIndicatorSize;
                }
                else
                {
                    return PocketIq2Style.BusyIndicatorSize;
                }
            }
        }

        /// <summary>
        /// Font of the BusyBox control
        /// </summary>
        public Font BusyBoxFont
        {
            get
            {
                if (!isPocketIq2)
                {
                    return PocketIqStyle.BusyBoxFont;
                }
                else
                {
                    return PocketIq2Style.BusyBoxFont;
                }
            }
        }

        /// <summary>
        /// Height of the BusyBox control
        /// </summary>
        public int BusyBoxHeight
        {
            get
            {
                // Box sizes are fixed numbers here rather than taken from the model style classes:
                // 200 by 60 on one model, 600 by 140 on the other. A width of 200 on the 240-pixel
                // screen named above leaves 40 pixels spare.
                if (!isPocketIq2)
                {
                    return 60;
                }
                else
                {
                    return 140;
                }
            }
        }

        /// <summary>
        /// Width of the BusyBox control
        /// </summary>
        public int BusyBoxWidth
        {
            get
            {
                if (!isPocketIq2)
                {
                    return 200;
                }
                else
                {
                    return 600;
                }
            }
        }

        /// <summary>
        /// Background color of headers
        /// </summary>
        public Color HeaderBackColor
        {
            get
            {
                if (!isPocketIq2)
                {
                    return PocketIqStyle.HeaderBackColor;
                }
                else
                {
                    return PocketIq2Style.HeaderBackColor;
                }
            }
        }

        #endregion
    }
}
