/*
 * Supplies data views: creating the service registers a DataViewControl factory under WindowId
 * when the shell is a StudioShell, CreateDataView always makes a fresh control, and
 * DefaultDataView reads the control hosted by the tool window found by that id.
 */
using System;
using Devart.Shell;
using Devart.Shell.Studio;

namespace Devart.SytaTor
{
	internal sealed class DataViewService : IDataViewService
	{
		internal static readonly Guid WindowId = new Guid("{B0D3D6C9-8E43-4C63-9B2F-0B1B3B5A1C40}");

		public DataViewService()
		{
			StudioShell shell = ServiceManager.Shell as StudioShell;
			if (shell != null)
				shell.RegisterObjectWithGuid(WindowId, () => new DataViewControl());
		}

		public IDataView CreateDataView()
		{
			return new DataViewControl();
		}

		public IDataView DefaultDataView
		{
			get { return Window == null ? null : (IDataView)Window.HostedControl; }
		}

		public IToolWindow Window
		{
			get { return ServiceManager.Windows.FindToolWindow(WindowId); }
		}
	}
}
