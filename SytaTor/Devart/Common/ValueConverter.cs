/*
 * Normalizes loosely typed option values with the invariant culture. Null and DBNull become the
 * empty string, which ToBoolean reads as false.
 */
using System;
using System.Globalization;

namespace Devart.Common
{
	/// <summary>
	/// Converts connection-string values, which come as strings or as typed values.
	/// </summary>
	public static class ValueConverter
	{
		public static string ToString(object value)
		{
			if (value == null || value == DBNull.Value)
				return string.Empty;
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Takes true/false, yes/no and numbers.
		/// </summary>
		public static bool ToBoolean(object value)
		{
			if (value is bool)
				return (bool)value;
			// Case and surrounding spaces are ignored. " Yes" gives true, "2" and "-1" give true,
			// "0" gives false, and any other text throws.
			string text = ToString(value).Trim().ToLowerInvariant();
			switch (text)
			{
				case "true":
				case "yes":
					return true;
				case "false":
				case "no":
				case "":
					return false;
			}
			int number;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				return number != 0;
			throw new ArgumentException(string.Format("Invalid boolean value '{0}'.", text));
		}

		public static int ToInt32(object value)
		{
			return ToInt(value);
		}

		public static int ToInt(object value)
		{
			if (value is int)
				return (int)value;
			// " 42 " gives 42; empty or non-numeric text makes Convert throw.
			return Convert.ToInt32(ToString(value).Trim(), CultureInfo.InvariantCulture);
		}
	}
}
