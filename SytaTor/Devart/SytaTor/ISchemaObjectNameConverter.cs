using System.Collections.Specialized;

namespace Devart.SytaTor
{
	/// <summary>
	/// Quotes and joins names of schema objects in the way of one SQL dialect.
	/// </summary>
	public interface ISchemaObjectNameConverter
	{
		/// <summary>
		/// The name as it may stand in SQL text: quoted when it needs quotes.
		/// </summary>
		string Validate(string name, ValidateOptions options);

		/// <summary>
		/// A name of one part, or with fullName a dotted name part by part, quoted where needed.
		/// </summary>
		string Validate(string name, bool fullName);

		/// <summary>
		/// The parts of a dotted name, without their quotes.
		/// </summary>
		string[] Split(string name);

		/// <summary>
		/// The full name of an object from its named parts (Database, Schema, Table, ...).
		/// </summary>
		string GenerateFullName(NameValueCollection parts, bool validate);

		/// <summary>
		/// The name without the quotes around it.
		/// </summary>
		string ClearQuotes(string name);

		/// <summary>
		/// Compares two names as they stand in SQL text after Validate with the options.
		/// </summary>
		int Compare(string name1, string name2, ValidateOptions options);
	}
}
