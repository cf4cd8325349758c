using System;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Which schema of the target each schema of the source is compared with.
	/// </summary>
	public interface ISchemaMapping
	{
		SchemaMappingData MappingData { get; }

		event EventHandler<EventArgs> MappingChanged;

		event EventHandler<EventArgs> Reset;

		/// <summary>
		/// Maps each source schema with no mapping (every one when reset) to the target schema of
		/// the same name.
		/// </summary>
		void MapSchemas(bool reset);

		/// <summary>
		/// Reads the two sides' schemas (again when forceUpdate).
		/// </summary>
		void DescribeSchemas(bool forceUpdate);

		void Clear();

		/// <summary>
		/// Maps the source schema to the target schema (unmaps it for null).
		/// </summary>
		void MapSchema(string sourceSchema, string targetSchema);
	}
}
