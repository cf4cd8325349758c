using System;
using System.Security.Cryptography;
using System.Text;
using Devart.Shell;

namespace ProductHashing
{
	/// <summary>
	/// A short hash of the product's code (Localizer.LocalizationHelper.GetProductCode).
	/// </summary>
	internal sealed class ProductHasher
	{
		readonly IProductInfo product;

		public ProductHasher(IProductInfo product)
		{
			this.product = product;
		}

		/// <summary>
		/// The MD5 of the product code in lower-case hex.
		/// </summary>
		public string ComputeHash()
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Localizer.LocalizationHelper.GetProductCode(product)));
				return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
			}
		}
	}
}
