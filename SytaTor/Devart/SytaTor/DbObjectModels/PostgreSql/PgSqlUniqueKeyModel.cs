/*
 * PostgreSQL unique key model that adds deferral flags, a definition text and a reference to its
 * index. Deferrable and Deferred live in fields, DefinitionText in the inherited property store
 * under key 3, and TargetIndex in the references table under "Index". All of them except
 * TargetIndex are marked for snapshot serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Devart.Common;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
	public class PgSqlUniqueKeyModel : UniqueKeyModel, IPgSqlConstraintPropertyProvider
	{
		/// <summary>
		/// Key of DefinitionText in the shared property store; it must stay distinct from other
		/// keys used on that store.
		/// </summary>
		public const byte DefinitionTextProperty = 3;

		private bool deferrable;
		private bool deferred;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlUniqueKeyModel(ObjectModelName modelName, ILocation location)
			: base(modelName, location)
		{
		}

		#region Properties

		[SnapshotSerializable]
		public bool Deferrable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deferrable;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				deferrable = value;
			}
		}

		[SnapshotSerializable]
		public bool Deferred
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deferred;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				deferred = value;
			}
		}

		public IDbObjectReference TargetIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Get and set share the "Index" key, so a value set here is what the getter
				// returns.
				return references["Index"];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				references["Index"] = value;
			}
		}

		[SnapshotSerializable]
		public string DefinitionText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Properties.GetProperty<string>(DefinitionTextProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				Properties.SetProperty<string>(DefinitionTextProperty, value);
			}
		}

		#endregion

		#region IConstraintPropertyProvider implementation

		/// <summary>
		/// Explicit implementation that exposes the inherited Columns to code working through
		/// IPgSqlConstraintPropertyProvider.
		/// </summary>
		IEnumerable<IDbObjectReference> IPgSqlConstraintPropertyProvider.Columns
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Columns;
			}
		}

		#endregion
	}
}
