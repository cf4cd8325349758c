using System.Data;
using System.Globalization;
using Devart.Shell;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Controllers;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Turns a user's query into a compared object: a custom-query model named as given, whose
	/// columns the provider's model describer reads from the query's result on the connection.
	/// </summary>
	public abstract class DbCustomQueryDescriber
	{
		private readonly IIocContainer container;

		protected DbCustomQueryDescriber(IIocContainer container)
		{
			this.container = container;
		}

		protected IIocContainer Container
		{
			get { return container; }
		}

		protected abstract DbCustomQueryModelDescriber CreateModelDescriber();

		public DbCustomQuery Describe(string name, string queryText, IDataConnectionSupport connectionSupport, IDbConnection connection)
		{
			ObjectModelName modelName = new ObjectModelName();
			modelName.Parts.Add("CustomQuery", name);
			DbCustomQueryModel model = new DbCustomQueryModel(modelName, new ServerLocation(connectionSupport));
			// The provider's query object takes the text as the provider runs it; made again once
			// the model has its columns, which a compared object takes when it is made.
			string text = container.Resolve<DbCustomQuery>(model, queryText).SourceTextInternal;
			model.DefinitionText = string.Format(CultureInfo.InvariantCulture, "({0}) AS q", text);
			CreateModelDescriber().Describe(model, connection);
			return container.Resolve<DbCustomQuery>(model, text);
		}
	}
}
