/*
 * PostgreSQL view model that adds an owner reference, kept in the inherited references table under
 * the "ObjectOwner" key so get and set read and write the same entry.
 */
using System.Runtime.CompilerServices;

using Devart.Common;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
	public class PgSqlViewModel : ViewModel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlViewModel(ObjectModelName modelName, ILocation location)
			: base(modelName, location)
		{
		}

		#region Properties

		public IDbObjectReference OwnerObject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return references["ObjectOwner"];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				references["ObjectOwner"] = value;
			}
		}

		#endregion
	}
}
