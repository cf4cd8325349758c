/*
 * Wraps a column model as a database object: the name is read from the model each time, and the
 * object type is always "Column".
 */
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A column over its object model.
	/// </summary>
	public class DbColumn : IDbColumn
	{
		private readonly IColumnModel model;

		public DbColumn(IColumnModel model)
		{
			this.model = model;
		}

		public string Name
		{
			get { return model.Name; }
		}

		public string ObjectType
		{
			get { return "Column"; }
		}

		public IDbObjectModel Model
		{
			get { return model; }
		}
	}
}
