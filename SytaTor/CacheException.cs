#region Using clauses

using System;

#endregion Using clauses

/// <summary>
/// With only a protected constructor, instances can come only from derived classes.
/// </summary>
internal class CacheException : Exception {
	/// <summary>
	/// Initializes a new instance of the class with the specified error message.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <param name="innerException">The inner exception.</param>
	protected CacheException(string message, Exception innerException)
		: base(message, innerException) {
	}
}
