using System.Drawing;

namespace Devart.Shell
{
	/// <summary>
	/// The lexer of an SQL dialect as the editor's commands use it.
	/// </summary>
	public interface ISqlLexer
	{
		/// <summary>
		/// The statement that sets the statement delimiter in force at the position, to run before
		/// a part of the text; empty where the dialect has no such statement.
		/// </summary>
		string GetDelimiterStatement(Point position);
	}
}
