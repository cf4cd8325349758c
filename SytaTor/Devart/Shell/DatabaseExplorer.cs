/*
 * Mirrors the connection service's top-level nodes in a flat TreeView, each TreeNode's Tag holding
 * its INode. The service's add, move, delete and change events keep the tree in step. The context
 * menu and double-click both go through Commands(). It gets the selected item's popup provider
 * from the command bars and resolves each entry to a registered command. It then resets the
 * command to enabled and visible and lets the provider update it. Invoking a command refreshes
 * every node's state afterwards, since the command may open or close a connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.SytaTor;

namespace Devart.Shell
{
	/// <summary>
	/// The Database Explorer tool window: the saved connections, the root of the tree that the
	/// connection service keeps. A node's context menu holds the commands of the popup provider
	/// registered for the node's type; double-click runs its default (open/close) command. An open
	/// connection's name is shown in bold.
	/// </summary>
	public class DatabaseExplorer : ToolWindowControl, IExplorerService
	{
		readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "tree" };
		readonly IHierarchy root;

		public DatabaseExplorer()
		{
			Text = SR.DatabaseExplorerCaption;
			Controls.Add(tree);
			root = ServiceManager.GetService<IDataConnectionService>();
			// Without a connection service, the explorer stays an empty tree with no menu and no
			// double-click handling.
			if (root == null)
				return;
			root.NodeAdded += (s, e) => Insert(e.Node, e.PreviousNode);
			// A move is a removal followed by an insertion after the new previous node.
			root.NodeMoved += (s, e) => { Remove(e.Node); Insert(e.Node, e.PreviousNode); };
			root.NodeDeleted += (s, e) => Remove(e.Node);
			root.NodeChanged += (s, e) => { TreeNode item = Find(e.Node); if (item != null) ShowState(item); };
			foreach (INode node in root.GetChildren(null))
				Insert(node, tree.Nodes.Count == 0 ? null : (INode)tree.Nodes[tree.Nodes.Count - 1].Tag);
			// Right-click selects the node under the pointer, or nothing, before the menu opens,
			// so the menu acts on that node.
			tree.MouseDown += (s, e) => { if (e.Button == MouseButtons.Right) tree.SelectedNode = tree.GetNodeAt(e.Location); };
			tree.NodeMouseDoubleClick += delegate { InvokeDefault(); };
			tree.ContextMenuStrip = new ContextMenuStrip();
			tree.ContextMenuStrip.Opening += OnMenuOpening;
		}

		public IDataConnection CurrentConnection
		{
			get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as IDataConnection; }
		}

		TreeNode Find(INode node)
		{
			// Searches top-level nodes only, matching Tag by reference.
			return tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == node);
		}

		void Insert(INode node, INode previous)
		{
			TreeNode prev = previous == null ? null : Find(previous);
			TreeNode item = new TreeNode(node.Text) { Tag = node };
			// A null or unknown previous node puts the item first. Otherwise it goes right after
			// the previous one; for example, previous at index 2 inserts at 3.
			tree.Nodes.Insert(prev == null ? 0 : prev.Index + 1, item);
			ShowState(item);
		}

		/// <summary>
		/// The node's name, in bold while its connection is open.
		/// </summary>
		void ShowState(TreeNode item)
		{
			IDataConnection connection = item.Tag as IDataConnection;
			bool open = connection != null && connection.IsOpen;
			// The font is replaced only when the open state differs from whether a bold font is
			// set, so repeated refreshes keep the same font.
			if (open != (item.NodeFont != null))
				item.NodeFont = open ? new System.Drawing.Font(tree.Font, System.Drawing.FontStyle.Bold) : null;
			item.Text = ((INode)item.Tag).Text;
		}

		void Remove(INode node)
		{
			TreeNode item = Find(node);
			if (item != null)
				item.Remove();
		}

		/// <summary>
		/// The selected node's commands, as its popup provider gives them, with their current state.
		/// </summary>
		IEnumerable<KeyValuePair<ICommand, IPopupProvider>> Commands()
		{
			object item = tree.SelectedNode == null ? null : tree.SelectedNode.Tag;
			IPopupProvider provider = item == null ? null : ServiceManager.CommandBars.GetPopupProvider(item.GetType());
			IList<CommandInfo> infos = provider == null ? null : provider.GetPopupCommands(item, null);
			if (infos == null)
				yield break;
			foreach (CommandInfo info in infos)
			{
				ICommand command = ServiceManager.Commands.FindCommand(info.CommandName, info.CommandGroup);
				if (command == null)
					continue;
				// Reset before UpdateCommand so that state left by an earlier item does not carry
				// over. The provider may then disable or hide the command.
				command.Enabled = command.Visible = true;
				provider.UpdateCommand(command, item);
				yield return new KeyValuePair<ICommand, IPopupProvider>(command, provider);
			}
		}

		void OnMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ContextMenuStrip menu = (ContextMenuStrip)sender;
			menu.Items.Clear();
			// Captured when the menu opens, so a click acts on this item even if the selection
			// changes before it.
			object item = tree.SelectedNode == null ? null : tree.SelectedNode.Tag;
			foreach (var pair in Commands().Where(p => p.Key.Visible))
			{
				var command = pair;
				ToolStripItem menuItem = new ToolStripMenuItem(command.Key.Text) { Name = command.Key.Name, Enabled = command.Key.Enabled, Checked = command.Key.Checked };
				menuItem.Click += delegate { Invoke(command.Value, command.Key, item); };
				menu.Items.Add(menuItem);
			}
			// Cancelling keeps an empty menu from showing.
			e.Cancel = menu.Items.Count == 0;
		}

		void InvokeDefault()
		{
			object item = tree.SelectedNode == null ? null : tree.SelectedNode.Tag;
			foreach (var pair in Commands())
				if ((pair.Key.Behaviour & CommandBehaviour.DefaultItem) != 0 && pair.Key.Enabled)
				{
					Invoke(pair.Value, pair.Key, item);
					return;
				}
		}

		void Invoke(IPopupProvider provider, ICommand command, object item)
		{
			try
			{
				provider.InvokeCommand(command, item);
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(provider, ex);
			}
			// Runs even after an exception, so bold fonts follow any open or close the command
			// made.
			foreach (TreeNode node in tree.Nodes)
				ShowState(node);
		}
	}
}
