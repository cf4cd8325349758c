using System.IO;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The syntax schema of an SQL dialect, built on its token table and category list.
	/// </summary>
	public abstract class SqlSyntaxSchema : ISyntaxSchema
	{
		protected TokenTree tokens;
		protected TokenCategory[] categories;
		BuiltInScope builtInScope;

		public int FindToken(string text, int start, int length)
		{
			return tokens.Find(text, start, length);
		}

		public TokenCategory GetCategories(int token)
		{
			return token > 0 && token < categories.Length ? categories[token] : TokenCategory.None;
		}

		/// <summary>
		/// The dialect's words of the Function category, as function declarations.
		/// </summary>
		public BuiltInScope BuiltInScope
		{
			get { return builtInScope ?? (builtInScope = new BuiltInScope(tokens, categories)); }
		}

		public abstract int BeginToken { get; }
		public abstract int CaseToken { get; }
		public abstract int CommaToken { get; }
		public abstract int FromToken { get; }
		public abstract int LeftParenthesisToken { get; }
		public abstract int RightParenthesisToken { get; }
		public abstract int UsingToken { get; }
		public abstract bool IsCompoundStatement(int token);
		public abstract bool IsCreateStatement(int token);
		public abstract bool IsDDLStatement(int token);
		public abstract bool IsDMLStatement(int token);
		public abstract bool IsOpenParenthesis(int token);
		public abstract bool IsCloseParenthesis(int token);
		public abstract bool IsComma(int token);
		public abstract bool IsDot(int token);
		public abstract bool IsSelectStatement(int token);
		public abstract bool IsDmlStatement(int token);
		public abstract bool IsSourceObject(int type);

		/// <summary>
		/// The dialect's schema document, an embedded resource.
		/// </summary>
		protected abstract Stream GetSchemaStream();
	}
}
