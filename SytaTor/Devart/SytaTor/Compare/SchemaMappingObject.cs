namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A source schema mapped to a target schema.
	/// </summary>
	public class SchemaMappingObject
	{
		public SchemaMappingObject(string sourceSchema, string targetSchema)
		{
			SourceSchema = sourceSchema;
			TargetSchema = targetSchema;
		}

		public SchemaMappingObject(SchemaMappingObject other)
			: this(other.SourceSchema, other.TargetSchema)
		{
		}

		public string SourceSchema { get; private set; }

		public string TargetSchema { get; private set; }
	}
}
