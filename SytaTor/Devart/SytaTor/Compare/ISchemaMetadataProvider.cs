using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A side whose schemas can be listed (keys are the schema names) and whose listing can be
	/// cancelled.
	/// </summary>
	public interface ISchemaMetadataProvider
	{
		IDictionary<string, string> GetSchemas(bool forceUpdate);

		bool CancelSchemasDecribe();
	}
}
