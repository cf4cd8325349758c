namespace Devart.Shell
{
	/// <summary>
	/// A hierarchy of a project's files; a file's node shows its document's state.
	/// </summary>
	public interface IProject : IHierarchy
	{
		void UpdateNodeStatus(INode node);
	}
}
