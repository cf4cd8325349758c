using System.Collections;
using System.Text;

namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// Text forms of values that have none of their own.
	/// </summary>
	public static class ToStringConverter
	{
		/// <summary>
		/// A bit string as PostgreSQL writes it: one '0' or '1' per bit, first bit first.
		/// </summary>
		public static string ConvertBitArrayToString(BitArray bits)
		{
			StringBuilder text = new StringBuilder(bits.Count);
			foreach (bool bit in bits)
				text.Append(bit ? '1' : '0');
			return text.ToString();
		}
	}
}
