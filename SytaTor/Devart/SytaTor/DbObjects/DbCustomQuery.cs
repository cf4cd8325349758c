using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// A query whose rows are compared like a table's; SourceTextInternal is its text.
	/// </summary>
	public class DbCustomQuery : DbTable
	{
		public DbCustomQuery(IDbObjectModel model, string sourceText)
			: base(model)
		{
			SourceTextInternal = sourceText;
		}

		public override string ObjectType
		{
			get { return "CustomQuery"; }
		}

		public string SourceTextInternal { get; private set; }
	}
}
