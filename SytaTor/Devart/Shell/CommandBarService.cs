using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// The shell's bars and their controls, shown as the main window's menu strip and tool strips.
	/// Items are ordered by position; in menus and toolbars a new hundred starts a new group, set
	/// off by a separator.
	/// </summary>
	internal sealed class CommandBarService : ICommandBarService
	{
		internal const string MainMenu = "CRMainMenu";

		sealed class Bar
		{
			public CommandBarType Type;
			public string Name, Caption, Parent;
			public int Position;
			public bool Visible;
		}

		sealed class BarControl
		{
			public CommandBarControlType Type;
			public string Command, Group, Bar, Popup;
			public int Position, Width;
			public CommandBarItemFlags Flags;
		}

		readonly Dictionary<string, Bar> bars = new Dictionary<string, Bar>();
		readonly List<BarControl> controls = new List<BarControl>();
		readonly List<KeyValuePair<ToolStripItem, ICommand>> shown = new List<KeyValuePair<ToolStripItem, ICommand>>();
		readonly List<ToolStripMenuItem> menus = new List<ToolStripMenuItem>();
		readonly List<ToolStrip> contextBars = new List<ToolStrip>();
		ToolStripPanel toolbarPanel;

		public void AddCommandBar(CommandBarType type, string name, string caption, string parentBar, int position, bool visible = false, string commandName = null, string commandGroup = null, Guid moduleId = default(Guid))
		{
			// A bar of a name already used is the one there (a module's "CRDatabaseMenu" is the shell's Database menu).
			if (!bars.ContainsKey(name))
				bars[name] = new Bar { Type = type, Name = name, Caption = caption, Parent = parentBar, Position = position, Visible = visible };
		}

		public void AddBarControl(CommandBarControlType type, string commandName, string commandGroup, string barName, int position, string popupBar = null, CommandBarItemFlags flags = CommandBarItemFlags.None)
		{
			// A command already on the bar, of any group, is the one there (the Standard toolbar's Open, the Database menu's New
			// Connection, which the connection service and the provider module both add).
			if (!controls.Any(c => c.Command == commandName && c.Bar == barName))
				controls.Add(new BarControl { Type = type, Command = commandName, Group = commandGroup, Bar = barName, Position = position, Popup = popupBar, Flags = flags });
		}

		public void AddBarControl(CommandBarControlType type, string commandName, string commandGroup, string barName, int position, CommandBarItemFlags flags)
		{
			AddBarControl(type, commandName, commandGroup, barName, position, null, flags);
		}

		readonly Dictionary<Type, IPopupProvider> popupProviders = new Dictionary<Type, IPopupProvider>();

		public void RegisterPopupProvider(Type itemType, IPopupProvider provider)
		{
			popupProviders[itemType] = provider;
		}

		/// <summary>
		/// The provider of the type or of its nearest base type.
		/// </summary>
		public IPopupProvider GetPopupProvider(Type itemType)
		{
			IPopupProvider provider = null;
			for (Type type = itemType; type != null && !popupProviders.TryGetValue(type, out provider); type = type.BaseType)
			{
			}
			return provider;
		}

		public void RegisterUIContext(string name, Guid id)
		{
			ServiceManager.GetService<Interfaces.IUIContextsService>().RegisterUIContext(name, id);
		}

		public void SetCommandBarAutoVisibility(string barName, string context)
		{
			ServiceManager.GetService<Interfaces.IUIContextsService>().SetCommandBarAutoVisibility(barName, context);
		}

		public void AddBarComboBox(CommandBarControlType type, string commandName, string commandGroup, string barName, int position, int width, bool beginGroup)
		{
			AddBarControl(type, commandName, commandGroup, barName, position, null, beginGroup ? CommandBarItemFlags.BeginGroup : CommandBarItemFlags.None);
			controls[controls.Count - 1].Width = width;
		}

		static Interfaces.UIContextsService Contexts
		{
			get { return (Interfaces.UIContextsService)ServiceManager.GetService<Interfaces.IUIContextsService>(); }
		}

		/// <summary>
		/// Fills the menu strip from the main menu's bars and adds a tool strip for every visible
		/// toolbar and every toolbar tied to a UI context (shown while it is active). Controls
		/// naming a command that was never added are left out, and so are menus left empty.
		/// </summary>
		internal void Build(MenuStrip menu, ToolStripPanel toolbars)
		{
			shown.Clear();
			menus.Clear();
			contextBars.Clear();
			toolbarPanel = toolbars;
			menu.Items.Clear();
			menu.Items.AddRange(CreateItems(MainMenu, false).ToArray());
			foreach (Bar bar in bars.Values.Where(b => (b.Type == CommandBarType.Toolbar || b.Type == CommandBarType.DockingBar) && (b.Visible || Contexts.GetBarContexts(b.Name).Count > 0)).OrderByDescending(b => b.Position))
			{
				List<ToolStripItem> items = CreateItems(bar.Name, true);
				if (items.Count == 0)
					continue;
				ToolStrip strip = new ToolStrip { Name = bar.Name, Text = bar.Caption, GripStyle = ToolStripGripStyle.Visible };
				strip.Items.AddRange(items.ToArray());
				// Sized to its items before it joins, so the row places it once, where it stays.
				strip.Size = strip.PreferredSize;
				toolbars.Join(strip);
				if (!bar.Visible)
					contextBars.Add(strip);
			}
			UpdateItems();
		}

		List<ToolStripItem> CreateItems(string barName, bool toolbar)
		{
			var entries = new List<KeyValuePair<int, Func<ToolStripItem>>>();
			foreach (Bar child in bars.Values.Where(b => b.Parent == barName && (b.Type == CommandBarType.Menu || b.Type == CommandBarType.Popup)))
			{
				Bar bar = child;
				entries.Add(new KeyValuePair<int, Func<ToolStripItem>>(bar.Position, () => CreateMenu(bar)));
			}
			// Of the controls of one command name on a bar, the first whose command was added shows (the comparison
			// document's Refresh of the groups "Document" and "DocumentCompare").
			HashSet<string> names = new HashSet<string>();
			foreach (BarControl control in controls.Where(c => c.Bar == barName))
			{
				ICommand command = ServiceManager.Commands.FindCommand(control.Command, control.Group);
				if (command != null && names.Add(control.Command))
					entries.Add(new KeyValuePair<int, Func<ToolStripItem>>(control.Position, () => CreateItem(command, control, toolbar)));
			}

			List<ToolStripItem> items = new List<ToolStripItem>();
			int group = int.MinValue;
			foreach (var entry in entries.OrderBy(e => e.Key))
			{
				ToolStripItem item = entry.Value();
				if (item == null)
					continue;
				if (items.Count > 0 && entry.Key / 100 != group && barName != MainMenu)
					items.Add(new ToolStripSeparator());
				group = entry.Key / 100;
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// A bar shown as a control's context menu (the editor's "PopupCodeEditor", the comparison's
		/// "PopupDocumentComparison"): its items are made and updated each time it opens; it does not open with none available.
		/// </summary>
		internal ContextMenuStrip CreatePopupMenu(string barName)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Opening += delegate(object sender, System.ComponentModel.CancelEventArgs e)
			{
				shown.RemoveAll(pair => menu.Items.Contains(pair.Key));
				menu.Items.Clear();
				menu.Items.AddRange(CreateItems(barName, false).ToArray());
				UpdateItems();
				e.Cancel = !menu.Items.OfType<ToolStripMenuItem>().Any(i => i.Available);
			};
			return menu;
		}

		ToolStripItem CreateMenu(Bar bar)
		{
			List<ToolStripItem> items = CreateItems(bar.Name, false);
			if (items.Count == 0)
				return null;
			ToolStripMenuItem menu = new ToolStripMenuItem(bar.Caption) { Name = bar.Name };
			menu.DropDownItems.AddRange(items.ToArray());
			menu.DropDownOpening += delegate { UpdateItems(); };
			menus.Add(menu);
			return menu;
		}

		static bool IsCombo(CommandBarControlType type)
		{
			return type == CommandBarControlType.ComboBoxControl || type == CommandBarControlType.DropDownCombo || type == CommandBarControlType.DropDownList
				|| type == CommandBarControlType.EditableCombo || type == CommandBarControlType.EditableComboText;
		}

		/// <summary>
		/// A toolbar combo: the command's update handler fills the list handed to it and sets the
		/// command's text to the current item; choosing an item invokes the command with it.
		/// </summary>
		ToolStripItem CreateCombo(ICommand command, BarControl control)
		{
			ToolStripComboBox combo = new ToolStripComboBox { Name = command.Group + "." + command.Name, DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = command.ToolTip, Tag = command };
			if (control.Width > 0)
				combo.Width = control.Width;
			bool filling = false;
			combo.DropDown += delegate { filling = true; FillCombo(combo, command); filling = false; };
			combo.SelectedIndexChanged += delegate
			{
				if (!filling && combo.SelectedItem != null)
					ServiceManager.Commands.InvokeCommand(command, combo.SelectedItem);
			};
			combo.Tag = (Action)delegate { filling = true; FillCombo(combo, command); filling = false; };
			shown.Add(new KeyValuePair<ToolStripItem, ICommand>(combo, command));
			return combo;
		}

		static void FillCombo(ToolStripComboBox combo, ICommand command)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			ServiceManager.Commands.UpdateCommand(command, items);
			if (!items.Cast<object>().SequenceEqual(combo.Items.Cast<object>()))
			{
				combo.Items.Clear();
				combo.Items.AddRange(items.ToArray());
			}
			object current = items.Cast<object>().FirstOrDefault(i => i.ToString() == command.Text);
			if (combo.SelectedItem != current)
				combo.SelectedItem = current;
		}

		/// <summary>
		/// The command's image; the blank placeholder counts as none.
		/// </summary>
		static System.Drawing.Image CommandImage(ICommand command)
		{
			System.Drawing.Image image = ServiceManager.Images.GetImage(command.ImageIndex);
			return image == ImageService.Placeholder ? null : image;
		}

		ToolStripItem CreateItem(ICommand command, BarControl control, bool toolbar)
		{
			ToolStripItem item;
			// A drop-down list naming a popup (Undo's "PopupUndoList") is no combo: it opens the popup, or is a
			// button where the popup is undefined.
			if (toolbar && IsCombo(control.Type) && (control.Type != CommandBarControlType.DropDownList || control.Popup == null))
				return CreateCombo(command, control);
			if (toolbar && control.Popup != null && bars.ContainsKey(control.Popup))
			{
				// A drop-down opens the items of its popup bar.
				ToolStripDropDownButton dropDown = new ToolStripDropDownButton(command.Text) { Name = command.Group + "." + command.Name, ToolTipText = command.ToolTip, Tag = command };
				dropDown.DropDownItems.AddRange(CreateItems(control.Popup, false).ToArray());
				dropDown.DropDownOpening += delegate { UpdateItems(); };
				shown.Add(new KeyValuePair<ToolStripItem, ICommand>(dropDown, command));
				return dropDown;
			}
			if (toolbar)
			{
				item = new ToolStripButton(command.Text)
				{
					DisplayStyle = (control.Flags & CommandBarItemFlags.ShowText) != 0 || CommandImage(command) == null
						? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image
				};
				item.ToolTipText = command.ToolTip ?? command.Text;
			}
			else
				item = new ToolStripMenuItem(command.Text);
			item.Name = command.Group + "." + command.Name;
			item.Image = CommandImage(command);
			item.Tag = command;
			item.Click += delegate { ServiceManager.Commands.InvokeCommand(command, null); };
			shown.Add(new KeyValuePair<ToolStripItem, ICommand>(item, command));
			return item;
		}

		/// <summary>
		/// Asks the command targets for each shown command's state and shows it on the items.
		/// </summary>
		internal void UpdateItems()
		{
			foreach (var pair in shown)
			{
				if (pair.Key.Tag is Action)
					((Action)pair.Key.Tag)();
				else
					ServiceManager.Commands.UpdateCommand(pair.Value, null);
				pair.Key.Enabled = pair.Value.Enabled;
				pair.Key.Available = pair.Value.Visible;
				ToolStripMenuItem menuItem = pair.Key as ToolStripMenuItem;
				if (menuItem != null)
					menuItem.Checked = pair.Value.Checked;
				else if (pair.Key is ToolStripButton)
					((ToolStripButton)pair.Key).Checked = pair.Value.Checked;
			}
			// A submenu whose items are all hidden is hidden; a toolbar tied to UI contexts shows while one is active.
			foreach (ToolStripMenuItem menu in menus)
				menu.Available = menu.DropDownItems.Cast<ToolStripItem>().Any(i => !(i is ToolStripSeparator) && i.Available);
			foreach (ToolStrip strip in contextBars)
				if ((strip.Parent != null) != Contexts.IsBarShown(strip.Name))
				{
					if (strip.Parent != null)
						toolbarPanel.Controls.Remove(strip);
					else
						toolbarPanel.Join(strip, 0);
					toolbarPanel.PerformLayout();
					strip.PerformLayout();
					strip.Invalidate(true);
				}
		}
	}
}
