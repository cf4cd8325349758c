using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// A place in code that a rename changes, as a rename engine finds it: where it stands, the line
	/// it stands in, its original text and the new one, whether it is renamed, and its marker in
	/// the preview (HighlightNodeVC draws the line with the place highlighted).
	/// </summary>
	public interface IRefactorItem
	{
		RefactorAddress Address { get; }

		string MatchTextLine { get; }

		string OriginalText { get; set; }

		string RenameWithText { get; }

		bool PerformRenaming { get; set; }

		ITextMarker TextMarker { get; set; }
	}

	/// <summary>
	/// A refactor item in the code of a dependent object, or the renamed object's own name
	/// (ObjectRefactorItemComparer orders them).
	/// </summary>
	public interface IDbObjectRefactorItem : IRefactorItem
	{
		DbObjects.DbObject DependentObject { get; }

		/// <summary>
		/// The code of the dependent object.
		/// </summary>
		string DependentObjectText { get; }

		DbObjects.DbObject RenamingOriginalObject { get; }

		/// <summary>
		/// The new name as the user typed it.
		/// </summary>
		string RenameWithNotValidatedText { get; }
	}

	/// <summary>
	/// The rename of one object: the item of its own name, the items of the same name beside it,
	/// and the items in the code of the objects that depend on it.
	/// </summary>
	public interface IDbObjectRefactorEntry
	{
		IDbObjectRefactorItem MainItem { get; }

		IList<IDbObjectRefactorItem> Siblings { get; }

		IList<IDbObjectRefactorItem> Dependencies { get; }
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
