/*
 * Shows the error list service's errors as list rows and keeps them in step with the service's
 * Changed event. It fills itself once on construction and unsubscribes when disposed.
 */
using System.Windows.Forms;
using Devart.Shell.Controls;

namespace Devart.Shell
{
	/// <summary>
	/// The Error List tool window: one row per error (description, file, line, column); a
	/// double-click goes to the error in its document.
	/// </summary>
	public class ErrorListWindow : ToolWindowControl
	{
		readonly ListView list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, Dock = DockStyle.Fill };

		public ErrorListWindow()
		{
			Text = SR.ErrorListWindowCaption;
			list.Columns.Add(string.Empty, 70);
			list.Columns.Add(SR.ErrorListDescription, 500);
			list.Columns.Add(SR.ErrorListFile, 200);
			list.Columns.Add(SR.ErrorListLine, 50);
			list.Columns.Add(SR.ErrorListColumn, 50);
			// Each row's Tag is its IError, which both activation and reselection read back.
			list.ItemActivate += delegate { if (list.SelectedItems.Count > 0) Navigate((IError)list.SelectedItems[0].Tag); };
			Controls.Add(list);
			ErrorListService errors = (ErrorListService)ServiceManager.ErrorList;
			errors.Changed += OnChanged;
			// Passing null forces a full rebuild, so errors that existed before the window opened
			// are shown.
			OnChanged(null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				((ErrorListService)ServiceManager.ErrorList).Changed -= OnChanged;
			base.Dispose(disposing);
		}

		void OnChanged(IError selected)
		{
			IErrorListService errors = ServiceManager.ErrorList;
			// A null argument rebuilds every row. A non-null one keeps the rows and only moves the
			// selection to the row whose Tag is that error.
			if (selected == null)
			{
				list.BeginUpdate();
				list.Items.Clear();
				for (int i = 0; i < errors.Count; i++)
				{
					IError error = errors[i];
					list.Items.Add(new ListViewItem(new[] { error.Category.ToString(), error.Description, error.Moniker,
						error.Line > 0 ? error.Line.ToString() : string.Empty, error.Column > 0 ? error.Column.ToString() : string.Empty }) { Tag = error });
				}
				list.EndUpdate();
			}
			foreach (ListViewItem item in list.Items)
				item.Selected = item.Tag == selected;
		}

		static void Navigate(IError error)
		{
			try
			{
				// The error's provider navigates if there is one. Otherwise the moniker is opened
				// in the "Text" editor, and with neither nothing happens.
				if (error.ErrorProvider != null)
					error.ErrorProvider.NavigateToError(error);
				else if (!string.IsNullOrEmpty(error.Moniker))
					ServiceManager.UIShell.OpenEditor(error.Moniker, "Text", error.EditorFactoryId, null, null);
			}
			catch (System.Exception ex)
			{
				// Failures go to the shell's exception handler instead of escaping the activation
				// event.
				ServiceManager.HandleException(null, ex);
			}
		}
	}
}
