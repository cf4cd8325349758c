/*
 * Wraps a string as a provider text value; ToString returns the wrapped string unchanged, null
 * included.
 */
namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A text value.
	/// </summary>
	public class PgSqlText
	{
		private readonly string value;

		public PgSqlText(string value)
		{
			this.value = value;
		}

		public string Value { get { return value; } }

		public override string ToString()
		{
			return value;
		}
	}
}
