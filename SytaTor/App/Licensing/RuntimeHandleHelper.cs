using System;

namespace App.Licensing
{
	/// <summary>
	/// The licence provider's hidden type resolver (types by metadata token). It is not decoded:
	/// resolving throws.
	/// </summary>
	internal static class RuntimeHandleHelper
	{
		public static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token)
		{
			throw new NotSupportedException("The licence provider's hidden types are not available.");
		}
	}
}
