using System.Collections.Generic;

namespace Devart.SytaTor.LanguageService.StatementExpressions
{
	/// <summary>
	/// The operators of a dialect's expressions: each symbol's name, each name's priority (higher
	/// binds tighter), and which names compare and which join clauses of a condition.
	/// </summary>
	public abstract class Operators
	{
		protected readonly Dictionary<string, string> operatorConstants = new Dictionary<string, string>();
		protected readonly Dictionary<string, int> operatorPriority = new Dictionary<string, int>();
		protected readonly List<string> comparisonOperators = new List<string>();
		protected readonly List<string> clauseOperators = new List<string>();

		protected Operators()
		{
			AllocateOperatorsByType();
		}

		public virtual bool IsMemberAccess(string operators)
		{
			return operators == ".";
		}

		/// <summary>
		/// Fills the tables. A dialect names its symbols and priorities first; this base adds the
		/// common comparisons and the operators that make a clause of a condition.
		/// </summary>
		protected virtual void AllocateOperatorsByType()
		{
			comparisonOperators.AddRange(new[] { "Equality", "NotEquality", "Greater", "GreaterOrEqual", "Lesser", "LesserOrEqual" });
			clauseOperators.AddRange(new[] { "Equality", "NotEquality", "Greater", "GreaterOrEqual", "Lesser", "LesserOrEqual",
				"Between", "NotBetween", "Like", "NotLike", "In", "NotIn", "Is", "IsNull", "IsNotNull" });
		}
	}
}
