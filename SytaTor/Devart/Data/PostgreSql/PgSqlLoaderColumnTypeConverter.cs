using System.ComponentModel;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Shows a loader column as an expandable set of properties in a property grid.
	/// </summary>
	internal sealed class PgSqlLoaderColumnTypeConverter : ExpandableObjectConverter
	{
	}
}
