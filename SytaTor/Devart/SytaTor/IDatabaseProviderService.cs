using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// The database providers that are loaded.
	/// </summary>
	[System.Runtime.InteropServices.Guid("6B0E0C56-2B0B-5B5E-9E0C-4F4C2C1D7A11")]
	public interface IDatabaseProviderService
	{
		int Count { get; }

		/// <summary>
		/// The provider with the id; null when it is not loaded.
		/// </summary>
		IDatabaseProvider this[Guid providerId] { get; }

		/// <summary>
		/// The provider with the name or with the id written as text; null when none.
		/// </summary>
		IDatabaseProvider this[string provider] { get; }
	}
}
