/*
 * Keeps SQL Server timestamp columns, computed columns and XML column sets on the target side out
 * of a sync script, and explains why. CanIncludeInScript and InformationMessage test these three
 * cases in the same order, so a message names the first case that matches unless the base class
 * already gives a message.
 */
using Devart.SytaTor.DbObjects.Sql;

namespace Devart.SytaTor.MsSql
{
    /// <summary>
    /// Provides a ColumnComparisonObject class modification that contains Microsoft SQL Server-specific properties and methods.
    /// </summary>
    public class SqlColumnComparisonObject: ColumnComparisonObject
    {
        #region Constructors

        public SqlColumnComparisonObject(IDbColumn source, IDbColumn target, bool includeInComparison):
            base(source, target, includeInComparison)
        {
        }

        public SqlColumnComparisonObject(string sourceName, string targetName):
            base(sourceName, targetName)
        {
        }

        #endregion

        #region Properties

        public override bool CanIncludeInScript
        {
            get
            {
                // When the base check fails, the && stops before Target.DataType is read. The cast
                // below expects Target to be a SqlColumn.
                bool result = base.CanIncludeInScript && Target.DataType.Name != "timestamp";

                if (!result)
                    return false;

                SqlColumn column = (SqlColumn)Target;

                return !column.IsComputed && !column.IsXmlColumnSet;
            }
        }

        public override string InformationMessage
        {
            get
            {
                // A message from the base class wins over the SQL Server-specific ones.
                string message = base.InformationMessage;

                if (!string.IsNullOrEmpty(message))
                    return message;
                
                if (Target.DataType.Name == "timestamp")
                    return MsSqlSR.CannonSyncTimeStampColumn;

                SqlColumn column = (SqlColumn)Target;

                if (column.IsComputed)
                    return MsSqlSR.CannonSyncComputedColumn;
                
                if (column.IsXmlColumnSet)
                    return MsSqlSR.CannonSyncColumnSetColumn;

                // Null means none of these checks stops the column.
                return null;
            }
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            // Clone uses the protected parameterless constructor, and CopyTo then fills in the
            // state.
            SqlColumnComparisonObject result = new SqlColumnComparisonObject();

            CopyTo(result);

            return result;
        }

        #endregion

        #region Ctors

        protected SqlColumnComparisonObject(){}

        #endregion
    }
}
