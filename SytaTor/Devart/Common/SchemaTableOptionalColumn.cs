namespace Devart.Common
{
	/// <summary>
	/// Optional column names of the schema table that data readers return.
	/// </summary>
	public static class SchemaTableOptionalColumn
	{
		public const string IsReadOnly = "IsReadOnly";
		public const string IsRowVersion = "IsRowVersion";
		public const string IsAutoIncrement = "IsAutoIncrement";
		public const string BaseCatalogName = "BaseCatalogName";
		public const string DefaultValue = "DefaultValue";
		public const string ProviderSpecificDataType = "ProviderSpecificDataType";
	}
}
