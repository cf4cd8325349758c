using System;
using System.Reflection;
using System.Security.Cryptography;

namespace Support
{
	/// <summary>
	/// The licence provider's hidden string table, with its hash, cipher and assembly-path helpers.
	/// Its contents are hidden from readers and are not decoded here: every member throws.
	/// </summary>
	internal static class StringTable
	{
		static Exception Hidden()
		{
			return new NotSupportedException("The licence provider's hidden strings are not available.");
		}

		public static string Get(int index) { throw Hidden(); }

		public static string GetString(int index) { throw Hidden(); }

		public static string bwn(int index) { throw Hidden(); }

		public static byte[] bwl(byte[] data) { throw Hidden(); }

		public static byte[] ComputeHash(byte[] data) { throw Hidden(); }

		public static SymmetricAlgorithm CreateCipher() { throw Hidden(); }

		public static string GetAssemblyPath(Assembly assembly) { throw Hidden(); }
	}
}
