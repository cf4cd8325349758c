using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// Knows a dialect's data types: the categories a type name belongs to (IntegerCategory,
	/// StringCategory, ...).
	/// </summary>
	public interface IDataTypeHelper
	{
		IEnumerable<string> GetCategories(string typeName);
	}
}
