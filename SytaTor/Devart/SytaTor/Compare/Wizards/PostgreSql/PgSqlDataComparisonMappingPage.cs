/*
 * Adds a schema-mapping button to the data comparison mapping page's toolbar and turns its clicks
 * into the MapOwners event. InitializeComponent inserts the button at position 4 in both the bar
 * manager's items and the toolbar links. DbxRootLocalize then replaces the default caption and
 * hint with resource text. EnableToolBarButton lets callers toggle the button by the CmdMapOwners
 * name.
 */
using System;
using Devart.Shell;
using DevExpress.XtraBars;
using Devart.Shell.Controls;
using Devart.Shell.Wizard;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;

namespace Devart.SytaTor.Compare.Wizards.PostgreSql
{
	public class PgSqlDataComparisonMappingPage : DataComparisonMappingPage
	{
		private BarButtonItem biMapOwners;
		private System.ComponentModel.IContainer components;

		public PgSqlDataComparisonMappingPage(IWizard wizard)
			: base(wizard)
		{
			InitializeComponent();
			DbxRootLocalize();
			// Marks the link at index 2 as the start of a group, which draws a separator before
			// it.
			ToolBar.LinksPersistInfo[2].BeginGroup = true;
			biMapOwners.ImageIndex = ServiceManager.Images.GetImageIndex(CommonBitmaps.MapSchemas);
		}

		private void biMapOwners_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (MapOwners != null)
				MapOwners(this, EventArgs.Empty);
		}

		public static string CmdMapOwners = "biMapOwners";
		public event EventHandler MapOwners;

		public override void EnableToolBarButton(string buttonName, bool enabled)
		{
			if (buttonName == CmdMapOwners)
				biMapOwners.Enabled = enabled;
			else
				base.EnableToolBarButton(buttonName, enabled);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.biMapOwners = new BarButtonItem();

			this.SuspendLayout();
			// 
			// biMapOwners
			//
			this.biMapOwners.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			this.biMapOwners.Name = "biMapOwners";
			this.biMapOwners.ItemClick += new ItemClickEventHandler(biMapOwners_ItemClick);
			this.biMapOwners.Caption = "Map &Schemas...";
			this.biMapOwners.Hint = "Show Schema Mapping Dialog";
			// 
			// SqlDataComparerConnectionsPage
			// 
			this.BarManager.Items.Insert(4, this.biMapOwners);
			this.ToolBar.LinksPersistInfo.Insert(4, new LinkPersistInfo(this.biMapOwners));

			this.Name = "SqlDataComparerConnectionsPage";
			this.ResumeLayout(false);
		}

		private void DbxRootLocalize()
		{			
			biMapOwners.Caption = PgSqlCompareRes.PgSqlDataComparisonMappingPage_biMapOwners_Caption;
			biMapOwners.Hint = PgSqlCompareRes.PgSqlDataComparisonMappingPage_biMapOwners_Hint;
		}
	}
}
