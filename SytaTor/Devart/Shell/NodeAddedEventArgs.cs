namespace Devart.Shell
{
	/// <summary>
	/// A node added or moved under a parent (null: the root), after a sibling (null: first).
	/// </summary>
	public class NodeAddedEventArgs : NodeEventArgs
	{
		public NodeAddedEventArgs(IHierarchy hierarchy, INode parentNode, INode previousNode, INode node)
			: base(hierarchy, node)
		{
			ParentNode = parentNode;
			PreviousNode = previousNode;
		}

		public INode ParentNode { get; private set; }

		public INode PreviousNode { get; private set; }
	}
}
