namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// A token of an SQL text: its type (a TokenInfo type or a syntax schema's token number) and
	/// text.
	/// </summary>
	public class SqlToken
	{
		public readonly int Type;
		public readonly string Text;

		public SqlToken(int type, string text)
		{
			Type = type;
			Text = text;
		}
	}
}
