using System.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// A stored procedure or function that can be run.
	/// </summary>
	public interface IDbProcedure
	{
		string Name { get; }

		string FullName { get; }

		bool IsFunction { get; }

		/// <summary>
		/// The text a command of the type runs it with.
		/// </summary>
		string GetCommandText(CommandType commandType);
	}
}
