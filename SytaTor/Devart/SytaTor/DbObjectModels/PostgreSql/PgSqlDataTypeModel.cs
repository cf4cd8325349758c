using System;
using System.Text;
using Devart.SytaTor.DbObjectModels.Serialize;
using Devart.SytaTor.PostgreSql;

namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object model that holds an information about PostgreSql data type containing the object properties and methods.
    /// </summary>
    public class PgSqlDataTypeModel : DataTypeModel
    {
        private bool isSerial;

        /// <summary>
        /// Gets or sets the value that indicates whether this instance is serial.
        /// </summary>
        [SnapshotSerializable]
        public bool IsSerial
        {
            get { return isSerial; }
            set { isSerial = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlDataTypeModel"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="location">The location.</param>
        public PgSqlDataTypeModel(DbObjectType type, Devart.SytaTor.ILocation location)
            : base(new ObjectModelName(), type, location)
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var sbuilder = new StringBuilder();
            // Array brackets are appended after the serial name is substituted, so a
            // two-dimensional serial integer renders as "serial[][]".
            sbuilder.Append(GetActualName());

            if (IsArray)
            {
                // One "[]" is written per dimension. A Dimension of zero or less adds none, even
                // when IsArray is true.
                for (var i = 0; i < Dimension; i++)
                {
                    sbuilder.Append(PgSqlSyntaxStatements.ArraySign);
                }
            }

            return sbuilder.ToString();
        }

        private string GetActualName()
        {
            if (IsSerial)
            {
                // Matching is ordinal and case-sensitive, so only the lowercase canonical names
                // map to their serial aliases.
                switch (Name)
                {
                    case "smallint":
                        {
                            return "smallserial";
                        }
                    case "integer":
                        {
                            return "serial";
                        }
                    case "bigint":
                        {
                            return "bigserial";
                        }
                    default:
                        {
                            // ToString throws for a serial flag on any other type, so IsSerial
                            // must only be set on smallint, integer or bigint.
                            throw new ArgumentException("Wrong serial data type identification");
                        }
                }
            }
            return Name;
        }
    }
}
