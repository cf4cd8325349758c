// Stand-in for DevExpress.XtraEditors.ListBoxControl (DevExpress WinForms), written from the
// program's callers: an owner-drawn list whose items may each have their own height (MeasureItem),
// painted through DrawItem, scrolled by whole items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	public class ListBoxDrawItemEventArgs : EventArgs
	{
		public ListBoxDrawItemEventArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds,
			object item, int index, DrawItemState state)
		{
			Cache = cache;
			Appearance = appearance;
			Bounds = bounds;
			Item = item;
			Index = index;
			State = state;
		}

		public GraphicsCache Cache { get; private set; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public AppearanceObject Appearance { get; private set; }
		public Rectangle Bounds { get; private set; }
		public object Item { get; private set; }
		public int Index { get; private set; }
		public DrawItemState State { get; private set; }

		/// <summary>Set by a handler that painted the item itself.</summary>
		public bool Handled { get; set; }
	}

	public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

	public class ListBoxItemCollection : CollectionBase
	{
		internal event EventHandler Changed;

		public object this[int index] { get { return List[index]; } set { List[index] = value; } }

		public int Add(object item) { return List.Add(item); }

		public void Insert(int index, object item) { List.Insert(index, item); }

		public void Remove(object item) { List.Remove(item); }

		public int IndexOf(object item) { return List.IndexOf(item); }

		protected override void OnClearComplete() { OnChanged(); }
		protected override void OnInsertComplete(int index, object value) { OnChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { OnChanged(); }

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>The list's vertical scroll bar.</summary>
	public class ListBoxScrollInfo
	{
		internal ListBoxScrollInfo(VScrollBar bar) { VScroll = bar; }

		public VScrollBar VScroll { get; private set; }

		/// <summary>True while the items don't fit and the scroll bar is shown.</summary>
		public bool VScrollVisible { get; internal set; }
	}

	/// <summary>The measured item heights of a list.</summary>
	public class ListBoxViewInfo
	{
		internal readonly Dictionary<int, int> Heights = new Dictionary<int, int>();

		/// <summary>Forgets the measured heights, so items are measured again.</summary>
		public void Reset() { Heights.Clear(); }
	}

	public class ListBoxControl : Control
	{
		readonly ListBoxItemCollection items = new ListBoxItemCollection();
		readonly AppearanceObject appearance;
		readonly VScrollBar vscroll = new VScrollBar();
		readonly ListBoxScrollInfo scrollInfo;
		readonly ListBoxViewInfo viewInfo = new ListBoxViewInfo();
		BorderStyles borderStyle;
		int itemHeight, selectedIndex = -1, topIndex;

		public ListBoxControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			appearance = new AppearanceObject(this);
			appearance.Changed += delegate { Invalidate(); };
			scrollInfo = new ListBoxScrollInfo(vscroll);
			BackColor = SystemColors.Window;
			vscroll.Dock = DockStyle.Right;
			vscroll.Visible = false;
			vscroll.ValueChanged += delegate { TopIndex = vscroll.Value; };
			Controls.Add(vscroll);
			items.Changed += delegate
			{
				if (selectedIndex >= items.Count)
					selectedIndex = -1;
				LayoutChanged();
			};
		}

		public ListBoxItemCollection Items { get { return items; } }
		public int ItemCount { get { return items.Count; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public ListBoxScrollInfo ScrollInfo { get { return scrollInfo; } }
		public ListBoxViewInfo ViewInfo { get { return viewInfo; } }

		public event ListBoxDrawItemEventHandler DrawItem;
		public event MeasureItemEventHandler MeasureItem;

		public BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; Padding = value == BorderStyles.NoBorder ? Padding.Empty : new Padding(1); LayoutChanged(); }
		}

		/// <summary>Height of an item that MeasureItem doesn't change.</summary>
		public virtual int ItemHeight
		{
			get { return itemHeight > 0 ? itemHeight : Font.Height + 2; }
			set { itemHeight = value; LayoutChanged(); }
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				value = value < 0 || value >= items.Count ? -1 : value;
				if (value == selectedIndex)
					return;
				// No SelectedIndexChanged event is raised here, unlike the DevExpress
				// ListBoxControl, which raises it whenever the selection changes, whether by code,
				// mouse or keyboard.
				selectedIndex = value;
				MakeItemVisible(value);
				Invalidate();
			}
		}

		/// <summary>The first item shown.</summary>
		public int TopIndex
		{
			get { return topIndex; }
			set
			{
				value = Math.Max(0, Math.Min(value, LastTopIndex()));
				if (value == topIndex)
					return;
				topIndex = value;
				if (vscroll.Visible && vscroll.Value != value)
					vscroll.Value = Math.Min(value, vscroll.Maximum);
				Invalidate();
			}
		}

		Rectangle ItemsArea
		{
			get
			{
				Rectangle r = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
				if (scrollInfo.VScrollVisible)
					r.Width -= vscroll.Width;
				return r;
			}
		}

		int GetItemHeight(int index, Graphics g)
		{
			int h;
			if (viewInfo.Heights.TryGetValue(index, out h))
				return h;
			MeasureItemEventArgs e = new MeasureItemEventArgs(g, index, ItemHeight);
			if (MeasureItem != null)
				MeasureItem(this, e);
			return viewInfo.Heights[index] = Math.Max(1, e.ItemHeight);
		}

		int[] MeasureAll()
		{
			int[] heights = new int[items.Count];
			if (heights.Length == 0 || !IsHandleCreated)
				return heights;
			using (Graphics g = CreateGraphics())
				for (int i = 0; i < heights.Length; i++)
					heights[i] = GetItemHeight(i, g);
			return heights;
		}

		/// <summary>The highest top index that still fills the list down to the last item.</summary>
		int LastTopIndex()
		{
			int[] heights = MeasureAll();
			int room = ClientSize.Height - Padding.Vertical, i = heights.Length;
			while (i > 0 && room - heights[i - 1] >= 0)
				room -= heights[--i];
			return Math.Min(i, Math.Max(0, heights.Length - 1));
		}

		/// <summary>Measures the items again and updates the scroll bar.</summary>
		public void LayoutChanged()
		{
			viewInfo.Reset();
			if (!IsHandleCreated)
				return;
			int lastTop = LastTopIndex();
			bool visible = lastTop > 0;
			if (visible != scrollInfo.VScrollVisible)
			{
				scrollInfo.VScrollVisible = visible;
				vscroll.Visible = visible;
				viewInfo.Reset();
				lastTop = LastTopIndex();
			}
			if (topIndex > lastTop)
				topIndex = lastTop;
			if (visible)
			{
				vscroll.Minimum = 0;
				vscroll.LargeChange = Math.Max(1, items.Count - lastTop);
				vscroll.Maximum = lastTop + vscroll.LargeChange - 1;
				vscroll.Value = topIndex;
			}
			Invalidate();
		}

		Rectangle GetItemRectangle(int index)
		{
			Rectangle area = ItemsArea;
			int y = area.Top;
			if (index < topIndex || index >= items.Count)
				return Rectangle.Empty;
			using (Graphics g = CreateGraphics())
			{
				for (int i = topIndex; i < index; i++)
					y += GetItemHeight(i, g);
				return new Rectangle(area.Left, y, area.Width, GetItemHeight(index, g));
			}
		}

		/// <summary>Index of the item at a point in client coordinates, or -1.</summary>
		public int IndexFromPoint(Point p)
		{
			Rectangle area = ItemsArea;
			if (!area.Contains(p))
				return -1;
			int y = area.Top;
			using (Graphics g = CreateGraphics())
				for (int i = topIndex; i < items.Count && y <= area.Bottom; i++)
				{
					y += GetItemHeight(i, g);
					if (p.Y < y)
						return i;
				}
			return -1;
		}

		void MakeItemVisible(int index)
		{
			if (index < 0)
				return;
			if (index < topIndex)
				TopIndex = index;
			else
				while (topIndex < index && GetItemRectangle(index).Bottom > ItemsArea.Bottom)
				{
					int top = topIndex;
					TopIndex = topIndex + 1;
					if (top == topIndex)
						break;
				}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			GraphicsCache cache = new GraphicsCache(e.Graphics);
			Rectangle area = ItemsArea;
			e.Graphics.FillRectangle(cache.GetSolidBrush(appearance.BackColor), ClientRectangle);
			int y = area.Top;
			for (int i = topIndex; i < items.Count && y < area.Bottom; i++)
			{
				Rectangle bounds = new Rectangle(area.Left, y, area.Width, GetItemHeight(i, e.Graphics));
				DrawItemState state = DrawItemState.Default;
				if (i == selectedIndex)
					state |= DrawItemState.Selected | (Focused ? DrawItemState.Focus : DrawItemState.None);
				ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(cache, appearance, bounds, items[i], i, state);
				if (DrawItem != null)
					DrawItem(this, args);
				if (!args.Handled)
				{
					bool selected = i == selectedIndex;
					e.Graphics.FillRectangle(cache.GetSolidBrush(selected ? SystemColors.Highlight : appearance.BackColor), bounds);
					TextRenderer.DrawText(e.Graphics, Convert.ToString(items[i]), appearance.Font, bounds,
						selected ? SystemColors.HighlightText : appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				}
				y = bounds.Bottom;
			}
			// Every style but NoBorder gives the same one-pixel solid ControlDark line in this
			// stub, while the DevExpress control draws a different frame for each border style.
			if (borderStyle != BorderStyles.NoBorder)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			cache.ReleaseBrushes();
			base.OnPaint(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			LayoutChanged();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutChanged();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			LayoutChanged();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button == MouseButtons.Left)
			{
				int index = IndexFromPoint(e.Location);
				if (index >= 0)
					SelectedIndex = index;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			TopIndex -= e.Delta / 120 * SystemInformation.MouseWheelScrollLines;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (items.Count == 0)
				return;
			// Only Up, Down, Home and End move the selection in this stub; the DevExpress list
			// also pages the selection with PageUp and PageDown.
			switch (e.KeyCode)
			{
				case Keys.Up: SelectedIndex = Math.Max(0, selectedIndex - 1); break;
				case Keys.Down: SelectedIndex = Math.Min(items.Count - 1, selectedIndex + 1); break;
				case Keys.Home: SelectedIndex = 0; break;
				case Keys.End: SelectedIndex = items.Count - 1; break;
				default: return;
			}
			e.Handled = true;
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
	}
}
