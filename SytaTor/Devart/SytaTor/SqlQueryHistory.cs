using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The statements a new or virtual SQL document has run, oldest first, and the text now in its
	/// editor (the initial text). Previous and Next step through them; the current state is the
	/// entry stepped to, or the initial text once the user edits it.
	/// </summary>
	public class SqlQueryHistory
	{
		readonly List<SqlQueryState> entries = new List<SqlQueryState>();
		SqlQueryState initial = new SqlQueryState(string.Empty, null);
		int position;

		public IList<SqlQueryState> Entries
		{
			get { return entries; }
		}

		public string GetInitialText()
		{
			return initial.GetSqlStatement();
		}

		/// <summary>
		/// The editor's text changed: it becomes the current state.
		/// </summary>
		public void SetInitialText(string text)
		{
			initial = new SqlQueryState(text, initial.GetParameters());
			position = entries.Count;
		}

		public SqlQueryState GetState()
		{
			return position < entries.Count ? entries[position] : initial;
		}

		/// <summary>
		/// Makes an entry the current state (the history dialog's choice).
		/// </summary>
		public void SetState(int index)
		{
			position = index;
		}

		/// <summary>
		/// After a run (modified) the current statement and copies of its parameters become the
		/// newest entry unless they repeat it; otherwise only the parameters are kept with the
		/// current text.
		/// </summary>
		public void UpdateState(bool modified, IDataParameterCollection parameters)
		{
			ArrayList copies = null;
			if (parameters != null && parameters.Count > 0)
			{
				copies = new ArrayList();
				foreach (object parameter in parameters)
					copies.Add(parameter is ICloneable ? ((ICloneable)parameter).Clone() : parameter);
			}
			Keep(modified, copies);
		}

		/// <summary>
		/// The document was saved: its statement is kept like one that ran.
		/// </summary>
		public void OnPersist()
		{
			Keep(true, GetState().GetParameters());
		}

		void Keep(bool modified, IList parameters)
		{
			string sql = GetState().GetSqlStatement();
			initial = new SqlQueryState(sql, parameters);
			if (modified && !string.IsNullOrEmpty(sql))
			{
				// A repeat of the newest entry replaces it, so it keeps the latest parameters.
				if (entries.Count > 0 && entries[entries.Count - 1].GetSqlStatement() == sql)
					entries.RemoveAt(entries.Count - 1);
				entries.Add(initial);
				position = entries.Count - 1;
			}
			else
				position = entries.Count;
		}

		public bool IsEmpty()
		{
			return entries.Count == 0;
		}

		public bool CanGetPrevValue()
		{
			return position > 0;
		}

		public SqlQueryState GetPrevValue()
		{
			position--;
			return GetState();
		}

		/// <summary>
		/// Next reaches the newer entries, then the initial text when it is not the newest entry.
		/// </summary>
		public bool CanGetNextValue()
		{
			return position < entries.Count - 1 ||
				position == entries.Count - 1 && initial.GetSqlStatement() != entries[position].GetSqlStatement();
		}

		public SqlQueryState GetNextValue()
		{
			position++;
			return GetState();
		}
	}
}
