using System.Globalization;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A column's data type as a provider names it; the provider's type tells which names are
	/// numbers, strings and binaries.
	/// </summary>
	public abstract class DbColumnType : IDbColumnType
	{
		public string Name { get; set; }

		public int Length { get; set; }

		public int? Precision { get; set; }

		public int? Scale { get; set; }

		public abstract bool IsNumeric { get; }

		public abstract bool IsString { get; }

		public abstract bool IsBinary { get; }

		/// <summary>
		/// The name with its length, or precision and scale: "character varying(20)", "numeric(10,2)".
		/// </summary>
		public override string ToString()
		{
			if (IsNumeric && Precision > 0)
				return string.Format(CultureInfo.InvariantCulture, Scale > 0 ? "{0}({1},{2})" : "{0}({1})", Name, Precision, Scale);
			if ((IsString || IsBinary) && Length > 0)
				return string.Format(CultureInfo.InvariantCulture, "{0}({1})", Name, Length);
			return Name;
		}
	}
}
