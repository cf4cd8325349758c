/*
 * A dialog that edits the WHERE filters of one compared table, one for the source and one for the
 * target. When OK closes it, each non-blank filter is checked on its own side's connection, and
 * both are stored trimmed only if both pass. Initialize must supply the comparison and the table
 * pair before the dialog is shown.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Edits the WHERE filters of a compared table; OK checks each on its side's server
	/// (WhereExpressionValidator) and keeps them only when the server accepts them.
	/// </summary>
	public class FilterForm : SizeableDialog
	{
		readonly IIocContainer container;
		readonly TextBox source = new TextBox { Dock = DockStyle.Fill, Multiline = true }, target = new TextBox { Dock = DockStyle.Fill, Multiline = true };
		DataComparison comparison;
		DataComparisonObject comparisonObject;

		public FilterForm(IIocContainer container)
		{
			this.container = container;
			Text = "Filter";
			ClientSize = new Size(460, 280);
			// Four rows, each holding a single control: a label over its text box for each side.
			// The text boxes share the spare height equally.
			TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 4 };
			panel.Controls.AddRange(new Control[] { new Label { Text = "Source WHERE", AutoSize = true }, source, new Label { Text = "Target WHERE", AutoSize = true }, target });
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK }, cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(panel);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void Initialize(DataComparison comparison, DataComparisonObject comparisonObject)
		{
			this.comparison = comparison;
			this.comparisonObject = comparisonObject;
			// The boxes open on the filters already stored for the table pair.
			source.Text = comparisonObject.SourceFilter;
			target.Text = comparisonObject.TargetFilter;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// The target is checked only when the source passes, so only the first error is
				// shown.
				string error = Validate(comparison.SourceProvider, comparisonObject.Source, source.Text) ?? Validate(comparison.TargetProvider, comparisonObject.Target, target.Text);
				if (error != null)
				{
					MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Cancelling the close keeps the dialog and its text, and the stored filters
					// stay unchanged.
					e.Cancel = true;
				}
				else
				{
					// Stored only after both filters pass. A blank box stores an empty string.
					comparisonObject.SourceFilter = source.Text.Trim();
					comparisonObject.TargetFilter = target.Text.Trim();
				}
			}
			base.OnFormClosing(e);
		}

		string Validate(IMetadataProvider provider, IDbTable table, string filter)
		{
			// A blank filter is not sent to the server and counts as valid.
			if (string.IsNullOrWhiteSpace(filter))
				return null;
			DatabaseMetadataProvider metadata = (DatabaseMetadataProvider)provider;
			// The side's connection is locked for its schema and unlocked in finally, even when
			// validation throws.
			IDbConnection connection = metadata.ConnectionSupport.LockIDbConnection(metadata.SchemaName);
			try
			{
				// The validator gets the table's full name and the filter. Null means success, and
				// any string is the error shown.
				return container.Resolve<WhereExpressionValidator>().Validate(connection, table.Model.ModelName.ValidFullName, filter);
			}
			finally
			{
				metadata.ConnectionSupport.UnlockIDbConnection(connection, false);
			}
		}
	}
}
