namespace Devart.Shell
{
	/// <summary>
	/// Makes the tree nodes of a hierarchy's items.
	/// </summary>
	public interface INodeFactory
	{
		INode CreateNode(object item);
	}
}
