using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.SytaTor;

namespace Devart.Shell.Studio
{
	/// <summary>
	/// Tools > Options: a tree of the option pages and groups that the shell and the modules
	/// create, and the page of the node selected. A node shows the pages of its ids that each
	/// provider gives (one under the other), and a group that no page shows in a property grid
	/// (OptionGroupPage); a node with nothing to show is left out. Every page loads its values
	/// when the dialog opens; OK applies them all (kept across runs), Cancel drops them.
	/// </summary>
	public class OptionsForm : Form
	{
		readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 190, HideSelection = false, Name = "tree" };
		readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(8, 0, 0, 0), Name = "pagePanel" };
		readonly Button btnOk = new Button { Text = SR.OK, DialogResult = DialogResult.OK, Name = "btnOk" };
		readonly Button btnCancel = new Button { Text = SR.Cancel, DialogResult = DialogResult.Cancel, Name = "btnCancel" };
		readonly List<IOptionPage> pages = new List<IOptionPage>();

		public OptionsForm()
		{
			Text = SR.OptionsCaption;
			ClientSize = new Size(720, 480);
			MinimizeBox = MaximizeBox = ShowIcon = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
			buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
			Controls.Add(pagePanel);
			Controls.Add(tree);
			Controls.Add(buttons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			BuildTree();
			tree.AfterSelect += delegate { ShowNode(tree.SelectedNode); };
			tree.ExpandAll();
			if (tree.Nodes.Count > 0)
				tree.SelectedNode = tree.Nodes[0];
		}

		/// <summary>
		/// The nodes of the option pages and groups, each left out when no provider gives it.
		/// </summary>
		void BuildTree()
		{
			TreeNode environment = Add(null, SR.OptionsEnvironment, null);
			Add(environment, SR.OptionsGeneral, null, "EnvGeneral", "EnvUpdates");
			Add(environment, SR.OptionsOutput, null, "EnvOutput");
			Add(environment, SR.OptionsDocuments, "RestoreDocuments");
			TreeNode textEditor = Add(null, SR.OptionsTextEditor, null);
			Add(textEditor, SR.OptionsAdvanced, null, "TextEditorAdvanced");
			Add(null, SR.OptionsDataEditor, "DataEditor");
			Add(null, SR.OptionsDataComparison, OptionGroups.PgSqlDataComparison);
			Add(null, SR.OptionsDataSynchronization, OptionGroups.PgSqlDataSynchronization);
			foreach (TreeNode node in tree.Nodes.Cast<TreeNode>().Where(n => n.Tag == null && n.Nodes.Count == 0).ToList())
				node.Remove();
		}

		/// <summary>
		/// The pages of an id that the shell and each loaded module give.
		/// </summary>
		static IEnumerable<IOptionPage> CreatePages(string id)
		{
			IOptionPage page = (ServiceManager.Shell as IOptionProvider)?.CreateOptionPage(id);
			if (page != null)
				yield return page;
			foreach (IModule module in ServiceManager.Modules.LoadedModules)
				if ((page = module.CreateOptionPage(id)) != null)
					yield return page;
		}

		TreeNode Add(TreeNode parent, string caption, string group, params string[] pageIds)
		{
			List<Control> controls = pageIds.SelectMany(CreatePages).OfType<Control>().ToList();
			if (group != null && ServiceManager.Options.GetOptionGroup(group) != null)
				controls.Add(new OptionGroupPage(group));
			if (controls.Count == 0 && (group != null || pageIds.Length > 0))
				return null;
			foreach (IOptionPage page in controls.Cast<IOptionPage>())
			{
				page.LoadToControls();
				pages.Add(page);
			}
			TreeNode node = new TreeNode(caption) { Tag = controls.Count == 0 ? null : controls };
			(parent == null ? tree.Nodes : parent.Nodes).Add(node);
			return node;
		}

		/// <summary>
		/// The node's pages, the first filling what the others leave; a node of its own shows its
		/// first child's.
		/// </summary>
		void ShowNode(TreeNode node)
		{
			while (node != null && node.Tag == null && node.Nodes.Count > 0)
				node = node.Nodes[0];
			pagePanel.Controls.Clear();
			List<Control> controls = node == null ? null : (List<Control>)node.Tag;
			if (controls == null)
				return;
			for (int i = controls.Count - 1; i >= 0; i--)
			{
				controls[i].Dock = i == 0 && controls.Count == 1 ? DockStyle.Fill : DockStyle.Top;
				pagePanel.Controls.Add(controls[i]);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (IOptionPage page in pages)
				if (DialogResult == DialogResult.OK)
					page.ApplyChanges();
				else
					page.DiscardChanges();
			pages.Clear();
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				foreach (TreeNode node in tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())))
					if (node.Tag != null)
						((List<Control>)node.Tag).ForEach(c => c.Dispose());
			base.Dispose(disposing);
		}
	}
}
