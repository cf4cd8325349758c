using System.Collections.Generic;

using JallaRel.Data;
using Devart.SytaTor.Interfaces;
using Devart.Shell;

namespace Devart.SytaTor.MsSql
{
	/// <summary>
	/// SQL Server comparer that registers extra value types for the base comparer's
	/// provider-specific handling.
	/// </summary>
	public class SqlDataComparer : DataComparer
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlDataComparer"/> class.
		/// </summary>
		/// <param name="compareHelper">Comparer helper allowing to compare two column values.</param>
		/// <param name="readSpecificValues">Specific values are read as bytes array.</param>
		/// <param name="asyncOperation">Instance of class implementing IAsyncOperation interface.</param>
		public SqlDataComparer(IComparer<object> compareHelper, bool readSpecificValues, IAsyncOperation asyncOperation)
			: base(compareHelper, readSpecificValues, asyncOperation)
		{
			// sql_variant columns and approximate or high-precision numerics are registered so
			// that the base comparer handles them by provider type.
			this.ProviderTypeNames.Add("sql_variant");

			this.ProviderTypes.Add(typeof(decimal));
			this.ProviderTypes.Add(typeof(double));
			this.ProviderTypes.Add(typeof(float));
		}
	}
}
