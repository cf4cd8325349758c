using System.ComponentModel;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Shows SslOptions as an expandable set of properties in a property grid.
	/// </summary>
	internal sealed class SslOptionsConverter : ExpandableObjectConverter
	{
	}
}
