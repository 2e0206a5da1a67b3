namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Defines the available states a <see cref="InputKey"/> can be in.
    /// </summary>
    public enum KeyState
    {
        /// <summary>
        /// The <see cref="InputKey"/> is in its Normal state.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// The <see cref="InputKey"/> is in its Pressed state.
        /// </summary>
        Pressed = 1,

        /// <summary>
        /// The <see cref="InputKey"/> is in its Toggled state.
        /// </summary>
        Toggled = 2
    }    
}
