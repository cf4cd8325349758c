/*
 * Table model that adds PostgreSQL rules and an owner reference to TableModel, reading both from
 * storage held by the base class.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Devart.SytaTor;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
	public class PgSqlTableModel : TableModel
	{
		public IList<IDbObjectModel> Rules
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.GetDependencies(DbObjectType.Rule);
			}
		}

		public IDbObjectReference OwnerObject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Getter and setter share the one "ObjectOwner" entry of the inherited references
				// collection.
				return this.references["ObjectOwner"];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.references["ObjectOwner"] = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlTableModel(ObjectModelName modelName, ILocation location) : base(modelName, location)
		{
		}
	}
}
