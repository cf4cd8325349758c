/*
 * Keeps, for one comparison, the schema names of both sides and the map from each source schema to
 * its targets. DescribeSchemas fills the lists from the comparison's providers, and MapSchemas
 * pairs the names automatically. MapSchema, Clear and LoadMapping change the state by hand or from
 * XML. Changes to the map raise MappingChanged, Clear raises Reset, and SaveMapping and
 * LoadMapping write and read the map as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The schema map of a comparison: the schemas both sides have (from their ISchemaMetadataProvider)
	/// and, for each source schema, the target schema it is compared with. The map is kept in a
	/// comparison's saved mapping.
	/// </summary>
	public class SchemaMapping<T> : ISchemaMapping where T : class
	{
		const string MappingElement = "SchemaMapping";
		const string SchemaElement = "Schema";

		/// <summary>
		/// Shared by all members. SchemasMap keys are source schema names, and each holds a list of
		/// pairs; GetTargetSchema reads only the first pair.
		/// </summary>
		private readonly SchemaMappingData mappingData = new SchemaMappingData();

		/// <summary>
		/// The container argument is not used.
		/// </summary>
		public SchemaMapping(IIocContainer container)
		{
		}

		public DatabaseComparison<T> DatabaseComparison { get; set; }

		public SchemaMappingData MappingData
		{
			get { return mappingData; }
		}

		public event EventHandler<EventArgs> MappingChanged;

		public event EventHandler<EventArgs> Reset;

		/// <summary>
		/// The target schema mapped to the source schema; null when it has none.
		/// </summary>
		public string GetTargetSchema(string sourceSchema)
		{
			List<SchemaMappingObject> mapped;
			// Example: with "dbo" mapped to [dbo→sales], "dbo" gives "sales". A null name, a
			// missing key or an empty list gives null.
			return sourceSchema != null && mappingData.SchemasMap.TryGetValue(sourceSchema, out mapped) && mapped.Count > 0 ? mapped[0].TargetSchema : null;
		}

		public void DescribeSchemas(bool forceUpdate)
		{
			// Without forceUpdate, both lists are kept when both are already non-empty. If either
			// list is empty, both are read again.
			if (!forceUpdate && mappingData.SourceSchemas.Count > 0 && mappingData.TargetSchemas.Count > 0)
				return;
			// DatabaseComparison must be set first. A provider that is not an
			// ISchemaMetadataProvider leaves its side's list empty.
			Fill(mappingData.SourceSchemas, DatabaseComparison.SourceProvider as ISchemaMetadataProvider, forceUpdate);
			Fill(mappingData.TargetSchemas, DatabaseComparison.TargetProvider as ISchemaMetadataProvider, forceUpdate);
		}

		/// <summary>
		/// Clears the list first so a refill never duplicates names. Only the dictionary's keys are
		/// used.
		/// </summary>
		static void Fill(IList<string> schemas, ISchemaMetadataProvider provider, bool forceUpdate)
		{
			schemas.Clear();
			IDictionary<string, string> names = provider != null ? provider.GetSchemas(forceUpdate) : null;
			if (names != null)
				foreach (string name in names.Keys)
					schemas.Add(name);
		}

		/// <summary>
		/// A schema is mapped to the target schema of the same name, or of the same name in
		/// another case; a source schema the target lacks stays unmapped.
		/// </summary>
		public void MapSchemas(bool reset)
		{
			if (reset)
				mappingData.SchemasMap.Clear();
			// Starts equal to reset, so a reset raises MappingChanged even when no schema gets
			// mapped again.
			bool changed = reset;
			foreach (string source in mappingData.SourceSchemas)
			{
				// Existing entries, including ones made by hand, are kept.
				if (mappingData.SchemasMap.ContainsKey(source))
					continue;
				// An exact match wins, and otherwise the first case-insensitive match in list
				// order. Example: source "Sales" with targets "sales" and "SALES" maps to "sales".
				string target = mappingData.TargetSchemas.FirstOrDefault(t => t == source)
					?? mappingData.TargetSchemas.FirstOrDefault(t => string.Equals(t, source, StringComparison.OrdinalIgnoreCase));
				if (target == null)
					continue;
				mappingData.SchemasMap[source] = new List<SchemaMappingObject> { new SchemaMappingObject(source, target) };
				changed = true;
			}
			if (changed && MappingChanged != null)
				MappingChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// A null target removes the source's entry; any other target replaces its pairs with a
		/// single one. MappingChanged is raised in both cases.
		/// </summary>
		public void MapSchema(string sourceSchema, string targetSchema)
		{
			if (targetSchema == null)
				mappingData.SchemasMap.Remove(sourceSchema);
			else
				mappingData.SchemasMap[sourceSchema] = new List<SchemaMappingObject> { new SchemaMappingObject(sourceSchema, targetSchema) };
			if (MappingChanged != null)
				MappingChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Empties both lists and the map, and raises Reset, not MappingChanged.
		/// </summary>
		public void Clear()
		{
			mappingData.SourceSchemas.Clear();
			mappingData.TargetSchemas.Clear();
			mappingData.SchemasMap.Clear();
			if (Reset != null)
				Reset(this, EventArgs.Empty);
		}

		/// <summary>
		/// Copies only the two schema lists; the other's map and DatabaseComparison are left as
		/// they are.
		/// </summary>
		public void CopyTo(SchemaMapping<T> other)
		{
			other.mappingData.SourceSchemas.Clear();
			other.mappingData.TargetSchemas.Clear();
			foreach (string schema in mappingData.SourceSchemas)
				other.mappingData.SourceSchemas.Add(schema);
			foreach (string schema in mappingData.TargetSchemas)
				other.mappingData.TargetSchemas.Add(schema);
		}

		/// <summary>
		/// Writes a SchemaMapping element holding one Schema element per pair, with Source and
		/// Target attributes; LoadMapping reads this same shape.
		/// </summary>
		public void SaveMapping(XmlTextWriter writer)
		{
			writer.WriteStartElement(MappingElement);
			foreach (List<SchemaMappingObject> mapped in mappingData.SchemasMap.Values)
				foreach (SchemaMappingObject mapping in mapped)
				{
					writer.WriteStartElement(SchemaElement);
					writer.WriteAttributeString("Source", mapping.SourceSchema);
					writer.WriteAttributeString("Target", mapping.TargetSchema);
					writer.WriteEndElement();
				}
			writer.WriteEndElement();
		}

		public void LoadMapping(XmlReader reader)
		{
			// The map is cleared even when the reader is not on a SchemaMapping element.
			mappingData.SchemasMap.Clear();
			reader.MoveToContent();
			if (reader.Name != MappingElement)
				return;
			// An empty element is consumed, so the reader ends up past it, the same as after a
			// full read.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			reader.Read();
			// Reads consecutive Schema elements. Pairs with the same Source are added to one list,
			// and Skip moves past each element.
			while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == SchemaElement)
			{
				string source = reader.GetAttribute("Source");
				List<SchemaMappingObject> mapped;
				if (!mappingData.SchemasMap.TryGetValue(source, out mapped))
					mappingData.SchemasMap[source] = mapped = new List<SchemaMappingObject>();
				mapped.Add(new SchemaMappingObject(source, reader.GetAttribute("Target")));
				reader.Skip();
			}
			// Expects the closing SchemaMapping tag. Any other element inside stops the loop, and
			// XmlReader then throws here.
			reader.ReadEndElement();
		}
	}
}
