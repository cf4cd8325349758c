using System.Security.Cryptography;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// Makes the hash that MD5 password authentication needs.
	/// </summary>
	internal static class HashFactory
	{
		public static HashAlgorithm a()
		{
			return MD5.Create();
		}
	}
}
