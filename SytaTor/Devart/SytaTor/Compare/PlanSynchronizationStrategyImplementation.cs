using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Keeps each statement and comment (as an SQL comment) in the plan; a new run starts an
	/// empty plan, a failed run leaves none.
	/// </summary>
	public class PlanSynchronizationStrategyImplementation : DataPlanSynchronizationStrategy
	{
		public PlanSynchronizationStrategyImplementation(IIocContainer container)
			: base(container)
		{
		}

		public override void Begin()
		{
			Plan.Clear();
		}

		public override void End(bool success)
		{
			if (!success)
				Plan.Clear();
		}

		public override void WriteComment(string text)
		{
			Plan.Add("-- " + text);
		}

		public override void WriteStatement(string statement, bool ignoreErrors)
		{
			Plan.Add(statement);
		}
	}
}
