namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison that maps schemas.
	/// </summary>
	public interface ISchemaMappingProvider
	{
		ISchemaMapping SchemaMapping { get; set; }
	}
}
