using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// A hierarchy item that can be dragged: the data it hands to a drop target.
	/// </summary>
	public interface IHierarchyDropSource
	{
		bool HasDataObject { get; }

		IDataObject CreateDataObject();
	}
}
