// Stand-in for LicenseCore (the maker's licensing runtime, which no part holds and no registry
// serves), written from the program's callers: the state of a licence the runtime loaded. This
// stand-in holds no licence and grants none: it is never licensed, it is a trial with no days,
// no level, no owner and no properties.
using System.Collections;

namespace LicenseCore
{
	public class LicenseState
	{
		readonly SortedList properties = new SortedList();

		public bool Licensed
		{
			get { return false; }
		}

		public string Edition
		{
			get { return null; }
		}

		/// <summary>
		/// Loads the licence; there is none to load.
		/// </summary>
		public void Load()
		{
			properties.Clear();
		}

		public bool IsTrial()
		{
			return true;
		}

		public int GetEvaluationDays()
		{
			return 0;
		}

		public int GetLevel()
		{
			return 0;
		}

		public bool HasOwner()
		{
			return false;
		}

		public string GetMachineId()
		{
			return string.Empty;
		}

		public SortedList GetProperties()
		{
			return properties;
		}
	}
}
