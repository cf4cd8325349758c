/*
 * Records one reported problem: its source provider, category, text, document moniker and span.
 * Line and column are read from the span rather than stored.
 */
using System;

namespace Devart.Shell
{
	public class Error : IError
	{
		public Error(IErrorProvider errorProvider, ErrorCategory category, string description, string moniker, TextSpan span)
		{
			ErrorProvider = errorProvider;
			Category = category;
			Description = description;
			Moniker = moniker;
			Span = span;
		}

		public IErrorProvider ErrorProvider { get; set; }

		public ErrorCategory Category { get; private set; }

		public string Description { get; private set; }

		public string Moniker { get; private set; }

		public TextSpan Span { get; private set; }

		public int Line
		{
			get { return Span.Top; }
		}

		public int Column
		{
			get { return Span.Left; }
		}

		public object Tag { get; set; }

		public Guid EditorFactoryId { get; set; }
	}
}
