using System;
using System.ComponentModel;
using Devart.Data.PostgreSql;

using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using System.Globalization;
using PgSqlDateTimeEditors;

namespace PgSqlDateTimeRepository
{
  /// <summary>
  /// Date and time repository item that converts edited values to PgSqlTimeStamp before they reach
  /// the provider.
  /// </summary>
  internal class PgSqlTimeStampRepositoryItem : RepositoryItemDateTimeEdit, IProviderValueConverter
  {
    override protected EditorClassInfo EditorClassInfo
    {
      get
      {
        return DateTimeInfo;
      }
    }

    public static readonly EditorClassInfo DateTimeInfo = new EditorClassInfo("MySqlDateTime",
                                                  typeof(PgSqlTimeStampEdit), typeof(PgSqlTimeStampRepositoryItem),
                                                  typeof(DateEditViewInfo), new ButtonEditPainter(), false, null);

    /// <summary>
    /// Null values pass through unchanged, and DateTime is wrapped directly. Other types use a
    /// registered converter when one exists; otherwise the value is returned as it is.
    /// </summary>
    public override object ConvertToProviderValue(object value)
    {
      if (MiscUtils.IsNull(value))
        return value;
      if (value is DateTime)
      {
        return new PgSqlTimeStamp((DateTime)value);
      }

      TypeConverter converter = Devart.SytaTor.Utils.TypeConvertersTable.GetConverterToProviderType(typeof(PgSqlTimeStamp), value.GetType());
      if (converter != null)
      {
        return converter.ConvertFrom(value);
      }

      return value;
    }

    /// <summary>
    /// Converts a supplied value into its string representation. This method can be used to convert typed editor values into strings to display in an inactive editor.
    /// </summary>
    /// <param name="editValue">An object representing the typed editor value to be transformed.</param>
    /// <returns>A string representation of the editValue parameter.</returns>
    public override string GetDisplayText(object editValue)
    {
      return FormatEditValue(editValue, this.DisplayFormat.FormatString, this.NullText, true);
    }

    /// <summary>
    /// Converts a supplied value into its string representation using the editor's display format.
    /// </summary>
    /// <param name="formatInfo">A DevExpress.Utils.FormatInfo object; not used.</param>
    /// <param name="editValue">An object representing the typed editor value to be transformed.</param>
    /// <returns>A string representation of the editValue parameter.</returns>
    public override string GetDisplayText(DevExpress.Utils.FormatInfo formatInfo, object editValue)
    {
      return FormatEditValue(editValue, this.DisplayFormat.FormatString, this.NullText, true);
    }

    /// <summary>
    /// Null gives NullText. PgSqlTimeStamp is formatted through its DateTime, and other
    /// IFormattable values use the current culture. Anything else gives an empty string. The
    /// convertToString flag is ignored.
    /// </summary>
    private string FormatEditValue(object editValue, string format, string nullText, bool convertToString)
    {
      if (MiscUtils.IsNull(editValue)) return nullText;
      if (editValue is PgSqlTimeStamp)
      {
        return ((PgSqlTimeStamp)editValue).Value.ToString(format);
      }
      else
      {
        IFormattable formatableValue = editValue as IFormattable;
        if (formatableValue != null) return formatableValue.ToString(format, CultureInfo.CurrentCulture);
      }
      return String.Empty;
    }
  }
}
