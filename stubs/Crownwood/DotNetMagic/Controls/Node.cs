// Stand-in for Crownwood.DotNetMagic.Controls (DotNetMagic WinForms library), written from the
// program's callers: a tree node with children, a three-way check state and its own font and colour.
using System;
using System.Collections;
using System.Drawing;

namespace Crownwood.DotNetMagic.Controls
{
	/// <summary>Check boxes a tree shows. TwoState is another name for TwoStateCheck.</summary>
	public enum CheckStates { None, TwoStateCheck, TwoState = TwoStateCheck }

	/// <summary>Check state of a node. Indeterminate is another name for Mixed.</summary>
	public enum CheckState { Unchecked, Checked, Mixed, Indeterminate = Mixed }

	public enum SelectMode { Single, MultiSelect }

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(Node node) { Node = node; }

		public Node Node { get; private set; }
	}

	public delegate void NodeEventHandler(TreeControl sender, NodeEventArgs e);

	public class Node
	{
		readonly NodeCollection nodes;
		string text;
		CheckState checkState;
		bool expanded;
		int imageIndex = -1;
		Font nodeFont;
		Color foreColor;

		public Node() : this(string.Empty) { }

		public Node(string text)
		{
			this.text = text;
			nodes = new NodeCollection(this, null);
		}

		public NodeCollection Nodes { get { return nodes; } }
		public Node Parent { get; internal set; }
		public object Tag { get; set; }

		/// <summary>A value that identifies the node to the program.</summary>
		public object Key { get; set; }

		internal TreeControl OwnerTree { get; set; }

		public string Text
		{
			get { return text; }
			set { text = value; Changed(true); }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; Changed(true); }
		}

		/// <summary>The node's own font, or the tree's when none is set.</summary>
		public Font NodeFont
		{
			get { return nodeFont ?? (OwnerTree != null ? OwnerTree.Font : System.Windows.Forms.Control.DefaultFont); }
			set { nodeFont = value; Changed(true); }
		}

		/// <summary>The node's own text colour, or the tree's when none is set.</summary>
		public Color ForeColor
		{
			get { return !foreColor.IsEmpty ? foreColor : OwnerTree != null ? OwnerTree.ForeColor : SystemColors.WindowText; }
			set { foreColor = value; Changed(false); }
		}

		public bool Expanded
		{
			get { return expanded; }
			set { expanded = value; Changed(true); }
		}

		public bool IsSelected { get; internal set; }

		/// <summary>Setting a new state raises the tree's AfterCheck.</summary>
		public CheckState CheckState
		{
			get { return checkState; }
			set
			{
				if (checkState == value)
					return;
				checkState = value;
				Changed(false);
				if (OwnerTree != null)
					OwnerTree.RaiseAfterCheck(this);
			}
		}

		public bool Checked
		{
			get { return checkState == CheckState.Checked; }
			set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
		}

		void Changed(bool layout)
		{
			if (OwnerTree != null)
				OwnerTree.NodeChanged(layout);
		}
	}

	public class NodeCollection : CollectionBase
	{
		readonly Node owner;
		readonly TreeControl tree;

		internal NodeCollection(Node owner, TreeControl tree)
		{
			this.owner = owner;
			this.tree = tree;
		}

		TreeControl Tree { get { return tree ?? (owner != null ? owner.OwnerTree : null); } }

		public Node this[int index] { get { return (Node)List[index]; } }

		public int Add(Node node) { return List.Add(node); }

		public void Insert(int index, Node node) { List.Insert(index, node); }

		public void Remove(Node node) { List.Remove(node); }

		protected override void OnValidate(object value)
		{
			if (!(value is Node))
				throw new ArgumentException("A Node is expected.", "value");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			Node node = (Node)value;
			node.Parent = owner;
			TreeControl.Attach(node, Tree);
			Changed();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			Node node = (Node)value;
			node.Parent = null;
			TreeControl.Attach(node, null);
			Changed();
		}

		protected override void OnClear()
		{
			foreach (Node node in InnerList)
			{
				node.Parent = null;
				TreeControl.Attach(node, null);
			}
		}

		protected override void OnClearComplete() { Changed(); }

		void Changed()
		{
			if (Tree != null)
				Tree.NodeChanged(true);
		}
	}
}
