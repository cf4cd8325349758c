namespace Devart.Shell
{
	/// <summary>
	/// Makes the tree nodes of a hierarchy's items.
	/// </summary>
	public interface INodeFactory
	{
		INode CreateNode(object item);

		/// <summary>
		/// The index in the image list of the nodes of the object type.
		/// </summary>
		int GetNodeImageIndex(string objectType);
	}
}
