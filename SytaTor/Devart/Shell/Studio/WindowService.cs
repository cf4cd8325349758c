/*
 * Keeps the main window's tool windows in a cache keyed by id and makes each one on its first
 * request: first from the shell's registered factories, otherwise from the first loaded module
 * that returns a Control for the id. Document windows are stored on their document, not here. Both
 * kinds raise WindowCreated once, when made. The active window is read from the Tag of the
 * selected tab of the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// The main window's windows: tool windows by id, made on first request from the shell's
	/// registered objects or the modules.
	/// </summary>
	internal sealed class WindowService : IWindowService
	{
		readonly StudioShell shell;
		/// <summary>
		/// This class never removes an entry, so a hidden tool window keeps its control and tab
		/// page for later shows.
		/// </summary>
		readonly Dictionary<Guid, ToolWindow> toolWindows = new Dictionary<Guid, ToolWindow>();

		public WindowService(StudioShell shell)
		{
			this.shell = shell;
		}

		public IWin32Window DialogOwner
		{
			get { return shell.MainForm; }
		}

		public IToolWindow FindToolWindow(Guid id)
		{
			ToolWindow window;
			if (toolWindows.TryGetValue(id, out window))
				return window;
			Func<object> create = shell.FindObjectWithGuid(id);
			if (create == null)
				foreach (IModule module in ServiceManager.Modules.LoadedModules)
				{
					// Unlike the shell's factories, which run on first show, a module's control is
					// made here at once.
					Control control = module.CreateToolWindowControl(id) as Control;
					if (control != null)
					{
						create = () => control;
						break;
					}
				}
			if (create == null)
				return null;
			// Needs the main window to exist; before Run makes it, this step fails.
			ToolWindow created = toolWindows[id] = new ToolWindow(id, create, shell.MainForm.DocumentTabs);
			OnWindowCreated(created);
			return created;
		}

		public void ShowWindowThreadSafe(IWindow window, bool activate)
		{
			if (window == null)
				return;
			// On another thread the call is posted to the UI thread and returns before the window
			// shows.
			if (shell.MainForm.InvokeRequired)
				shell.MainForm.BeginInvoke(new Action<IWindow, bool>(ShowWindowThreadSafe), window, activate);
			else if (activate || !(window is IToolWindow))
				window.Activate();
			else
				((IToolWindow)window).ShowNoActivate();
		}

		/// <summary>
		/// The windows have the plain Windows Forms look; a control keeps the font it was laid out
		/// for, so there is nothing to change.
		/// </summary>
		public void AdjustControlsStyle(Control control)
		{
		}

		public IDocumentWindow CreateDocumentWindow(IDocument document)
		{
			if (document == null)
				return null;
			IDocumentWindow window = document.Window;
			// A document that already has a window is only activated, so it is added to the open
			// documents just once.
			if (window == null)
			{
				Document shown = (Document)document;
				shown.Window = window = new DocumentWindow(shown, shell.MainForm.DocumentTabs);
				((DocumentService)ServiceManager.Documents).Add(document);
				OnWindowCreated(window);
			}
			window.Activate();
			return window;
		}

		public event Action<IWindow> WindowCreated;

		internal void OnWindowCreated(IWindow window)
		{
			if (WindowCreated != null)
				WindowCreated(window);
		}

		public IWindow ActiveWindow
		{
			get
			{
				TabPage page = shell.MainForm.DocumentTabs.SelectedTab;
				// A selected tab whose Tag is not an IWindow gives null.
				return page == null ? null : page.Tag as IWindow;
			}
			set
			{
				if (value != null)
					value.Activate();
			}
		}
	}
}
