using System;
using System.Globalization;
using System.Text;
using DevExpress.Data.Mask;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// The input mask of the date and time editors. A strict mask takes only a whole date (in the
	/// edit mask's format, or any of the culture's when there is none); otherwise, while the user
	/// types, it takes the characters that the culture writes dates and times with: digits,
	/// separators, month and day names, the AM and PM designators.
	/// </summary>
	public class CustomMaskManager : MaskManager
	{
		private readonly string editMask;
		private readonly bool strict;
		private readonly CultureInfo culture;
		private readonly bool allowNull;
		private readonly string letters;

		public CustomMaskManager(string editMask, bool strict, CultureInfo culture, bool allowNull)
		{
			this.editMask = editMask ?? string.Empty;
			this.strict = strict;
			this.culture = culture;
			this.allowNull = allowNull;
			DateTimeFormatInfo format = culture.DateTimeFormat;
			StringBuilder names = new StringBuilder(format.AMDesignator).Append(format.PMDesignator);
			foreach (string[] list in new[] { format.MonthNames, format.AbbreviatedMonthNames, format.DayNames, format.AbbreviatedDayNames })
				foreach (string name in list)
					names.Append(name);
			letters = names.ToString().ToUpper(culture);
		}

		public override bool IsMatch(string text)
		{
			if (string.IsNullOrEmpty(text))
				return allowNull;
			DateTime date;
			if (strict)
				return editMask.Length > 0
					? DateTime.TryParseExact(text, editMask, culture, DateTimeStyles.None, out date)
					: DateTime.TryParse(text, culture, DateTimeStyles.None, out date);
			foreach (char c in text)
				if (!char.IsDigit(c) && !char.IsWhiteSpace(c) && !char.IsPunctuation(c) && !char.IsSymbol(c)
					&& letters.IndexOf(char.ToUpper(c, culture)) < 0)
					return false;
			return true;
		}
	}
}
