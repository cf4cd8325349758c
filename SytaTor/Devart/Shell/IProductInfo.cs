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
		/// The product's image of the kind, or null where it has none.
		/// </summary>
		System.Drawing.Image GetImage(ProductImage image);

		/// <summary>
		/// Throws a MessageException once the evaluation has ended; the context tells the caller.
		/// </summary>
		void CheckTrial(int context);
	}
}
