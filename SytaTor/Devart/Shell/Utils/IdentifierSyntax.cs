namespace Devart.Shell.Utils
{
	/// <summary>
	/// The quoting rules an identifier is read with.
	/// </summary>
	public enum IdentifierSyntax
	{
		/// <summary>Names of letters, digits, _ and $, or quoted in "", [] or ``.</summary>
		Sql
	}
}
