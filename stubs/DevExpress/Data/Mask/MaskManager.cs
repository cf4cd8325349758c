// Stand-in for DevExpress.Data.Mask (DevExpress WinForms), written from the program's callers:
// decides which texts an editor with an input mask accepts.
using System.Text.RegularExpressions;

namespace DevExpress.Data.Mask
{
	public class MaskManager
	{
		/// <summary>True when the editor may hold this text. Without a mask every text is accepted.</summary>
		public virtual bool IsMatch(string text)
		{
			return true;
		}
	}

	/// <summary>Accepts an empty text or one that the regular expression matches as a whole.</summary>
	public class RegExpMaskManager : MaskManager
	{
		readonly Regex regex;

		public RegExpMaskManager(string mask)
		{
			regex = new Regex("^(?:" + mask + ")$");
		}

		public override bool IsMatch(string text)
		{
			return string.IsNullOrEmpty(text) || regex.IsMatch(text);
		}
	}
}
