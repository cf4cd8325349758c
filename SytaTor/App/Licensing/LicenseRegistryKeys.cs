using System;

namespace App.Licensing
{
	/// <summary>
	/// The hidden places of the stored licence records (registry keys and the data folder's path).
	/// They are not decoded: reading one throws.
	/// </summary>
	internal static class LicenseRegistryKeys
	{
		static Exception Hidden()
		{
			return new NotSupportedException("The licence record's places are hidden.");
		}

		public static string cea { get { throw Hidden(); } }

		public static string cec { get { throw Hidden(); } }

		public static string ced { get { throw Hidden(); } }
	}
}
