using System;
using co = Devart.Common;
using System.Text;
using System.Xml.Schema;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections;
using System.Runtime.Remoting;
using Devart.Common;
using Devart.Data;

namespace Devart.Data.PostgreSql
{
	#region PgSqlException

	/// <summary>
	/// The exception that is thrown when PostgreSQL returns a warning or error.
	/// </summary>
	[Serializable]
	public class PgSqlException : System.Data.Common.DbException, ISerializable
	{
		internal PgSqlException()
		{
			error = new PgSqlError(Severity.Error, null);
		}

		internal PgSqlException(PgSqlError error)
		{
			this.error = error;
		}

		internal PgSqlException(string message)
			: base(message)
		{
			error = new PgSqlError(Severity.Error, message);
		}

		internal PgSqlException(string message, string errorCode, Exception exc)
			: base(message, exc)
		{
			// Every optional field is set to an empty string or 0 rather than left null. This way
			// the properties of an exception that wraps another one return empty values.
			error = new PgSqlError(Severity.Error, errorCode, message,
				string.Empty, string.Empty, 0, string.Empty, string.Empty, 0, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty);
		}

		internal PgSqlException(Severity severity, string errorCode, string message,
			string detailMsg, string hint, int position, string callStack, string fileName,
			int lineNumber, string procedure, string internalPosition,
			string internalQuery, string schemaName, string tableName,
			string columnName, string datatypeName, string constraintName,
			string errorSql)
			: base(message)
		{
			// The error is always stored with Severity.Error, whatever severity is passed in.
			error = new PgSqlError(Severity.Error, errorCode, message,
				detailMsg, hint, position, callStack, fileName, lineNumber, procedure,
				internalPosition, internalQuery, schemaName, tableName, columnName,
				datatypeName, constraintName, errorSql);
		}

		internal PgSqlException(string message, Exception exc)
			: base(message, exc)
		{
			error = new PgSqlError(Severity.Error, message);
		}
		
		// For implementing ISerializable
		internal PgSqlException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match those written by GetObjectData below, or GetValue throws
			// SerializationException on deserialization. The severity is stored as an int and cast
			// back to the enum.
			error = new PgSqlError(Severity.Error, null);
			error.message = (string)info.GetValue("message",typeof(string));
			error.detailMsg = (string)info.GetValue("detailmsg",typeof(string));
			error.errorCode = (string)info.GetValue("errorcode",typeof(string));
			error.severity = (Severity)(int)info.GetValue("severity",typeof(int));
			error.hint = (string)info.GetValue("hint",typeof(string));
			error.position = (int)info.GetValue("position",typeof(int));
			error.callStack = (string)info.GetValue("callstack",typeof(string));
			error.fileName = (string)info.GetValue("filename",typeof(string));
			error.lineNumber = (int)info.GetValue("linenumber",typeof(int));
			error.procedure = (string)info.GetValue("procedure",typeof(string));
		}

		/// <summary>
		/// For implementing ISerializable
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Utils.CheckArgumentNull(info, "info");
			// The base data goes in first, so the DbException state, including the inner
			// exception, survives. Only then are the error fields added.
			base.GetObjectData(info,context);
			info.AddValue("message", error.message, typeof(string));
			info.AddValue("detailmsg", error.detailMsg, typeof(string));
			info.AddValue("errorcode", error.errorCode, typeof(string));
			info.AddValue("severity", (int)error.severity, typeof(int));
			info.AddValue("hint", error.hint, typeof(string));
			info.AddValue("position", error.position, typeof(int));
			info.AddValue("callstack", error.callStack, typeof(string));
			info.AddValue("filename", error.fileName, typeof(string));
			info.AddValue("linenumber", error.lineNumber, typeof(int));
			info.AddValue("procedure", error.procedure, typeof(string));
		}

		#region Fields

        /// <summary>
        /// The text of the error or warning.
        /// </summary>
        public override string Message
		{
			// The text comes from the wrapped error, not the message passed to the base class.
			// This keeps the two in step for an exception built only from a PgSqlError.
			get { return error.Message; }
		}

		/// <summary>
		/// The severity of the error.
		/// </summary>
		public Severity Severity
		{
			get { return error.Severity; }
		}

		/// <summary>
		/// The error code from PostgreSQL for the error.
		/// </summary>
		public string ErrorCode
		{
			get { return error.ErrorCode; }
		}

		/// <summary>
		/// The text of the detailed error or warning from PostgreSQL.
		/// </summary>
		public string DetailMessage
		{
			get { return error.DetailMessage; }
		}

		/// <summary>
		/// The hint.
		/// </summary>
		public string Hint
		{
			get { return error.Hint; }
		}

		/// <summary>
		/// The position.
		/// </summary>
		public int Position
		{
			get { return error.Position; }
		}

		/// <summary>
		/// The call stack.
		/// </summary>
		public string CallStack
		{
			get { return error.CallStack; }
		}

		/// <summary>
		/// The file name.
		/// </summary>
		public string FileName
		{
			get { return error.FileName; }
		}

		/// <summary>
		/// The line number.
		/// </summary>
		public int LineNumber
		{
			get { return error.LineNumber; }
		}

		/// <summary>
		/// The procedure name.
		/// </summary>
		public string ProcedureName
		{
			get { return error.ProcedureName; }
		}

		/// <summary>
		/// The position in the internal error-generating command.
		/// </summary>
		public string InternalPosition
		{
			get { return error.InternalPosition; }
		}

		/// <summary>
		/// The text of the internally-generated require command.
		/// </summary>
		public string InternalQuery
		{
			get { return error.InternalQuery; }
		}

		/// <summary>
		/// The name of the schema that was related to the error.
		/// </summary>
		public string SchemaName
		{
			get { return error.SchemaName; }
		}

		/// <summary>
		/// The name of the table that was related to the error.
		/// </summary>
		public string TableName
		{
			get { return error.TableName; }
		}

		/// <summary>
		/// The name of the column that was related to the error.
		/// </summary>
		public string ColumnName
		{
			get { return error.ColumnName; }
		}

		/// <summary>
		/// The name of the datatype that was related to the error.
		/// </summary>
		public string DataTypeName
		{
			get { return error.DataTypeName; }
		}

		/// <summary>The name of the constraint that was related to the error.</summary>
		public string ConstraintName
		{
			get { return error.ConstraintName; }
		}

		/// <summary>The name of the error SQL.</summary>
		public string ErrorSql
		{
			get { return error.ErrorSql; }
		}

		/// <summary>
		/// Collection of all errors and warnings.
		/// </summary>
		public PgSqlError Error
		{
			// The error object is shared, not copied, so every property of this exception reads
			// through it.
			get { return error; }
		}
		#endregion

		#region Private fields

        private PgSqlError error;
		#endregion
	}

	#endregion

	#region PgSqlError

	/// <summary>
	/// Error or warning that was returned by PostgreSQL.
	/// </summary>
	[Serializable]
	public sealed class PgSqlError : ISerializable
	{
		internal PgSqlError (Severity severity, string errorCode, string message,
			string detailMsg, string hint, int position, string callStack, string fileName,
			int lineNumber, string procedure, string internalPosition,
			string internalQuery, string schemaName, string tableName, 
			string columnName, string datatypeName, string constraintName,
            string errorSql)
		{
			this.message = message;
			this.severity = severity;
			this.errorCode = errorCode;
			this.detailMsg = detailMsg;
			this.hint = hint;
			this.position = position;
			this.callStack = callStack;
			this.fileName = fileName;
			this.lineNumber = lineNumber;
			this.procedure = procedure;
			this.internalPosition = internalPosition;
			this.internalQuery = internalQuery;
			this.schemaName = schemaName;
			this.tableName = tableName;
			this.columnName = columnName;
			this.datatypeName = datatypeName;
			this.constraintName = constraintName;
			this.errorSql = errorSql;
		}

		internal PgSqlError (Severity severity, string message)
		{
			this.message = message;
			this.severity = severity;
			// Errors built from a message alone carry the fixed code 08006 when the severity is
			// Error. Every other severity leaves the code null, which makes ToString skip the code
			// part.
			if (severity == Severity.Error)
				this.errorCode = "08006";
		}

		// For implementing ISerializable
		internal PgSqlError (SerializationInfo info, StreamingContext context)
		{
			// The key names and their case must match GetObjectData exactly, since GetValue throws
			// for a key that is missing. Note that these keys mix the lower-case style with
			// camelCase.
			message = (string)info.GetValue("message",typeof(string));
			detailMsg = (string)info.GetValue("detailmsg",typeof(string));
			errorCode = (string)info.GetValue("errorcode",typeof(string));
			severity = (Severity)(int)info.GetValue("severity",typeof(int));
			hint = (string)info.GetValue("hint",typeof(string));
			position = (int)info.GetValue("position",typeof(int));
			callStack = (string)info.GetValue("callstack",typeof(string));
			fileName = (string)info.GetValue("filename",typeof(string));
			lineNumber = (int)info.GetValue("linenumber",typeof(int));
			procedure = (string)info.GetValue("procedure",typeof(string));
			internalPosition = (string)info.GetValue("internalPosition",typeof(string));
			internalQuery = (string)info.GetValue("internalQuery",typeof(string));
			schemaName = (string)info.GetValue("schemaName",typeof(string));	
			tableName = (string)info.GetValue("tableName",typeof(string));
			columnName = (string)info.GetValue("columnName",typeof(string));
			datatypeName = (string)info.GetValue("datatypeName",typeof(string));
			constraintName = (string)info.GetValue("constraintName",typeof(string));
			errorSql = (string)info.GetValue("errorSql",typeof(string));
		}
		
		//
		// public methods
		//
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            Utils.CheckArgumentNull(info, "info");
			// Severity is written as an int, which the deserializing constructor reads back and
			// casts to the enum.
			info.AddValue("message", message, typeof(string));
			info.AddValue("detailmsg", detailMsg, typeof(string));
			info.AddValue("errorcode", errorCode, typeof(string));
			info.AddValue("severity", (int)severity, typeof(int));
			info.AddValue("hint", hint, typeof(string));
			info.AddValue("position", position, typeof(int));
			info.AddValue("callstack", callStack, typeof(string));
			info.AddValue("filename", fileName, typeof(string));
			info.AddValue("linenumber", lineNumber, typeof(int));
			info.AddValue("procedure", procedure, typeof(string));
			info.AddValue("internalPosition", internalPosition, typeof(string));
			info.AddValue("internalQuery", internalQuery, typeof(string));
			info.AddValue("schemaName", schemaName, typeof(string));
			info.AddValue("tableName", tableName, typeof(string));
			info.AddValue("columnName", columnName, typeof(string));
			info.AddValue("datatypeName", datatypeName, typeof(string));
			info.AddValue("constraintName", constraintName, typeof(string));
			info.AddValue("errorSql", errorSql, typeof(string));
		}

		#region Fields
        /// <summary>
        /// The text of the error or warning.
        /// </summary>
        public string Message
		{
			get { return message; }
		}

		/// <summary>
		/// The severity of the error.
		/// </summary>
		public Severity Severity
		{
			get { return severity; }
		}

		/// <summary>
		/// The error code from PostgreSQL for the error.
		/// </summary>
		public string ErrorCode
		{
			get { return errorCode; }
		}

		/// <summary>
		/// The text of the detailed error or warning from PostgreSQL.
		/// </summary>
		public string DetailMessage
		{
			get { return detailMsg; }
		}

		/// <summary>
		/// The hint.
		/// </summary>
		public string Hint
		{
			get { return hint; }
		}

		/// <summary>
		/// The position.
		/// </summary>
		public int Position
		{
			get { return position; }
		}

		/// <summary>
		/// The call stack.
		/// </summary>
		public string CallStack
		{
			get { return callStack; }
		}

		/// <summary>The file name.</summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>The line number.</summary>
		public int LineNumber
		{
			get { return lineNumber; }
		}

		/// <summary>The procedure name.</summary>
		public string ProcedureName
		{
			get { return procedure; }
		}

		/// <summary>The position in the internal error-generating command.</summary>
		public string InternalPosition
		{
			get { return internalPosition; }
		}

		/// <summary>The text of the internally-generated require command.</summary>
		public string InternalQuery
		{
			get { return internalQuery; }
		}

		/// <summary>The name of the schema that was related to the error.</summary>
		public string SchemaName
		{
			get { return schemaName; }
		}

		/// <summary>The name of the table that was related to the error.</summary>
		public string TableName
		{
			get { return tableName; }
		}
		/// <summary>The name of the column that was related to the error.</summary>
		public string ColumnName
		{
			get { return columnName; }
		}

		/// <summary>The name of the datatype that was related to the error.</summary>
		public string DataTypeName
		{
			get { return datatypeName; }
		}

		/// <summary>The name of the constraint that was related to the error.</summary>
		public string ConstraintName
		{
			get { return constraintName; }
		}

		/// <summary>The name of the error SQL.</summary>
		public string ErrorSql
		{
			get { return errorSql; }
		}

		///<summary>Returns a <see cref="String"/> that represents the current <see cref="Object"/>.</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			// This gives "Severity: Code: Message", for example "Error: 08006: text". The code and
			// its separator are left out when the code is null or empty.
			sb.Append(Severity.ToString() + ": ");
			if (ErrorCode != null && ErrorCode.Length > 0)
			{
				sb.Append(ErrorCode + ": ");
			}
			sb.Append(Message);
			return sb.ToString();
		}
		#endregion

		#region Private fields
        internal string message;
        /// <summary>
        /// The default of Error holds only when no constructor sets a severity. Every constructor
        /// shown assigns it.
        /// </summary>
        internal Severity severity = Severity.Error;
		internal string errorCode;
		internal string detailMsg;
		internal string hint;
		internal int position;
		internal string callStack;
		internal string fileName;
		internal int lineNumber;
		internal string procedure;
		internal string internalPosition;
		internal string internalQuery;
		internal string schemaName;
		internal string tableName;
		internal string columnName;
		internal string datatypeName;
		internal string constraintName;
		internal string errorSql;

		#endregion
	}

	/// <summary>
	/// Collection of errors and warnings.
	/// </summary>
	/// <seealso cref="PgSqlError"/>
	[Serializable]
	public sealed class PgSqlErrorCollection : ICollection
	{
		/// <summary>
		/// Errors are kept in insertion order. Duplicates and null are accepted as they are.
		/// </summary>
		internal PgSqlErrorCollection()
			: base()
		{
			items = new ArrayList();
		}

		#region Methods
		internal void Add(PgSqlError error)
		{
			items.Add(error);
		}

		/// <summary>
		/// Copies errors to the array starting from the specified index.
		/// </summary>
		/// <param name="array">The array to copy to.</param>
		/// <param name="i">The starting index.</param>
		public void CopyTo(Array array, int i)
		{
			// The array must have enough room from i onward, or ArrayList.CopyTo throws.
			items.CopyTo(array, i);
		}

		/// <summary>
		/// Copies errors to the array starting from the specified index.
		/// </summary>
		/// <param name="array">The array to copy to.</param>
		/// <param name="i">The starting index.</param>
		public void CopyTo(PgSqlError[] array, int i)
		{
			items.CopyTo(array, i);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public void Clear()
		{
			items.Clear();
		}
		
		/// <summary>
		/// Returns enumerator.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		#endregion

		#region Properties
		/// <summary>
		/// The number of elements in the collection.
		/// </summary>
		public int Count
		{
			// Count is read directly from the list, so it reflects every Add and Clear at once.
			get { return items.Count; }
		}

		/// <summary>
		/// Provides access to the element in the collection by its number.
		/// </summary>
		public PgSqlError this[int i]
		{
			// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from ArrayList.
			// The cast assumes only PgSqlError items were added, which Add enforces.
			get { return (PgSqlError)items[i]; }
		}
		#endregion

		#region ICollection Members
		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// The collection is not synchronized. Callers who lock must lock on this instance.
		/// </summary>
		object ICollection.SyncRoot
		{
			get { return this; }
		}
		#endregion

		#region Private fields
		private ArrayList items;
		#endregion
	}

	#endregion

    #region PgSqlLoader

    /// <summary>
    /// Specifies a column of the loader.
    /// </summary>
    [TypeConverter(typeof(PgSqlLoaderColumnTypeConverter))]
    public class PgSqlLoaderColumn : DbLoaderColumn
    {
        #region Constructors
        /// <summary>
        /// Initializes the new instance of the PgSqlLoaderColumn class.
        /// </summary>
        public PgSqlLoaderColumn()
        {
        }

        /// <summary>
        /// Initializes the new instance of the PgSqlLoaderColumn class.
        /// </summary>
        /// <param name="name">The name of the column in the database table.</param>
        /// <param name="dbType"></param>
        public PgSqlLoaderColumn(string name, PgSqlType dbType)
            : this(name, dbType, 0)
        {
        }

        /// <summary>
        /// Initializes the new instance of the PgSqlLoaderColumn class.
        /// </summary>
        /// <param name="name">The name of the column in the database table.</param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        public PgSqlLoaderColumn(string name, PgSqlType dbType, int size)
            : this(name, dbType, size, 0, 0)
        {
        }

        /// <summary>
        /// Initializes the new instance of the PgSqlLoaderColumn class.
        /// </summary>
        /// <param name="name">The name of the column in the database table.</param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        /// <param name="precision"></param>
        /// <param name="scale"></param>
        public PgSqlLoaderColumn(string name, PgSqlType dbType, int size, int precision, int scale)
            : base(name, size, precision, scale)
        {
            // The type is set after the base constructor has stored size directly, so the type
            // check in Size does not apply here.
            this.pgSqlType = dbType;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data type of the target database column.
        /// </summary>
        [DefaultValue(PgSqlType.VarChar)]
        public PgSqlType PgSqlType
        {
            get { return pgSqlType; }
            set { pgSqlType = value; }
        }

        /// <summary>
        /// Gets or sets the maximum size in bytes.
        /// </summary>
        [DefaultValue(0)]
        public override int Size
        {
            // Size only has meaning for Char and VarChar. For any other type the getter reports 0
            // while the stored base value stays as it was. The constructor writes size straight to
            // the base field, so a column created with another type and a size of 10 reports 0. If
            // PgSqlType is later set to VarChar, it reports 10.
            get
            {
                if (pgSqlType == PgSqlType.Char || pgSqlType == PgSqlType.VarChar)
                    return base.Size;
                return 0;
            }
            set 
            {
                // For any other type the new value is dropped without notice. Set PgSqlType before
                // Size, or the size is lost.
                if (pgSqlType == PgSqlType.Char || pgSqlType == PgSqlType.VarChar)
                    base.Size = value;
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// VarChar is the default, matching the DefaultValue attribute, so a new column keeps any
        /// Size it is given.
        /// </summary>
        private PgSqlType pgSqlType = PgSqlType.VarChar;
        #endregion
    }

    /// <summary>
    /// A collection of PgSqlLoaderColumn objects.
    /// </summary>
    [ListBindable(false)]
    public class PgSqlLoaderColumnCollection : DbLoaderColumnCollection
    {
        #region Indexers

        /// <summary>Gets the <see cref="PgSqlLoaderColumn"/> with the specified name.</summary>
        public new PgSqlLoaderColumn this[int index]
        {
            // The cast throws InvalidCastException if a plain DbLoaderColumn was added through the
            // base collection.
            get { return (PgSqlLoaderColumn)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>Gets the <see cref="PgSqlLoaderColumn"/> with the specified name.</summary>
        public new PgSqlLoaderColumn this[string name]
        {
            // Name lookup follows the base rules: null if the name is missing, and an exception if
            // two columns match case-insensitively.
            get { return (PgSqlLoaderColumn)base[name]; }
            set { base[name] = value; }
        }
        #endregion

        #region IList
        /// <summary>Adds a <see cref="PgSqlLoaderColumn"/> with the specified parameters to the collection.</summary>
        /// <returns>The index of the new <see cref="PgSqlLoaderColumn"/> object.</returns>
        public int Add(string name, PgSqlType dbType, int size, int precision, int scale)
        {
            // The new column goes through OnInsert, so an empty name becomes the next free
            // "ColumnN". The return value is its index.
            PgSqlLoaderColumn item = new PgSqlLoaderColumn(name, dbType, size, precision, scale);
            return this.Add(item);
        }

        #endregion
    }
    #endregion
}

#region NameSpace Devart.Common

namespace Devart.Common
{
	/// <summary>
	/// Represents information about a column of the target table for the loader.
	/// </summary>
	public class DbLoaderColumn : MarshalByRefObject
    {
        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="DbLoaderColumn"/> class.</summary>
        public DbLoaderColumn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DbLoaderColumn"/> class with the specified column name. 
		/// </summary>
		/// <param name="name">The name of the column to map.</param>
		/// <param name="size">The maximum size in bytes.</param>
		/// <param name="precision">The maximum number of digits used to represent the value.</param>
		/// <param name="scale">The number of decimal places to which value will be resolved.</param>
		public DbLoaderColumn(string name, int size, int precision, int scale)
		{
			// Null is rejected, but an empty name is accepted and later replaced when the column
			// is inserted into a collection.
			if(name == null)
				throw new ArgumentNullException("name");
		
		this.name = name;
			this.size = size;
			this.precision = precision;
			this.scale = scale;
		}
        #endregion 

        #region Properties
        /// <summary>
        /// Gets or sets the name of the target column.
        /// </summary>
        public string Name
		{
			get { return name;}
			set
			{
				if(name == null)
					throw new ArgumentNullException("name");
				name = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum size in bytes.
		/// </summary>
		[DefaultValue(0)]
		public virtual int Size
		{
			get { return size;}
			set { size = value;}
		}

		/// <summary>
		/// Gets or sets the maximum number of digits used to represent the value.
		/// </summary>
		[DefaultValue(0)]
		public virtual int Precision
		{
			get { return precision;}
			set { precision = value;}
		}

		/// <summary>
		/// Gets or sets the number of decimal places to which value will be resolved.
		/// </summary>
		[DefaultValue(0)]
		public int Scale
		{
			get { return scale;}
			set { scale = value;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			// The name serves as the display text, for example in designers that use the type
			// converter.
			return this.Name;
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Starts empty, so a column made with the parameterless constructor gets a generated name
		/// once it is inserted.
		/// </summary>
		private string name = string.Empty;

        private int size;
        private int precision;
        private int scale;
		#endregion
	}
}

#endregion

#region NameSpace Devart.Common.Collection
namespace Devart.Common
{
	/// <summary>
	/// A collection of loader columns.
	/// </summary>
	[ListBindable(false)]
	public class DbLoaderColumnCollection : CollectionBase
	{

		#region Indexers

		/// <summary>Gets the parameter with the specified index.</summary>
		public DbLoaderColumn this[int index]
		{
			get { return (DbLoaderColumn)this.List[index]; }
			set	{ this.List[index] = value; }
		}

		/// <summary>Gets the parameter with the specified name.</summary>
		public DbLoaderColumn this[string name]
		{
			get
			{
				int index = IndexOf(name);
				
				// A missing name gives null rather than an exception.
				if (index < 0)
					return null;
				
				return (DbLoaderColumn)this.List[index];
			}
			
			// An unknown name leaves the collection unchanged and nothing is added. A name that
			// matches two columns case-insensitively throws, through IndexOf.
			set
			{
				int index = IndexOf(name);
				if (index >= 0)
					this.List[index] = value;
			}
		}
		#endregion

		#region IList members

		/// <summary>Adds a parameter with the specified value to the collection.</summary>
		/// <returns>The index of the new <see cref="DbLoaderColumn"/> object.</returns>
		public int Add(DbLoaderColumn value)
		{
			// List.Add runs OnInsert first, so the stored column always has a name when Add
			// returns.
			return this.List.Add(value);
		}

		/// <summary>Inserts a parameter with the specified value to the collection.</summary>
		/// <param name="index">The object to which the method adds the <paramref name="value"/> parameter. </param>
		/// <param name="value">The <see cref="DbLoaderColumn"/> to add. </param>
		public void Insert(int index, DbLoaderColumn value)
		{
			// Insert also runs OnInsert. An index outside 0 to Count throws
			// ArgumentOutOfRangeException.
			this.List.Insert(index, value);
		}

		/// <summary>
		/// Finds a column by name in two passes. The first pass calls Utils.Compare with false and
		/// returns the first hit. Only if it finds nothing does the second pass run with true. That
		/// pass returns the index of a single hit, -1 for none, and -2 as soon as a second hit
		/// turns up. For example, with columns "Id" and "ID", looking up "Id" gives 0, but looking
		/// up "id" gives -2.
		/// </summary>
		private int GetColumnIndex(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			int res = -1;
			// look for exact match
			for (int i = 0; i < List.Count; i++)
			{
				if (Utils.Compare(name, this[i].Name, false))
				{
					res = i;
					break;
				}
			}
			// if no match found - look for case insensitive match
			if (res > -1)
				return res;

			for (int i = 0; i < List.Count; i++)
			{
				if (Utils.Compare(name, this[i].Name, true))
				{
					if (res == -1)
						res = i;
					else
					{
						res = -2;
						break;
					}
				}
			}

			return res;
		}

		/// <summary>Gets the location of the <see cref="DbLoaderColumn"/> object in the collection.</summary>
		/// <returns>The zero-based location of the <see cref="DbLoaderColumn"/>, or -1 if the parameter is not found in the collection.</returns>
		public int IndexOf(DbLoaderColumn value)
		{
			// This matches by reference or Equals, not by name.
			return this.List.IndexOf(value);
		}

		/// <summary>Gets the location of the <see cref="DbLoaderColumn"/> object in the collection.</summary>
		/// <returns>The zero-based location of the <see cref="DbLoaderColumn"/>, or -1 if the parameter is not found in the collection.</returns>
		public int IndexOf(string name)
		{
			int res = GetColumnIndex(name);
			// This turns the ambiguous -2 from GetColumnIndex into an ArgumentException, so
			// callers only ever see an index or -1. A null name has already thrown
			// ArgumentNullException in GetColumnIndex.
			if (res == -2)
				throw new ArgumentException(string.Format(global::ErrorMessages.GetString("DbLoader_TwoColunmsExist"), name));
			return res;
		}

		/// <summary>Determines whether the specified <see cref="DbLoaderColumn"/> object is in the collection.</summary>
		/// <returns>true if the parameter is in the collection; otherwise false.</returns>
		public bool Contains(DbLoaderColumn value)
		{
			return this.List.Contains(value);
		}

		/// <summary>Determines whether the specified <see cref="DbLoaderColumn"/> object is in the collection.</summary>
		/// <returns>true if the parameter is in the collection; otherwise false.</returns>
		public bool Contains(string name)
		{
			// This is true for any case-insensitive match, even when several columns match. For
			// the same name, IndexOf would throw.
			for (int i= 0; i < this.List.Count; i++)
			{
				if (string.Compare(((DbLoaderColumn)this.List[i]).Name, name, true) == 0)
					return true;
			}
			return false;
		}

		/// <summary>Removes the specified <see cref="DbLoaderColumn"/> object from the collection.</summary>
		public void Remove(DbLoaderColumn value)
		{
			// An item that is not in the collection is ignored.
			this.List.Remove(value);
		}

        /// <summary>Copies the elements of the <see cref="DbLoaderColumnCollection"/> to an <see cref="System.Array"/> object at a particular <see cref="System.Array"/> index.</summary>
        /// <summary>array: The one-dimensional <see cref="System.Array"/> object that is the destination of the elements copied from <see cref="DbLoaderColumnCollection"/>. The <see cref="System.Array"/> must have zero-based indexing. </summary>
        /// <summary>index: The zero-based index in array at which copying begins.</summary>
		public void CopyTo(DbLoaderColumn[] array, int index)
		{
			this.List.CopyTo(array, index);
		}
		#endregion

		#region Overrides DataObjectCollectionBase functions and interfaces.

		/// <summary>
		/// Provides additional initialization for the collection elements.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="value">The value.</param>
		protected override void OnInsert(int index, object value)
		{
			// CollectionBase calls this for both Add and Insert, before the item is stored. A
			// column with an empty name is renamed here, so stored columns never keep an empty
			// name. The number is chosen from the columns already in the list, which do not yet
			// include this one.
			DbLoaderColumn loaderColumn = (DbLoaderColumn)value;
			if (Utils.IsEmpty(loaderColumn.Name))
				loaderColumn.Name = "Column" + GetNewDefaultNumber();
		}

		/// <summary>
		/// Returns the smallest N of 1 or more for which no column is named exactly "Column" + N,
		/// using ordinal ==. The scan restarts from the first column after each hit, so list order
		/// does not matter. With Column2 and Column1 present it returns 3; with only Column2 it
		/// returns 1.
		/// </summary>
		private int GetNewDefaultNumber()
		{
			bool columnExists; int i;
			int count = 1;
			do
			{
				columnExists = false;
				for (i = 0; i < List.Count; i++)
				{
					if (((DbLoaderColumn)List[i]).Name == "Column" + count.ToString())
					{
						columnExists = true;
						count++;
						break;
					}
				}
			}
			while (columnExists);
			return count;
		}

		#endregion
	}
}
#endregion
