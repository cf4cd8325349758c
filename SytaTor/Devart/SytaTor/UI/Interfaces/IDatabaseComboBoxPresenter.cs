using System.Collections;

namespace Devart.SytaTor.UI.Interfaces
{
	/// <summary>
	/// Gives a database combo box its list: the names the getter returns, sorted, without
	/// repeats.
	/// </summary>
	public interface IDatabaseComboBoxPresenter
	{
		IList GetItems(DatabaseNamesGetter getter);
	}
}
