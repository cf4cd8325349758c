// Stand-in for Crownwood.DotNetMagic.Controls.TreeControl (DotNetMagic WinForms library), written
// from the program's callers: a scrolling tree of Nodes with check boxes and images, whose node
// text is measured and drawn by a replaceable DefaultNodeVC.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
	public class TreeControl : Control
	{
		const int Indent = 16, Gap = 3;
		readonly NodeCollection nodes;
		readonly List<Node> rows = new List<Node>();
		readonly List<int> rowTops = new List<int>();
		DefaultNodeVC nodeVC = new DefaultNodeVC();
		CheckStates checkStates;
		Node selectedNode, hotNode;
		ImageList imageList;

		public TreeControl()
		{
			nodes = new NodeCollection(null, this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
		}

		// Rows scroll by pixels: scrollTop is the vertical offset the scroll bar sets.
		int scrollTop;
		readonly VScrollBar vscroll = new VScrollBar();

		public event NodeEventHandler AfterSelect;
		public event NodeEventHandler AfterCheck;

		public NodeCollection Nodes { get { return nodes; } }

		public DefaultNodeVC NodeVC
		{
			get { return nodeVC; }
			set { nodeVC = value ?? new DefaultNodeVC(); NodeChanged(true); }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; NodeChanged(true); }
		}

		public CheckStates CheckStates
		{
			get { return checkStates; }
			set { checkStates = value; NodeChanged(true); }
		}

		public SelectMode SelectMode { get; set; }
		public bool AutoEdit { get; set; }
		public bool LabelEdit { get; set; }
		public bool Infotips { get; set; }
		public bool IgnoreEnsureDisplayedH { get; set; }

		/// <summary>Back colour of the node under the mouse; empty for none.</summary>
		public Color HotBackColor { get; set; }

		/// <summary>Text colour of the node under the mouse; empty for none.</summary>
		public Color HotForeColor { get; set; }

		/// <summary>The node the keyboard acts on; it follows the selection.</summary>
		public Node FocusNode { get; set; }

		/// <summary>Setting it selects only that node, shows it and raises AfterSelect.</summary>
		public Node SelectedNode
		{
			get { return selectedNode; }
			set
			{
				if (value == selectedNode && (value == null || value.IsSelected))
					return;
				ClearSelection(nodes);
				selectedNode = value;
				FocusNode = value;
				if (value != null)
				{
					value.IsSelected = true;
					for (Node p = value.Parent; p != null; p = p.Parent)
						if (!p.Expanded)
							p.Expanded = true;
					EnsureDisplayed(value);
				}
				Invalidate();
				if (value != null)
					OnAfterSelect(value);
			}
		}

		public virtual void OnAfterSelect(Node node)
		{
			if (AfterSelect != null)
				AfterSelect(this, new NodeEventArgs(node));
		}

		protected virtual void OnAfterCheck(Node node)
		{
			if (AfterCheck != null)
				AfterCheck(this, new NodeEventArgs(node));
		}

		internal void RaiseAfterCheck(Node node)
		{
			OnAfterCheck(node);
		}

		internal static void Attach(Node node, TreeControl tree)
		{
			node.OwnerTree = tree;
			if (tree == null && node.IsSelected)
				node.IsSelected = false;
			foreach (Node child in node.Nodes)
				Attach(child, tree);
		}

		static void ClearSelection(NodeCollection list)
		{
			foreach (Node n in list)
			{
				n.IsSelected = false;
				ClearSelection(n.Nodes);
			}
		}

		internal void NodeChanged(bool layout)
		{
			if (selectedNode != null && selectedNode.OwnerTree != this)
				selectedNode = null;
			if (layout && IsHandleCreated)
				LayoutRows();
			Invalidate();
		}

		/// <summary>Lists the shown nodes (roots and children of expanded nodes) with their tops.</summary>
		void LayoutRows()
		{
			rows.Clear();
			rowTops.Clear();
			int y = 0;
			using (Graphics g = CreateGraphics())
				AddRows(nodes, g, ref y);
			if (vscroll.Parent == null)
			{
				vscroll.Dock = DockStyle.Right;
				vscroll.ValueChanged += delegate { scrollTop = vscroll.Value; Invalidate(); };
				Controls.Add(vscroll);
			}
			vscroll.Visible = y > ClientSize.Height;
			vscroll.Maximum = Math.Max(0, y);
			vscroll.LargeChange = Math.Max(1, ClientSize.Height);
			vscroll.SmallChange = rows.Count > 0 ? RowHeight(rows[0], null) : 16;
			scrollTop = vscroll.Visible ? Math.Min(scrollTop, y - ClientSize.Height) : 0;
			vscroll.Value = Math.Max(0, scrollTop);
		}

		void AddRows(NodeCollection list, Graphics g, ref int y)
		{
			foreach (Node n in list)
			{
				rows.Add(n);
				rowTops.Add(y);
				y += RowHeight(n, g);
				if (n.Expanded)
					AddRows(n.Nodes, g, ref y);
			}
		}

		int RowHeight(Node n, Graphics g)
		{
			int h = nodeVC.GetCheckSize(this, n).Height;
			if (imageList != null)
				h = Math.Max(h, imageList.ImageSize.Height);
			if (g != null)
				h = Math.Max(h, nodeVC.GetTextSize(this, n, g).Height);
			else
				h = Math.Max(h, n.NodeFont.Height);
			return h + 2;
		}

		static int Level(Node n)
		{
			int level = 0;
			for (Node p = n.Parent; p != null; p = p.Parent)
				level++;
			return level;
		}

		/// <summary>The parts of a row: expander glyph, check box, image and text.</summary>
		void RowParts(Node n, int top, int height, out Rectangle glyph, out Rectangle check, out Rectangle image, out int textLeft)
		{
			int x = Level(n) * Indent + 2;
			glyph = new Rectangle(x, top + (height - 9) / 2, 9, 9);
			x += Indent;
			Size cs = nodeVC.GetCheckSize(this, n);
			check = cs.IsEmpty ? Rectangle.Empty : new Rectangle(x, top + (height - cs.Height) / 2, cs.Width, cs.Height);
			if (!cs.IsEmpty)
				x += cs.Width + Gap;
			bool hasImage = imageList != null && n.ImageIndex >= 0 && n.ImageIndex < imageList.Images.Count;
			Size isz = hasImage ? imageList.ImageSize : Size.Empty;
			image = hasImage ? new Rectangle(x, top + (height - isz.Height) / 2, isz.Width, isz.Height) : Rectangle.Empty;
			if (hasImage)
				x += isz.Width + Gap;
			textLeft = x;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			for (int i = 0; i < rows.Count; i++)
			{
				Node n = rows[i];
				int top = rowTops[i] - scrollTop;
				int height = RowBottom(i) - rowTops[i];
				if (top + height < 0 || top > ClientSize.Height)
					continue;
				Rectangle glyph, check, image;
				int textLeft;
				RowParts(n, top, height, out glyph, out check, out image, out textLeft);
				if (n.Nodes.Count > 0)
				{
					g.DrawRectangle(SystemPens.ControlDark, glyph);
					g.DrawLine(SystemPens.ControlText, glyph.Left + 2, glyph.Top + 4, glyph.Right - 2, glyph.Top + 4);
					if (!n.Expanded)
						g.DrawLine(SystemPens.ControlText, glyph.Left + 4, glyph.Top + 2, glyph.Left + 4, glyph.Bottom - 2);
				}
				if (!check.IsEmpty)
					ControlPaint.DrawCheckBox(g, check, n.CheckState == CheckState.Checked ? ButtonState.Checked | ButtonState.Flat
						: n.CheckState == CheckState.Mixed ? ButtonState.Checked | ButtonState.Inactive | ButtonState.Flat : ButtonState.Flat);
				if (!image.IsEmpty)
					imageList.Draw(g, image.Location, n.ImageIndex);
				Size ts = nodeVC.GetTextSize(this, n, g);
				Rectangle textRect = new Rectangle(textLeft, top, ts.Width, height);
				if (n == hotNode && !HotBackColor.IsEmpty && !n.IsSelected)
					using (Brush b = new SolidBrush(HotBackColor))
						g.FillRectangle(b, textRect);
				nodeVC.DrawText(this, n, g, textRect, textLeft);
				if (n == FocusNode && Focused)
					ControlPaint.DrawFocusRectangle(g, textRect);
			}
			base.OnPaint(e);
		}

		int RowBottom(int i)
		{
			return i + 1 < rows.Count ? rowTops[i + 1] : rowTops[i] + RowHeight(rows[i], null);
		}

		int RowAt(int y)
		{
			y += scrollTop;
			for (int i = 0; i < rows.Count; i++)
				if (y >= rowTops[i] && y < RowBottom(i))
					return i;
			return -1;
		}

		void EnsureDisplayed(Node node)
		{
			int i = rows.IndexOf(node);
			if (i < 0 || !vscroll.Visible)
				return;
			int bottom = RowBottom(i);
			if (rowTops[i] < scrollTop)
				vscroll.Value = rowTops[i];
			else if (bottom > scrollTop + ClientSize.Height)
				vscroll.Value = Math.Min(vscroll.Maximum, bottom - ClientSize.Height);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			int i = RowAt(e.Y);
			if (i < 0 || e.Button != MouseButtons.Left)
				return;
			Node n = rows[i];
			int top = rowTops[i] - scrollTop;
			int height = RowBottom(i) - rowTops[i];
			Rectangle glyph, check, image;
			int textLeft;
			RowParts(n, top, height, out glyph, out check, out image, out textLeft);
			if (n.Nodes.Count > 0 && e.X < glyph.Right + 2 && e.X >= glyph.Left - 2)
				n.Expanded = !n.Expanded;
			else if (!check.IsEmpty && check.Contains(e.Location))
				n.Checked = !n.Checked;
			else if (SelectMode == SelectMode.MultiSelect && (ModifierKeys & Keys.Control) != 0 && n != selectedNode)
			{
				n.IsSelected = !n.IsSelected;
				FocusNode = n;
				Invalidate();
			}
			else
				SelectedNode = n;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int i = RowAt(e.Y);
			Node hot = i >= 0 ? rows[i] : null;
			if (hot != hotNode)
			{
				hotNode = hot;
				if (!HotBackColor.IsEmpty)
					Invalidate();
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (vscroll.Visible)
				vscroll.Value = Math.Max(0, Math.Min(vscroll.Maximum - vscroll.LargeChange + 1, vscroll.Value - e.Delta / 120 * vscroll.SmallChange * 3));
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || rows.Count == 0)
				return;
			Node n = FocusNode ?? selectedNode;
			int i = n != null ? rows.IndexOf(n) : -1;
			switch (e.KeyCode)
			{
				case Keys.Up: SelectedNode = rows[Math.Max(0, i - 1)]; break;
				case Keys.Down: SelectedNode = rows[Math.Min(rows.Count - 1, i + 1)]; break;
				case Keys.Right:
					if (n != null && n.Nodes.Count > 0)
					{
						if (!n.Expanded) n.Expanded = true;
						else SelectedNode = n.Nodes[0];
					}
					break;
				case Keys.Left:
					if (n != null && n.Expanded && n.Nodes.Count > 0) n.Expanded = false;
					else if (n != null && n.Parent != null) SelectedNode = n.Parent;
					break;
				default: return;
			}
			e.Handled = true;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (IsHandleCreated)
				LayoutRows();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			LayoutRows();
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
	}
}
