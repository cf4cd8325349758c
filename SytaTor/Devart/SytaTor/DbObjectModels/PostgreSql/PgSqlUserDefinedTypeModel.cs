namespace Devart.SytaTor.DbObjectModels.PostgreSql
{
    /// <summary>
    /// Represents an object that provides properties for the user-defined types.
    /// </summary>
    public class PgSqlUserDefinedTypeModel : PgSqlDataTypeModel
    {
        /// <summary>
        /// The enum flag is a plain field, and the serial and array naming logic comes from the
        /// base data type model.
        /// </summary>
        private bool isEnum;

        /// <summary>
        /// Initializes a new instance of the <see cref="PgSqlUserDefinedTypeModel" /> class.
        /// </summary>
        /// <param name="type">The model type.</param>
        /// <param name="location">The location.</param>
        public PgSqlUserDefinedTypeModel(DbObjectType type, ILocation location)
            : base(type, location)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this type is an enum.
        /// </summary>
        public bool IsEnum
        {
            get { return isEnum; }
            set { isEnum = value; }
        }
    }
}
