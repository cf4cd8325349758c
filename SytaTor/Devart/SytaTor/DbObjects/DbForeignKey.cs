using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A foreign key over its object model, on the server of its table.
	/// </summary>
	public class DbForeignKey : IDbForeignKey
	{
		private readonly IDbObjectModel model;
		private readonly IDbTable table;

		public DbForeignKey(IDbObjectModel model, IDbTable table)
		{
			this.model = model;
			this.table = table;
		}

		public string Name
		{
			get { return model.Name; }
		}

		public string ObjectType
		{
			get { return "ForeignKey"; }
		}

		public IDbObjectModel Model
		{
			get { return model; }
		}

		public IServerInformation ServerInformation
		{
			get { return table.ServerInformation; }
		}
	}
}
