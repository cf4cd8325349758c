using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A place in code that a rename changes, as a rename engine finds it: where it stands and the
	/// line it stands in (HighlightNodeVC draws the line with the place highlighted).
	/// </summary>
	public interface IRefactorItem
	{
		RefactorAddress Address { get; }

		string MatchTextLine { get; }
	}

	/// <summary>
	/// A refactor item in a dependent object's code (ObjectRefactorItemComparer orders them).
	/// </summary>
	public interface IDbObjectRefactorItem : IRefactorItem
	{
		DbObjects.DbObject DependentObject { get; }
	}

	/// <summary>
	/// Where a refactor item stands in its object's code.
	/// </summary>
	public sealed class RefactorAddress
	{
		public RefactorAddress(TextSpan textSpan)
		{
			TextSpan = textSpan;
		}

		public TextSpan TextSpan { get; private set; }
	}
}
