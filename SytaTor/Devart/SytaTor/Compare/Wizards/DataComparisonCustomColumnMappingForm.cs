using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Maps the columns of a compared table by hand: per source column, the target column it is
	/// compared with, or none. The key columns stay as mapped.
	/// </summary>
	public class DataComparisonCustomColumnMappingForm : SizeableDialog
	{
		readonly IIocContainer container;
		// Its own BindingContext: Mono's combo box cell asks for it as an edit begins, and one the
		// form makes only then rebinds the grid, which ends the edit before the list is shown.
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BindingContext = new BindingContext() };
		DataComparisonObject comparisonObject;

		public DataComparisonCustomColumnMappingForm(IIocContainer container)
		{
			this.container = container;
			Text = "Column Mapping";
			ClientSize = new Size(460, 320);
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK }, cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(grid);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void Initialize(DataComparisonObject comparisonObject)
		{
			this.comparisonObject = comparisonObject;
			DataGridViewComboBoxColumn targets = new DataGridViewComboBoxColumn { HeaderText = "Target column" };
			targets.Items.Add(string.Empty);
			targets.Items.AddRange(comparisonObject.Target.Columns.Select(c => (object)c.Name).ToArray());
			grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Source column", ReadOnly = true });
			grid.Columns.Add(targets);
			foreach (IDbColumn column in comparisonObject.Source.Columns)
			{
				ColumnComparisonObject pair = comparisonObject.CompareColumns.FirstOrDefault(c => c.Source.Name == column.Name);
				int row = grid.Rows.Add(column.Name, pair != null ? pair.Target.Name : string.Empty);
				grid.Rows[row].ReadOnly = comparisonObject.KeyColumns.Contains(pair);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				ColumnComparisonObject[] keys = comparisonObject.KeyColumns.ToArray();
				comparisonObject.CompareColumns.Clear();
				foreach (ColumnComparisonObject key in keys)
					comparisonObject.CompareColumns.Add(key);
				foreach (DataGridViewRow row in grid.Rows)
				{
					string sourceName = (string)row.Cells[0].Value, targetName = (string)row.Cells[1].Value;
					if (string.IsNullOrEmpty(targetName) || keys.Any(k => k.Source.Name == sourceName))
						continue;
					ColumnComparisonObject pair = container.Resolve<ColumnComparisonObject>();
					pair.Source = comparisonObject.Source.Columns.First(c => c.Name == sourceName);
					pair.Target = comparisonObject.Target.Columns.First(c => c.Name == targetName);
					comparisonObject.CompareColumns.Add(pair);
				}
			}
			base.OnFormClosed(e);
		}
	}
}
