namespace Devart.Shell.UI
{
	/// <summary>
	/// The window that shows a hierarchy.
	/// </summary>
	public interface IHierarchyWindow
	{
		IHierarchy Hierarchy { get; }
	}
}
