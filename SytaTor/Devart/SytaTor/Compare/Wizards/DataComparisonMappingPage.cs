using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using DevExpress.XtraBars;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The mapping page of the data comparison wizard: each source table with the target table
	/// it is mapped to and its key columns; the user unchecks the tables not to compare. The
	/// toolbar checks or unchecks all, maps again by default, and describes the sides again.
	/// </summary>
	public class DataComparisonMappingPage : DatabaseComparisonMappingPage
	{
		public const string CmdCheckAll = "biCheckAll", CmdUncheckAll = "biUncheckAll", CmdRestoreMapping = "biRestoreMapping", CmdRefresh = "biRefresh";
		DataComparisonMappingPageController controller;

		public DataComparisonMappingPage(IWizard wizard)
			: base(wizard)
		{
			grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Included", HeaderText = string.Empty, FillWeight = 15 });
			foreach (string caption in new[] { CompareSR.ComparisonSource, CompareSR.ComparisonTarget, CompareSR.ComparisonKeyColumnToolTip })
				grid.Columns.Add(caption, caption);
			for (int i = 1; i < grid.Columns.Count; i++)
				grid.Columns[i].ReadOnly = true;
			AddButton(CmdCheckAll, CompareSR.FilterSelectedCmdText, delegate { Check(true); });
			AddButton(CmdUncheckAll, CompareSR.FilterUnSelectedCmdText, delegate { Check(false); });
			AddButton(CmdRestoreMapping, CompareSR.DataComparisonMappingPage_RestoreDefaultMapping, delegate { controller.StartMapping(true, ResetMapType.Mapping); });
			AddButton(CmdRefresh, CompareSR.RefreshCmdText, delegate { controller.StartMapping(true, ResetMapType.Full); });
		}

		void AddButton(string name, string caption, ItemClickEventHandler click)
		{
			BarButtonItem item = new BarButtonItem { Name = name, Caption = caption, PaintStyle = BarItemPaintStyle.Caption };
			item.ItemClick += click;
			BarManager.Items.Add(item);
			ToolBar.LinksPersistInfo.Add(new LinkPersistInfo(item));
		}

		void Check(bool included)
		{
			foreach (DataGridViewRow row in grid.Rows)
				row.Cells[0].Value = included;
		}

		DataComparisonWizard ComparisonWizard
		{
			get { return (DataComparisonWizard)Wizard; }
		}

		/// <summary>
		/// Maps the sides when first shown and whenever they or the mapping options changed.
		/// </summary>
		protected override void LoadStateInternal(bool reload)
		{
			if (controller == null)
			{
				controller = ComparisonWizard.Container.Resolve<DataComparisonMappingPageController>();
				controller.Initialize(ComparisonWizard, this, ComparisonWizard.Controller.Comparison, ServiceManager.Messages);
			}
			if (!reload || (ComparisonWizard.Controller.CompareOperations & CompareOperationType.ReloadDataDefinitions) != 0)
				controller.StartMapping(reload, ResetMapType.None);
		}

		public override void ShowMapping(DataComparison comparison)
		{
			grid.Rows.Clear();
			foreach (DataComparisonObject mapped in comparison.Result.ComparisonObjects.Concat(comparison.ExcludedObjects))
			{
				int row = grid.Rows.Add(!comparison.ExcludedObjects.Contains(mapped), TableName(mapped.Source), TableName(mapped.Target), string.Join(", ", mapped.KeyColumns.Select(c => c.Source.Name)));
				grid.Rows[row].Tag = mapped;
			}
			CanContinue = grid.Rows.Count > 0;
		}

		static string TableName(IDbTable table)
		{
			return table == null ? null : table.Owner + "." + table.Name;
		}

		/// <summary>
		/// The tables unchecked are left out of the comparison.
		/// </summary>
		public override void SaveState()
		{
			foreach (DataGridViewRow row in grid.Rows)
				ComparisonWizard.Controller.Comparison.Exclude((DataComparisonObject)row.Tag, !true.Equals(row.Cells[0].Value));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && controller != null)
				controller.Dispose();
			base.Dispose(disposing);
		}
	}
}
