namespace Devart.Shell
{
	/// <summary>
	/// A node of a tree shown in a hierarchy window (a connection, a folder, an object).
	/// </summary>
	public interface INode
	{
		string Text { get; }

		bool IsExpanded { get; set; }

		IHierarchy ParentHierarchy { get; set; }

		/// <summary>
		/// The tree below the node, or null.
		/// </summary>
		IHierarchy NestedHierarchy { get; }

		/// <summary>
		/// Called when the user deletes the node.
		/// </summary>
		void OnDelete();
	}
}
