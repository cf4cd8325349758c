/*
 * Exception for database reader failures; the describer raises it with collected reader error
 * messages and no inner exception.
 */
using System;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.DbObjectModels.Describe
{
	public class DbReaderException : Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DbReaderException(string text, Exception innerException)
			: base(text, innerException)
		{
		}
	}
}
