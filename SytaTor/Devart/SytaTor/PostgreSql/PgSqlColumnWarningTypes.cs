/*
 * Holds two integer warning codes for table columns, each a distinct single-bit value.
 */
using System.Runtime.CompilerServices;
using Devart.SytaTor.Resources;

namespace Devart.SytaTor.PostgreSql
{
	public class PgSqlColumnWarningTypes
	{
		public const int DifferentEnums = 2048;
		public const int DataTypeNotSupported = 4096;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlColumnWarningTypes()
		{
		}
	}
}
