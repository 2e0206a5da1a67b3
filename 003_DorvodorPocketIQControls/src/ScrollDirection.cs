namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Specifies the direction that the controls in which the context menu when shown.
    /// </summary>
    public enum ScrollDirection
    {
        /// <summary>
        /// Specifies that the horizontal and vertical direction are not set for a specific direction, such as neither left or right.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that the vertical direction is top or up related.
        /// </summary>
        Up = 1,

        /// <summary>
        /// Specifies that the vertical direction is bottom or down related.
        /// </summary>
        Down = 2
    }
}
