using System;
using System.Collections.Generic;
using Devart.SytaTor.Compare;

namespace Devart.SytaTor.MsSql
{
    /// <summary>
    /// Pairs source and target schemas. SourceSchemas and TargetSchemas hold the same pairs keyed
    /// from opposite sides.
    /// </summary>
    public interface ISchemaMapping
    {
        /// <summary>
        /// Returns dictionary containing source schema IDs as keys and 
        /// target schema IDs as values. Schema ID is case sensitive.
        /// </summary>
        IDictionary<string, string> SourceSchemas { get; }
        /// <summary>
        /// Returns dictionary containing target schema IDs as keys and 
        /// source schema ID as values. Schema ID is case sensitive.
        /// </summary>
        IDictionary<string, string> TargetSchemas { get; }
        IDictionary<string, SchemaMappingObject> SchemasMap { get; }
        void ChangeMappingFor(IList<string> schemas);
        /// <summary>
        /// Automaticly maps schemas from left to right presuming that 
        /// left schema names are uppercase
        /// </summary>
        void MapSchemas(bool resetUserChanges);
        void DescribeSchemas();
        void Clear();
        /// <summary>
        /// Raised before the mapping changes, so handlers see the old pairs.
        /// </summary>
        event EventHandler<EventArgs> MappingChanging;
    }
}
