using System;

namespace Devart.Shell
{
	/// <summary>
	/// An item of the Error List: what went wrong, in which document (Moniker) and where (1-based
	/// Line and Column, the start of Span).
	/// </summary>
	public interface IError
	{
		/// <summary>
		/// The document that shows the error and navigates to it.
		/// </summary>
		IErrorProvider ErrorProvider { get; set; }

		ErrorCategory Category { get; }

		string Description { get; }

		string Moniker { get; }

		TextSpan Span { get; }

		int Line { get; }

		int Column { get; }

		/// <summary>
		/// What the provider keeps with the error (the editor's markers).
		/// </summary>
		object Tag { get; set; }

		/// <summary>
		/// The editor that opens the error's document when no provider does.
		/// </summary>
		Guid EditorFactoryId { get; set; }
	}
}
