using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.Shell.Studio;
using Devart.Shell.Utils;

namespace Devart.Shell
{
	/// <summary>
	/// The Properties tool window: the properties of the connection selected in the Database
	/// Explorer, shown each time the command shows the window. View > Properties Window shows it.
	/// </summary>
	public class PropertyWindow : ToolWindowControl
	{
		static readonly System.Guid WindowId = new System.Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C21}");
		readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

		public PropertyWindow()
		{
			Text = SR.PropertyWindowCaption;
			Controls.Add(grid);
		}

		void ShowSelected()
		{
			IExplorerService explorer = ServiceManager.GetService<IExplorerService>();
			grid.SelectedObject = explorer == null ? null : explorer.CurrentConnection;
		}

		/// <summary>
		/// Adds View > Properties Window and the window it shows.
		/// </summary>
		public static void SetupUI()
		{
			((StudioShell)ServiceManager.Shell).RegisterObjectWithGuid(WindowId, () => new PropertyWindow());
			ServiceManager.Commands.AddCommand("ShowProperties", "Standard", "View", SR.PropertyWindowCmdText, SR.PropertyWindowCaption, -1);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ShowProperties", "Standard", "CRViewMenu", 1020);
			CommandTargetHelper target = new CommandTargetHelper();
			target.RegisterCommandHandlers("ShowProperties", "Standard", delegate
			{
				IToolWindow window = ServiceManager.Windows.FindToolWindow(WindowId);
				window.Activate();
				((PropertyWindow)window.HostedControl).ShowSelected();
			}, null);
			((IFilterCommands)ServiceManager.Commands).AddCommandsFilter(target);
		}
	}
}
