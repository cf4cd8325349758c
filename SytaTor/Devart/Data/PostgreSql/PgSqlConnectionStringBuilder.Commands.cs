using System.ComponentModel;
using Devart.Common;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// The two command keywords of the builder, whose fields and properties the keyword table
	/// already names.
	/// </summary>
	public partial class PgSqlConnectionStringBuilder
	{
		private string initializationCommandInternal;
		private string runOnceCommandInternal;

		/// <summary>
		/// SQL run on every open of a connection.
		/// </summary>
		[Category("Initialization")]
		[DisplayName("Initialization Command")]
		[DescriptionKey("DbConnectionString_InitializationCommand")]
		[RefreshProperties(RefreshProperties.All)]
		public string InitializationCommand
		{
			get { return initializationCommandInternal; }
			set
			{
				SetValue("Initialization Command", value);
				initializationCommandInternal = value;
			}
		}

		/// <summary>
		/// SQL run once, when a new physical connection is made.
		/// </summary>
		[Category("Initialization")]
		[DisplayName("Run Once Command")]
		[DescriptionKey("DbConnectionString_RunOnceCommand")]
		[RefreshProperties(RefreshProperties.All)]
		public string RunOnceCommand
		{
			get { return runOnceCommandInternal ?? string.Empty; }
			set
			{
				SetValue("Run Once Command", value);
				runOnceCommandInternal = value;
			}
		}
	}
}
