using System;

namespace JallaRel.Common
{
	/// <summary>
	/// The query that counts a result's records failed; InnerException tells why.
	/// </summary>
	public class QueryRecordCountException : Exception
	{
		public QueryRecordCountException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}
	}
}
