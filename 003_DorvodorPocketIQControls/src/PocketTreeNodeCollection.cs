/*
 * Holds the child nodes of one PocketTreeNode and keeps the owner's tree view in step with each
 * change. An added or inserted node takes the owner as its parent and the owner's tree view as its
 * own, is measured by that view, and then the view recomputes locations, resizes and repaints.
 * Removal detaches the node, collapses an owner left without children, clears a selection inside
 * the removed subtree and relays out from the node shown just before it. Without a tree view,
 * nodes are only linked and stored.
 */
using System;
using System.Collections;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketTreeNodeCollection : CollectionBase
    {
        private PocketTreeNode owner;

        #region constructor(s)

        internal PocketTreeNodeCollection(PocketTreeNode owner)
        {
            this.owner = owner;
        }

        #endregion constructor(s)

        public PocketTreeNode this[int index]
        {
            get { return (PocketTreeNode)InnerList[index]; }
        }

        #region public method(s)

        public int Add(PocketTreeNode node)
        {
            // Returns the node's index in this list; a null node throws before anything is
            // changed.
            int returnValue = AddInternal(node);

            if (owner.PocketTreeView != null)
            {
                owner.PocketTreeView.UpdateNodeLocations(node);
                owner.PocketTreeView.UpdateSize();
                owner.PocketTreeView.Invalidate();
            }

            return returnValue;
        }

        public PocketTreeNode Add(string text)
        {
            PocketTreeNode newNode = new PocketTreeNode(text);
            AddInternal(newNode);

            if (owner.PocketTreeView != null)
            {
                owner.PocketTreeView.UpdateNodeLocations(newNode);
                owner.PocketTreeView.UpdateSize();
                owner.PocketTreeView.Invalidate();
            }

            return newNode;
        }

        public void AddRange(PocketTreeNode[] nodes)
        {
            // BeginUpdate and EndUpdate bracket the loop, so layout runs once from the first new
            // node rather than once per node; an empty array skips the location update but still
            // resizes and repaints.
            if (owner.PocketTreeView != null)
            {
                owner.PocketTreeView.BeginUpdate();
            }

            foreach (PocketTreeNode node in nodes)
            {
                AddInternal(node);
            }

            if (owner.PocketTreeView != null)
            {
                owner.PocketTreeView.EndUpdate();
                if (nodes.Length > 0)
                    owner.PocketTreeView.UpdateNodeLocations(nodes[0]);
                owner.PocketTreeView.UpdateSize();
                owner.PocketTreeView.Invalidate();
            }
        }

        private int AddInternal(PocketTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Parent and tree view are set before the node is stored and measured, so measuring
            // sees the node already attached.
            node.Parent = owner;
            node.PocketTreeView = owner.PocketTreeView;

            int returnValue = InnerList.Add(node);

            if (node.PocketTreeView != null)
            {
                node.PocketTreeView.MeasureNode(node);
            }

            return returnValue;
        }

        public new void Clear()
        {
            // Going from the last index down leaves the indices still to visit unchanged, and each
            // child goes through Remove's detach, collapse and selection handling.
            for (int index = InnerList.Count - 1; index >= 0; index--)
            {
                RemoveAt(index);
            }
        }

        public bool Contains(PocketTreeNode node)
        {
            return InnerList.Contains(node);
        }

        public int IndexOf(PocketTreeNode node)
        {
            return InnerList.IndexOf(node);
        }

        public void Insert(int index, PocketTreeNode node)
        {
            // Unlike Add, Insert refuses a node that already has a tree view; a node taken out by
            // Remove has its view cleared and can be inserted again.
            if (node.PocketTreeView != null)
                throw new ArgumentException("The node is currently assigned to another PocketTreeView.");

            node.Parent = owner;
            node.PocketTreeView = owner.PocketTreeView;

            InnerList.Insert(index, node);

            if (owner.PocketTreeView != null)
            {
                owner.PocketTreeView.MeasureNode(node);
                owner.PocketTreeView.UpdateNodeLocations(node);
                owner.PocketTreeView.UpdateSize();
                owner.PocketTreeView.Invalidate();
            }
        }

        public void Remove(PocketTreeNode node)
        {
            // Captured while the node is still in the list, since relayout below starts from it.
            PocketTreeNode previousVisibleNode = node.PreviousVisibleNode;

            InnerList.Remove(node);
            node.Parent = null;
            node.PocketTreeView = null;

            if (InnerList.Count == 0)
                owner.IsExpanded = false;

            if (owner.PocketTreeView != null)
            {
                if (owner.PocketTreeView.SelectedNode != null)
                {
                    if (node == owner.PocketTreeView.SelectedNode)
                        owner.PocketTreeView.SelectedNode = null;
                    else
                    {
                        // Walks up from the selected node's parent; finding the removed node there
                        // clears the selection, and setting parentNode to null ends the walk.
                        PocketTreeNode parentNode = owner.PocketTreeView.SelectedNode.Parent;

                        while (parentNode != null)
                        {
                            if (parentNode == node)
                            {
                                owner.PocketTreeView.SelectedNode = null;
                                parentNode = null;
                            }
                            else
                                parentNode = parentNode.Parent;
                        }
                    }
                }

                // With no earlier visible node the parameterless overload is used instead.
                if (previousVisibleNode != null)
                    owner.PocketTreeView.UpdateNodeLocations(previousVisibleNode);
                else
                    owner.PocketTreeView.UpdateNodeLocations();

                owner.PocketTreeView.UpdateSize();
                owner.PocketTreeView.Invalidate();
            }
        }

        /// <summary>
        /// Hides CollectionBase.RemoveAt so that removal by index gets the same cleanup as Remove.
        /// </summary>
        public new void RemoveAt(int index)
        {
            PocketTreeNode node = (PocketTreeNode)InnerList[index];

            Remove(node);
        }

        #endregion public method(s)
    }
}
