/*
 * Carries the tree node an event concerns and the action behind it to event handlers. Both are
 * fixed at construction, and the one-argument constructor records the action as
 * PocketTreeViewAction.Unknown.
 */
using System;

namespace Dorvodor.PocketIQ.Controls
{
  public class PocketTreeViewEventArgs : EventArgs
  {
    #region Constructors

    public PocketTreeViewEventArgs( PocketTreeNode node )
    {
      this.node = node;
      action = PocketTreeViewAction.Unknown;
    }

    public PocketTreeViewEventArgs( PocketTreeNode node, PocketTreeViewAction action )
    {
      this.node = node;
      this.action = action;
    }

    #endregion

    #region Public Properties

    public PocketTreeViewAction Action
    {
      get { return action; }
    }

    public PocketTreeNode Node
    {
      get { return node; }
    }

    #endregion

    #region Fields

    readonly PocketTreeNode node;
    readonly PocketTreeViewAction action;

    #endregion
  }
}
