using System.Linq;
using System.Windows.Forms;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schemas of a data comparison: each source schema with the target schema it is
	/// mapped to (none: its tables are not compared), chosen from the target's schemas.
	/// </summary>
	public class DataMappingOwnersControl : UserControl
	{
		// Its own BindingContext: Mono's combo box cell asks for it as an edit begins, and one the
		// form makes only then rebinds the grid, which ends the edit before the list is shown.
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BindingContext = new BindingContext() };
		readonly DataGridViewComboBoxColumn targetColumn = new DataGridViewComboBoxColumn { HeaderText = CompareSR.ComparisonTarget };
		readonly bool sourceToTarget;

		public DataMappingOwnersControl(bool sourceToTarget)
		{
			this.sourceToTarget = sourceToTarget;
			grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = CompareSR.ComparisonSource, ReadOnly = true });
			grid.Columns.Add(targetColumn);
			Controls.Add(grid);
		}

		public void Show(ISchemaMapping mapping)
		{
			targetColumn.Items.Clear();
			targetColumn.Items.Add(string.Empty);
			targetColumn.Items.AddRange(mapping.MappingData.TargetSchemas.Cast<object>().ToArray());
			grid.Rows.Clear();
			foreach (string source in mapping.MappingData.SourceSchemas)
			{
				var mapped = mapping.MappingData.SchemasMap.ContainsKey(source) ? mapping.MappingData.SchemasMap[source] : null;
				grid.Rows.Add(source, mapped != null && mapped.Count > 0 ? mapped[0].TargetSchema : string.Empty);
			}
		}

		/// <summary>
		/// Gives the mapping the schemas the user changed.
		/// </summary>
		public void Apply(ISchemaMapping mapping)
		{
			grid.EndEdit();
			foreach (DataGridViewRow row in grid.Rows)
			{
				string source = (string)row.Cells[0].Value, target = row.Cells[1].Value as string;
				var mapped = mapping.MappingData.SchemasMap.ContainsKey(source) ? mapping.MappingData.SchemasMap[source] : null;
				string current = mapped != null && mapped.Count > 0 ? mapped[0].TargetSchema : string.Empty;
				if (current != (target ?? string.Empty))
					mapping.MapSchema(source, string.IsNullOrEmpty(target) ? null : target);
			}
		}
	}
}
