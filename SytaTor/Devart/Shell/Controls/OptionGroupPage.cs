using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A page of the options dialog for an option group that no page of its own shows: the group's
	/// options in a property grid (OptionGroupView, as the group's controller shows them), edited on a copy that ApplyChanges keeps.
	/// </summary>
	public class OptionGroupPage : BaseOptionsControl
	{
		readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = true, Name = "grid" };
		readonly string groupId;

		public OptionGroupPage(string groupId)
		{
			this.groupId = groupId;
			Name = groupId;
			Controls.Add(grid);
		}

		public override void LoadToControls()
		{
			grid.SelectedObject = new OptionGroupView(ServiceManager.Options.StartEditGroup(groupId), null);
		}

		public override void ApplyChanges()
		{
			ServiceManager.Options.FinishEditGroup(groupId, true);
		}

		public override void DiscardChanges()
		{
			ServiceManager.Options.FinishEditGroup(groupId, false);
		}
	}
}
