using System.Collections;

namespace Devart.SytaTor
{
	/// <summary>
	/// The editor of a command's parameters: the user gives each its type and value.
	/// </summary>
	public interface IParametersControl
	{
		/// <summary>
		/// The parameters (IDataParameter) edited.
		/// </summary>
		IList Parameters { get; set; }

		/// <summary>
		/// Writes the entries to the parameters; false, after telling the user, when a value does
		/// not fit its type.
		/// </summary>
		bool CheckParametersValid();
	}
}
