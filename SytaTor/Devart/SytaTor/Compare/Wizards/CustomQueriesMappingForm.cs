/*
 * Defines a pair of custom source and target queries to be compared like a table. When OK closes
 * the dialog, both query texts are described on their own side's connection. Their columns are
 * paired by name, the typed key columns are taken from those pairs, and the result becomes
 * ComparisonObject and is added to the comparison's result. Initialize must run before the dialog
 * closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Maps a source query to a target query to compare their rows like a table's: OK describes
	/// both on their servers (DbCustomQueryDescriber), pairs their columns by name, takes the key
	/// columns named and adds the pair to the comparison.
	/// </summary>
	public class CustomQueriesMappingForm : SizeableDialog
	{
		readonly IIocContainer container;
		/// <summary>
		/// The name text, "Query" by default, is given to the describer as the name of both
		/// queries.
		/// </summary>
		readonly TextBox name = new TextBox { Dock = DockStyle.Fill, Text = "Query" }, keys = new TextBox { Dock = DockStyle.Fill };
		readonly CustomQueryEditControl source = new CustomQueryEditControl { Dock = DockStyle.Fill }, target = new CustomQueryEditControl { Dock = DockStyle.Fill };
		DataComparison comparison;

		public CustomQueriesMappingForm(IIocContainer container)
		{
			this.container = container;
			Text = "Custom Queries";
			ClientSize = new Size(520, 420);
			TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			// With two columns, the controls fill the grid row by row, a label then its editor, so
			// the four row styles below apply to name, keys, source and target.
			panel.Controls.AddRange(new Control[] { new Label { Text = "Name", AutoSize = true }, name, new Label { Text = "Key columns", AutoSize = true }, keys,
				new Label { Text = "Source query", AutoSize = true }, source, new Label { Text = "Target query", AutoSize = true }, target });
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			Button ok = new Button { Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK }, cancel = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(panel);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void Initialize(DataComparison comparison)
		{
			this.comparison = comparison;
		}

		public DataComparisonObject ComparisonObject { get; private set; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The work happens while the dialog closes. Any failure shows its message and cancels
			// the close, so the input stays and ComparisonObject is not added.
			if (DialogResult == DialogResult.OK)
			{
				try
				{
					ComparisonObject = Map(Describe(comparison.SourceProvider, source.QueryText), Describe(comparison.TargetProvider, target.QueryText),
						keys.Text.Split(',').Select(k => k.Trim()).Where(k => k.Length > 0).ToList());
					comparison.Result.ComparisonObjects.Add(ComparisonObject);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
			}
			base.OnFormClosing(e);
		}

		DbCustomQuery Describe(IMetadataProvider provider, string text)
		{
			// A provider that is not a DatabaseMetadataProvider throws here; the exception reaches
			// the message box in OnFormClosing.
			DatabaseMetadataProvider metadata = (DatabaseMetadataProvider)provider;
			// The connection is locked for the provider's schema and unlocked in finally, even
			// when describing throws.
			IDbConnection connection = metadata.ConnectionSupport.LockIDbConnection(metadata.SchemaName);
			try
			{
				return container.Resolve<DbCustomQueryDescriber>().Describe(name.Text, text, metadata.ConnectionSupport, connection);
			}
			finally
			{
				metadata.ConnectionSupport.UnlockIDbConnection(connection, false);
			}
		}

		DataComparisonObject Map(DbCustomQuery sourceQuery, DbCustomQuery targetQuery, IList<string> keyNames)
		{
			DataComparisonObject result = container.Resolve<DataComparisonObject>();
			result.Source = sourceQuery;
			result.Target = targetQuery;
			List<ColumnComparisonObject> columns = new List<ColumnComparisonObject>();
			// Pairs keep the order of the source columns and match by exact, case-sensitive name.
			// Columns found on only one side are dropped.
			foreach (IDbColumn column in sourceQuery.Columns)
			{
				IDbColumn other = targetQuery.Columns.FirstOrDefault(c => c.Name == column.Name);
				if (other == null)
					continue;
				ColumnComparisonObject pair = container.Resolve<ColumnComparisonObject>();
				pair.Source = column;
				pair.Target = other;
				columns.Add(pair);
			}
			foreach (string key in keyNames)
			{
				// A key must name a paired column by its source name. Otherwise the exception
				// aborts the mapping and keeps the dialog open.
				ColumnComparisonObject keyColumn = columns.FirstOrDefault(c => c.Source.Name == key);
				if (keyColumn == null)
					throw new InvalidOperationException(string.Format("The key column {0} is not in both queries.", key));
				result.KeyColumns.Add(keyColumn);
			}
			// Keys come first, in the typed order, then the other pairs in source order. Example:
			// source columns a, b, c and key "c" give c, a, b.
			foreach (ColumnComparisonObject column in result.KeyColumns.Concat(columns.Except(result.KeyColumns)))
				result.CompareColumns.Add(column);
			return result;
		}
	}
}
