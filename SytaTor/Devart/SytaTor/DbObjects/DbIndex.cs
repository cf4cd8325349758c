using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// An index over its object model; its columns are those of its table that the model names.
	/// </summary>
	public class DbIndex : IDbIndex
	{
		private readonly IIndexModel model;
		private readonly IList<IDbColumn> columns;

		public DbIndex(IIndexModel model, IList<IDbColumn> tableColumns)
		{
			this.model = model;
			columns = model.Columns.Select(r => tableColumns.FirstOrDefault(c => ReferenceEquals(c.Model, r.Object)))
				.Where(c => c != null).ToList();
		}

		public string Name
		{
			get { return model.Name; }
		}

		public string ObjectType
		{
			get { return "Index"; }
		}

		public IDbObjectModel Model
		{
			get { return model; }
		}

		public IList<IDbColumn> Columns
		{
			get { return columns; }
		}
	}
}
