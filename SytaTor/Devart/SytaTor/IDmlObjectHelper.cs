using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A provider's data-editing rules: the statements run before and after the DML on a table, and which
	/// columns may be inserted or updated.
	/// </summary>
	public interface IDmlObjectHelper
	{
		bool PreDmlModifiesSessionIrreversibly { get; }

		IList<string> GetPreDmlStatements(IDbTable table, IList<int> usedColumns);

		IList<string> GetPostDmlStatements();

		bool CanInsertInto(IDbColumn column);

		bool CanUpdateColumn(IDbColumn column);
	}
}
