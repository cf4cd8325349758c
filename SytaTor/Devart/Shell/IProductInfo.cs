using System;

namespace Devart.Shell
{
	/// <summary>
	/// The product's identity, links and evaluation state.
	/// </summary>
	public interface IProductInfo
	{
		string ProductName { get; }

		Version Version { get; }

		string GetString(ProductInfoString infoType);

		/// <summary>
		/// Throws a MessageException once the evaluation has ended; the context tells the caller.
		/// </summary>
		void CheckTrial(int context);
	}
}
