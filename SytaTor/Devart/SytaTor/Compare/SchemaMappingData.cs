using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The schemas of the two sides and the map between them, by source schema.
	/// </summary>
	public class SchemaMappingData
	{
		private readonly List<string> sourceSchemas = new List<string>();
		private readonly List<string> targetSchemas = new List<string>();
		private readonly Dictionary<string, List<SchemaMappingObject>> schemasMap = new Dictionary<string, List<SchemaMappingObject>>();

		public IList<string> SourceSchemas
		{
			get { return sourceSchemas; }
		}

		public IList<string> TargetSchemas
		{
			get { return targetSchemas; }
		}

		public IDictionary<string, List<SchemaMappingObject>> SchemasMap
		{
			get { return schemasMap; }
		}
	}
}
