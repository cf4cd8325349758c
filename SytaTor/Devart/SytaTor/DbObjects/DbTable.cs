using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A table or view over its object model; its columns, indexes and foreign keys are those of the
	/// model.
	/// </summary>
	public class DbTable : IDbTable
	{
		private readonly IDbObjectModel model;
		private readonly IList<IDbColumn> columns;
		private readonly IList<IDbObject> indexes;
		private readonly IList<IDbForeignKey> foreignKeys;

		public DbTable(IDbObjectModel model)
		{
			this.model = model;
			ITableModel table = model as ITableModel;
			columns = model.Members.GetMembersOfType(DbObjectType.Column).OfType<IColumnModel>().Select(c => (IDbColumn)new DbColumn(c)).ToList();
			indexes = table == null ? new List<IDbObject>()
				: table.Indexes.OfType<IIndexModel>().Select(i => (IDbObject)new DbIndex(i, columns)).ToList();
			foreignKeys = table == null ? new List<IDbForeignKey>()
				: table.Constraints.Where(c => c.Type == DbObjectType.ForeignKey).Select(c => (IDbForeignKey)new DbForeignKey(c, this)).ToList();
		}

		public string Name
		{
			get { return model.Name; }
		}

		public virtual string ObjectType
		{
			get { return model.Type.ToString(); }
		}

		public IDbObjectModel Model
		{
			get { return model; }
		}

		public string Owner
		{
			get { return model.Parent != null ? model.Parent.Name : null; }
		}

		public IList<IDbColumn> Columns
		{
			get { return columns; }
		}

		public string FullName
		{
			get { return Owner != null ? Owner + "." + Name : Name; }
		}

		/// <summary>
		/// The server of the side the table was described from; the comparison sets it.
		/// </summary>
		public IServerInformation ServerInformation { get; set; }

		public IList<IDbObject> Indexes
		{
			get { return indexes; }
		}

		public IList<IDbForeignKey> ForeignKeys
		{
			get { return foreignKeys; }
		}
	}
}
