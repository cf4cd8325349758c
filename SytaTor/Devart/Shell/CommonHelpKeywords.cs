using System.Collections;

namespace Devart.Shell
{
	/// <summary>
	/// Help topics of the common option pages.
	/// </summary>
	public static class CommonHelpKeywords
	{
		public const string OptionsEnvironment = "Devart.Shell.OptionsEnvironment";
		public const string OptionsEnvironmentOutput = "Devart.Shell.OptionsEnvironmentOutput";
		public const string OptionsTextEditorAdvanced = "Devart.Shell.OptionsTextEditorAdvanced";

		static readonly Hashtable topics = new Hashtable();

		/// <summary>
		/// Adds a module's help keywords with their topic numbers.
		/// </summary>
		public static void AddKeywordTable(Hashtable table)
		{
			foreach (DictionaryEntry entry in table)
				topics[entry.Key] = entry.Value;
		}

		/// <summary>
		/// The topic number of a keyword, or 0.
		/// </summary>
		public static int GetTopicId(string keyword)
		{
			return keyword != null && topics[keyword] is int ? (int)topics[keyword] : 0;
		}
	}
}
