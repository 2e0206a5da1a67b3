namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Specifies alignment settings for relative position of the image and text on a control.
    /// </summary>
    public enum TextImageRelation
    {
        /// <summary>
        /// Image and text are overlay.
        /// </summary>
        Overlay = 0,

        /// <summary>
        /// Image is above the text.
        /// </summary>
        ImageAboveText = 1,

        /// <summary>
        /// Image is below the text.
        /// </summary>
        TextAboveImage = 2,

        /// <summary>
        /// Image is before the text.
        /// </summary>
        ImageBeforeText = 4,

        /// <summary>
        /// Image is after the text.
        /// </summary>
        TextBeforeImage = 8
    }
}
