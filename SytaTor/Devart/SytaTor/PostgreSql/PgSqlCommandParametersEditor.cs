/*
 * Parameter grid editor for PostgreSQL commands, built on CommandParametersControl. The
 * constructor maps each PgSqlType to an editor kind, a default value and a flag. The overrides
 * create PgSqlParameter objects, list the types sorted by name, and read or write a parameter's
 * PgSqlType. CheckParametersValid first applies pending edits, then tries each input value against
 * its type and reports the first that fails.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Devart.Data.PostgreSql;
using Devart.Shell;

namespace Devart.SytaTor.PostgreSql
{
  public class PgSqlCommandParametersEditor : CommandParametersControl
  {
    public PgSqlCommandParametersEditor(IIocContainer container)
      : base(container)
    {
      // Registers a plain text box under the name "TimeRepository". Time and TimeTZ refer to it by
      // that name further down and edit their values as text.
      RegisterRepositoryItem("TimeRepository", (RepositoryItem)iocContainer.Resolve<IRepositoryItemFactory>().CreateRepositoryEditor(RepositoryEditorType.TextBox, null), true);
      RegisterDbType(PgSqlType.Boolean, RepositoryEditorType.CheckBox, false, true);
      RegisterDbType(PgSqlType.Char, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.VarChar, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Text, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Xml, RepositoryEditorType.Memo, string.Empty, true);
      RegisterDbType(PgSqlType.Json, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Uuid, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Point, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Line, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.LSeg, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Box, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Path, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Polygon, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Circle, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.MacAddr, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Inet, RepositoryEditorType.TextBox, string.Empty, true);
      RegisterDbType(PgSqlType.Bit, RepositoryEditorType.CheckBox, string.Empty, true);
      RegisterDbType(PgSqlType.VarBit, RepositoryEditorType.CheckBox, string.Empty, true);

      // Binary types use the byte-array editor and start as DBNull.
      RegisterDbType(PgSqlType.ByteA, RepositoryEditorType.ByteArray, DBNull.Value, true);
      RegisterDbType(PgSqlType.LargeObject, RepositoryEditorType.ByteArray, DBNull.Value, true);

      // Row, Array and CIdr values are typed as text and start as DBNull.
      RegisterDbType(PgSqlType.Row, RepositoryEditorType.Text, DBNull.Value, true);
      RegisterDbType(PgSqlType.Array, RepositoryEditorType.Text, DBNull.Value, true);
      RegisterDbType(PgSqlType.CIdr, RepositoryEditorType.Text, DBNull.Value, true);

      // The Date default is today's date. The timestamp defaults are the moment this editor is
      // constructed, not the moment a row is added.
      RegisterDbType(PgSqlType.Date, RepositoryEditorType.Date, DateTime.Today, true);
      RegisterDbType(PgSqlType.TimeStamp, RepositoryEditorType.Time, DateTime.Now, true);
      RegisterDbType(PgSqlType.TimeStampTZ, RepositoryEditorType.Time, DateTime.Now, true);

      // Time types start at midnight, given as a string for the text box.
      RegisterDbType(PgSqlType.Time, "TimeRepository", "00:00:00", true);
      RegisterDbType(PgSqlType.TimeTZ, "TimeRepository", "00:00:00", true);

      RegisterDbType(PgSqlType.TimeStampRange, RepositoryEditorType.Time, DBNull.Value, true);
      RegisterDbType(PgSqlType.TimeStampTZRange, RepositoryEditorType.Time, DBNull.Value, true);
      RegisterDbType(PgSqlType.DateRange, RepositoryEditorType.Time, DBNull.Value, true);

      RegisterDbType(PgSqlType.Interval, RepositoryEditorType.Time, 0, true);

      // Numeric types and numeric ranges use spin editors that start at 0.
      RegisterDbType(PgSqlType.NumericRange, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.IntRange, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.BigIntRange, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.SmallInt, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.Int, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.BigInt, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.Real, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.Double, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.Numeric, RepositoryEditorType.SpinEdit, 0, true);
      RegisterDbType(PgSqlType.Money, RepositoryEditorType.SpinEdit, 0, true);
    }

    protected override IDataParameter CreateParameter()
    {
      return new PgSqlParameter();
    }

    protected override Array GetDbTypeValues()
    {
      // Types are sorted by enum name, so the list reads alphabetically, for example BigInt, Bit,
      // Boolean, Box, ByteA.
      return ((PgSqlType[])Enum.GetValues(typeof(PgSqlType))).OrderBy(value => value.ToString()).ToArray();
    }

    /// <summary>
    /// These casts expect the parameter to come from CreateParameter; any other IDataParameter type
    /// throws InvalidCastException.
    /// </summary>
    protected override void SetDbType(IDataParameter parameter, Enum dbType)
    {
      ((PgSqlParameter)parameter).PgSqlType = (PgSqlType)dbType;
    }

    protected override Enum GetDbType(IDataParameter parameter)
    {
      return ((PgSqlParameter)parameter).PgSqlType;
    }

    public override bool CheckParametersValid()
    {
      // Applies pending grid edits first, so the checks see the values the user actually entered.
      ApplyChanges(true);

      foreach (DataRow row in tableParameters.Rows)
      {
        // Column 3 of each row holds the parameter object itself.
        PgSqlParameter parameter = (PgSqlParameter)row[3];
        // Output and ReturnValue parameters are skipped because their values are returned by the
        // server, not entered by the user.
        if (parameter.Direction != ParameterDirection.Output && parameter.Direction != ParameterDirection.ReturnValue)
        {
          try
          {
            // Reading PgSqlValue forces conversion of the entered value. An InvalidCastException
            // shows an error naming the type and ends the check at that parameter. An empty table
            // passes.
            object value = parameter.PgSqlValue;
          }
          catch (InvalidCastException)
          {
            ServiceManager.Messages.ShowError(this, PgSqlSR.CannotConvertParameterValueToType, parameter.PgSqlType);
            return false;
          }
        }
      }

      return true;
    }
  }
}
