using System.Drawing;
using Devart.Shell.LanguageService;

namespace Devart.Shell
{
	/// <summary>
	/// The source of an SQL document's text: its statements and the objects they name.
	/// </summary>
	public interface IDbSource : ICodeSource
	{
		IErrorProvider ErrorProvider { get; set; }

		IDbDeclarationRepository Repository { get; }

		void Parse(ParseRequest request);

		/// <summary>
		/// There is a statement at the position (column, line) to do the action on.
		/// </summary>
		bool IsActionEnabled(Point position, TextAction action);

		/// <summary>
		/// The statement at the position and its span (0-based); null when there is none.
		/// </summary>
		string GetText(Point position, TextAction action, out TextSpan span);
	}
}
