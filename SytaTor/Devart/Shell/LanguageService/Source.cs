using System;
using System.Drawing;
using System.Globalization;
using Devart.Shell.Utils;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.Shell.LanguageService
{
	/// <summary>
	/// The language side of an editor's text: its colorizer and lexer, from the language service's
	/// container, the command handlers of the language, and the statements of the text (split at
	/// the semicolons outside strings, quoted names and comments).
	/// </summary>
	public class Source : IDbSource
	{
		readonly ILanguageService service;
		readonly CodeColorizer colorizer;
		readonly CommandTargetHelper commands = new CommandTargetHelper();
		readonly DeclarationRepository repository = new DeclarationRepository();

		public Source(ILanguageService service)
		{
			this.service = service;
			colorizer = service.Container.Resolve<CodeColorizer>();
			RegisterHandlers(commands);
		}

		sealed class DeclarationRepository : IDbDeclarationRepository
		{
			public Devart.SytaTor.IDataConnection Connection { get; set; }
		}

		public CodeColorizer Colorizer
		{
			get { return colorizer; }
		}

		public object Lexer
		{
			get { return service.Container.Resolve<ISingleLineLexer>(); }
		}

		public IDocument Document { get; set; }

		public string Moniker { get; set; }

		/// <summary>
		/// The editor whose text this is; the editor sets it.
		/// </summary>
		public ITextEditor Editor { get; set; }

		public IErrorProvider ErrorProvider { get; set; }

		public IDbDeclarationRepository Repository
		{
			get { return repository; }
		}

		public event EventHandler Parsed;

		public Guid GetLanguageId(Point position)
		{
			LanguageServiceBase language = service as LanguageServiceBase;
			return language == null ? Guid.Empty : language.Id;
		}

		public void Parse(ParseRequest request)
		{
			if (Parsed != null)
				Parsed(this, EventArgs.Empty);
		}

		public bool IsActionEnabled(Point position, TextAction action)
		{
			TextSpan span;
			return GetText(position, action, out span) != null;
		}

		public string GetText(Point position, TextAction action, out TextSpan span)
		{
			span = TextSpan.Empty;
			string text = Editor == null ? string.Empty : Editor.Text;
			int caret = Offset(text, position);
			SqlTokenizer tokenizer = new SqlTokenizer(text, CultureInfo.InvariantCulture, null, TokenizerOptions.ParseComments);
			int start = -1, end = -1;
			for (SqlToken token = tokenizer.Next(); ; token = tokenizer.Next())
			{
				bool last = token.Kind == TokenKind.End;
				if (last || token.Code == SqlTokenizer.Semicolon)
				{
					// The caret right after a statement's semicolon still belongs to it.
					if (start >= 0 && caret <= token.start + (last ? 0 : 1))
						break;
					if (last)
						return null;
					start = -1;
				}
				else if (token.Kind != TokenKind.Whitespace && token.Kind != TokenKind.Comment)
				{
					if (start < 0)
						start = token.start;
					end = token.start + token.Text.Length;
				}
			}
			Point from = Position(text, start), to = Position(text, end);
			span = new TextSpan(from.X, from.Y, to.X, to.Y);
			return text.Substring(start, end - start);
		}

		static int Offset(string text, Point position)
		{
			int offset = 0;
			for (int line = 0; line < position.Y && offset < text.Length; line++)
			{
				int next = text.IndexOf('\n', offset);
				offset = next < 0 ? text.Length : next + 1;
			}
			return Math.Min(offset + position.X, text.Length);
		}

		static Point Position(string text, int offset)
		{
			int line = 0, lineStart = 0;
			for (int i = 0; i < offset; i++)
				if (text[i] == '\n')
				{
					line++;
					lineStart = i + 1;
				}
			return new Point(offset - lineStart, line);
		}

		/// <summary>
		/// The handlers of the editor's commands that this source serves; a source of this base
		/// serves none.
		/// </summary>
		protected virtual void RegisterHandlers(CommandTargetHelper helper)
		{
		}
	}
}
