using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The list of a comparison's objects in a comparison document, one row each with the
	/// columns a derived control gives; the user selects one, and a right click asks for the
	/// document's popup (PopupRequested).
	/// </summary>
	public abstract class ComparisonControl<T> : UserControl where T : class
	{
		protected readonly DataGridView grid = new DataGridView
		{
			Dock = DockStyle.Fill,
			ReadOnly = true,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect,
			MultiSelect = false,
			RowHeadersVisible = false,
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
		};
		IList<T> objects = new List<T>();

		protected ComparisonControl()
		{
			foreach (string caption in ColumnCaptions)
				grid.Columns.Add(caption, caption);
			grid.SelectionChanged += delegate
			{
				if (SelectedObjectChanged != null)
					SelectedObjectChanged(this, EventArgs.Empty);
			};
			// A right click selects the row under the mouse and asks for the document's popup.
			grid.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (e.Button != MouseButtons.Right)
					return;
				DataGridView.HitTestInfo hit = grid.HitTest(e.X, e.Y);
				if (hit.RowIndex >= 0)
					grid.Rows[hit.RowIndex].Selected = true;
				if (PopupRequested != null)
					PopupRequested(this, e);
			};
			Controls.Add(grid);
		}

		protected abstract string[] ColumnCaptions { get; }

		protected abstract object[] GetCells(T comparisonObject);

		/// <summary>
		/// An object left out of the synchronization is shown grey.
		/// </summary>
		protected virtual bool IsExcluded(T comparisonObject)
		{
			return false;
		}

		/// <summary>
		/// The objects shown; setting them fills the list and selects the first.
		/// </summary>
		public IList<T> Objects
		{
			get { return objects; }
			set
			{
				objects = value ?? new List<T>();
				grid.Rows.Clear();
				foreach (T comparisonObject in objects)
				{
					DataGridViewRow row = grid.Rows[grid.Rows.Add(GetCells(comparisonObject))];
					row.Tag = comparisonObject;
					if (IsExcluded(comparisonObject))
						row.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.GrayText;
				}
			}
		}

		public T SelectedObject
		{
			get { return grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Tag as T).FirstOrDefault(); }
		}

		public event EventHandler SelectedObjectChanged;

		public event MouseEventHandler PopupRequested;
	}
}
