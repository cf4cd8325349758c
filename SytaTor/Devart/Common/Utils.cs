using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Devart.Common
{
	/// <summary>
	/// Small checks and helpers shared by the provider classes.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// True when running under Mono, whose delegates hash differently.
		/// </summary>
		public static readonly bool MonoDetected = Type.GetType("Mono.Runtime") != null;

		public static void CheckArgumentNull(object value, string name)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}

		public static void CheckConnectionOpen(DbConnection connection)
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new InvalidOperationException("Connection must be opened.");
		}

		/// <summary>
		/// Whether the two strings are equal, ignoring case if asked.
		/// </summary>
		public static bool Compare(string a, string b, bool ignoreCase)
		{
			return string.Compare(a, b, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0;
		}

		public static bool Compare(string a, string b)
		{
			return Compare(a, b, false);
		}

		public static Hashtable CreateHashtable(bool caseInsensitive)
		{
			return caseInsensitive ? new Hashtable(StringComparer.OrdinalIgnoreCase) : new Hashtable();
		}

		public static bool IsEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static string ToLowerInvariant(string value)
		{
			return value == null ? null : value.ToLowerInvariant();
		}

		public static bool TryGetValue(Hashtable table, string key, out object value)
		{
			value = key == null ? null : table[key];
			return value != null;
		}
	}
}
