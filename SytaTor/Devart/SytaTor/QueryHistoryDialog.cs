/*
 * Lists a query history newest first as one-line previews and shows the chosen statement in full
 * below. Replace or Append makes that statement the history's current state and reports which
 * action was picked; Cancel, or closing without a choice, reports Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// The statements of a document's query history, newest first, with the chosen one's text:
	/// Replace puts it in place of the document's text, Append after it.
	/// </summary>
	public class QueryHistoryDialog : SizeableDialog
	{
		readonly SqlQueryHistory history;
		readonly ListBox list = new ListBox { IntegralHeight = false };
		readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
		HistoryAction action = HistoryAction.Cancel;

		QueryHistoryDialog(SqlQueryHistory history)
		{
			this.history = history;
			Text = GlossaryRes.QueryHistory;
			LayoutInfo = Devart.Shell.Common.Utils.LayoutInfo.Right | Devart.Shell.Common.Utils.LayoutInfo.Down;
			ClientSize = new Size(560, 360);
			Button replace = new Button { Name = "btReplace", Text = GlossaryRes.ReplaceButton, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Button append = new Button { Name = "btAppend", Text = GlossaryRes.AppendButton, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			Button cancel = new Button { Name = "btCancel", Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			cancel.Location = new Point(ClientSize.Width - cancel.Width - 8, ClientSize.Height - cancel.Height - 8);
			append.Location = new Point(cancel.Left - append.Width - 8, cancel.Top);
			replace.Location = new Point(append.Left - replace.Width - 8, cancel.Top);
			list.Bounds = new Rectangle(8, 8, ClientSize.Width - 16, 140);
			list.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			text.Bounds = new Rectangle(8, list.Bottom + 8, ClientSize.Width - 16, cancel.Top - list.Bottom - 16);
			text.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			Controls.AddRange(new Control[] { list, text, replace, append, cancel });
			AcceptButton = replace;
			CancelButton = cancel;
			// Entries are added in reverse, so list index 0 is the last entry.
			for (int i = history.Entries.Count - 1; i >= 0; i--)
				list.Items.Add(history.Entries[i].GetSqlStatement().Trim().Replace(Environment.NewLine, " ").Replace('\n', ' '));
			list.SelectedIndexChanged += delegate { text.Text = Chosen.GetSqlStatement(); };
			list.DoubleClick += delegate { Choose(HistoryAction.Replace); };
			replace.Click += delegate { Choose(HistoryAction.Replace); };
			append.Click += delegate { Choose(HistoryAction.Append); };
			if (list.Items.Count > 0)
				list.SelectedIndex = 0;
		}

		int ChosenIndex
		{
			// Maps a row back to its entry: with 5 entries, list row 0 is entry 4 and row 4 is
			// entry 0.
			get { return history.Entries.Count - 1 - list.SelectedIndex; }
		}

		SqlQueryState Chosen
		{
			get { return history.Entries[ChosenIndex]; }
		}

		void Choose(HistoryAction chosen)
		{
			// With nothing selected the action stays Cancel; the buttons still close the dialog
			// with OK, and Show then returns Cancel.
			if (list.SelectedIndex < 0)
				return;
			action = chosen;
			// Setting the state before closing means the caller finds the chosen statement current
			// in the history.
			history.SetState(ChosenIndex);
			// Closes the modal dialog; the double-click path needs this, as it has no button
			// DialogResult.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Shows the history; the chosen statement becomes its current state.
		/// </summary>
		public static HistoryAction Show(ref SqlQueryHistory history)
		{
			using (QueryHistoryDialog dialog = new QueryHistoryDialog(history))
				return dialog.ShowDialog(ServiceManager.MainWindow) == DialogResult.OK ? dialog.action : HistoryAction.Cancel;
		}
	}
}
