using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A table or view over its object model; its columns are those of the model.
	/// </summary>
	public class DbTable : IDbTable
	{
		private readonly IDbObjectModel model;
		private readonly IList<IDbColumn> columns;

		public DbTable(IDbObjectModel model)
		{
			this.model = model;
			ITableModel table = model as ITableModel;
			columns = table == null ? new List<IDbColumn>()
				: table.Columns.OfType<IColumnModel>().Select(c => (IDbColumn)new DbColumn(c)).ToList();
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
	}
}
