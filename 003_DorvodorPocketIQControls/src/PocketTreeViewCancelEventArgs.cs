using System.ComponentModel;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Provides data for events that can be cancelled in a <see cref="PocketTreeView"/> control.
    /// </summary>
    public class PocketTreeViewCancelEventArgs : CancelEventArgs
    {
        #region Fields
        private PocketTreeViewAction action;
        private PocketTreeNode node;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PocketTreeViewCancelEventArgs"/> class.
        /// </summary>
        /// <param name="node">The <see cref="PocketTreeNode"/> that the cancelled event applies to.</param>
        /// <param name="cancel">True to cancel the event, false otherwise.</param>
        /// <param name="action">The action that caused the event.</param>
        public PocketTreeViewCancelEventArgs(PocketTreeNode node, bool cancel, PocketTreeViewAction action)
        {
            this.node = node;
            this.action = action;

            // The caller chooses whether the event starts out cancelled. Handlers may still change
            // it.
            Cancel = cancel;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the action that caused the event.
        /// </summary>
        /// <value>The action that caused the event.</value>
        public PocketTreeViewAction Action
        {
            get { return action; }
        }

        /// <summary>
        /// Gets the <see cref="PocketTreeNode"/> to be checked, collapsed, expanded, or selected.
        /// </summary>
        /// <value>The <see cref="PocketTreeNode"/> to be checked, collapsed, expanded, or selected.</value>
        public PocketTreeNode Node
        {
            get { return node; }
        }
        #endregion
    }
}
