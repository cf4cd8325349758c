/*
 * Describes a tree source for a hierarchy window. Callers query children by parent node, start and
 * stop refreshes, delete nodes or objects and expand a path. The tree reports additions, moves,
 * changes, deletions and async errors through its events.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Devart.Shell.UI;

namespace Devart.Shell
{
	/// <summary>
	/// A tree of nodes that a hierarchy window shows and refreshes; it tells the window of changes
	/// through its events.
	/// </summary>
	public interface IHierarchy
	{
		ImageList Images { get; }

		IHierarchyWindow HierarchyWindow { get; set; }

		bool IsRefreshing { get; }

		IList GetChildren(INode parentNode);

		IList GetChildrenRecursive(INode parentNode);

		INode GetChild(INode parentNode, int childIndex);

		int GetChildCount(INode parentNode);

		void StartRefresh(INode node);

		void StopRefresh();

		void ClearHierarchy();

		void DeleteNode(INode node);

		bool DeleteObject(object instance, bool confirm);

		void UpdateNodeStatus(INode node);

		INode ExpandPath(string path, bool expand, bool exactPath);

		/// <summary>
		/// NodeMoved uses the same argument type as NodeAdded; Refreshed alone carries plain
		/// EventArgs.
		/// </summary>
		event EventHandler<NodeAddedEventArgs> NodeMoved;

		event EventHandler<NodeAddedEventArgs> NodeAdded;

		event EventHandler<NodeEventArgs> NodeChanged;

		event EventHandler<NodeEventArgs> NodeChildrenInvalidated;

		event EventHandler<NodeEventArgs> NodeDeleted;

		event EventHandler<HierarchyAsyncErrorEventArgs> AsyncError;

		event EventHandler<NodeEventArgs> NodeChildrenRemoved;

		event EventHandler<NodeEventArgs> RefreshStarted;

		event EventHandler Refreshed;
	}
}
