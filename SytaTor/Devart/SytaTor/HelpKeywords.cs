namespace Devart.SytaTor
{
	/// <summary>
	/// Provides names for help keywords.
	/// </summary>
	public sealed class HelpKeywords
	{
		#region constants

		/// <summary>
		/// Every keyword is built as this prefix plus a topic name, for example
		/// "Devart.SytaTor.PostgreSql.SecurityManager".
		/// </summary>
		private const string PgSqlPrefix = "Devart.SytaTor.PostgreSql.";

		// Connection editor
		public const string ConnectionEditorGeneral = PgSqlPrefix + "ConnectionEditorGeneral";
		public const string ConnectionEditorAdvanced = PgSqlPrefix + "ConnectionEditorAdvanced";
		public const string ConnectionEditorSecurity = PgSqlPrefix + "ConnectionEditorSecurity";
		public const string ConnectionPrompt = PgSqlPrefix + "ConnectionPrompt";
		public const string ServerBrowseDialog = PgSqlPrefix + "ServerBrowseDialog";
		public const string ParametersEditor = PgSqlPrefix + "ParametersEditor";

		// Security Manager
		public const string SecurityManager = PgSqlPrefix + "SecurityManager";

		public const string MappingOwnersForm = PgSqlPrefix + "MappingOwnersForm";
		
		#endregion

		#region constructors

		/// <summary>
		/// The private constructor keeps this constants holder from being instantiated.
		/// </summary>
		private HelpKeywords()
		{
		}
		#endregion
	}
}
