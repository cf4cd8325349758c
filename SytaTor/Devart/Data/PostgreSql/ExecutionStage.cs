namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Where a protocol handler is in its exchange with the server. The letters are the names the
	/// base handler uses; the words name the stages of a statement.
	/// </summary>
	internal enum ExecutionStage
	{
		/// <summary>No query.</summary>
		a,
		/// <summary>Connecting.</summary>
		b,
		/// <summary>Authenticating.</summary>
		c,
		/// <summary>Authenticated.</summary>
		d,
		/// <summary>Closed.</summary>
		e,
		/// <summary>Ready for a query.</summary>
		f,
		g,
		h,
		i,
		j,
		k,
		/// <summary>Copy out.</summary>
		l,
		/// <summary>Copy in.</summary>
		m,
		Preparing = g,
		Prepared = h,
		Executing = i,
		Fetching = j,
		Idle = k
	}
}
