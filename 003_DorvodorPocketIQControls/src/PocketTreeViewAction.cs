namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Specifies the various actions used to change the selected tree node.
    /// </summary>
    public enum PocketTreeViewAction
    {
        /// <summary>
        /// The selected node is changed due to an unknown reason.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The selected node changed due to user keyboard input. 
        /// </summary>
        ByKeyboard = 1,
        
        /// <summary>
        /// The selected node changed due to user mouse input.
        /// </summary>
        ByMouse = 2,
        
        /// <summary>
        /// The selected node changed due to a collapse operation.
        /// </summary>
        Collapse = 3,
        
        /// <summary>
        /// The selected node changed due to an expand operation.
        /// </summary>
        Expand = 4
    }
}
