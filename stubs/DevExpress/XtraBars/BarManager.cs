// Stand-in for DevExpress.XtraBars (DevExpress WinForms), written from the program's callers: a bar
// manager whose toolbars (Bar) show linked items (BarButtonItem) as a ToolStrip on the manager's form.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item) { Item = item; }

		public BarItem Item { get; private set; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarItem : Component
	{
		string caption = string.Empty, hint = string.Empty;
		bool enabled = true;
		int imageIndex = -1;
		BarItemPaintStyle paintStyle;

		public string Name { get; set; }

		public event ItemClickEventHandler ItemClick;

		/// <summary>Raised when a shown property changes, so the bars redraw the item.</summary>
		internal event EventHandler Changed;

		public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
		public string Hint { get { return hint; } set { hint = value ?? string.Empty; OnChanged(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; OnChanged(); } }
		public BarItemPaintStyle PaintStyle { get { return paintStyle; } set { paintStyle = value; OnChanged(); } }

		internal void PerformClick()
		{
			if (enabled && ItemClick != null)
				ItemClick(this, new ItemClickEventArgs(this));
		}

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class BarButtonItem : BarItem
	{
	}

	/// <summary>A link from a bar to an item; BeginGroup puts a separator before it.</summary>
	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) { Item = item; }

		public BarItem Item { get; private set; }
		public bool BeginGroup { get; set; }
	}

	public class BarItems : CollectionBase
	{
		public BarItem this[int index] { get { return (BarItem)List[index]; } }
		public int Add(BarItem item) { return List.Add(item); }
		public void Insert(int index, BarItem item) { List.Insert(index, item); }
	}

	public class LinksInfo : CollectionBase
	{
		internal event EventHandler Changed;

		public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
		public int Add(LinkPersistInfo link) { return List.Add(link); }
		public void Insert(int index, LinkPersistInfo link) { List.Insert(index, link); }

		protected override void OnInsertComplete(int index, object value) { OnChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
		protected override void OnClearComplete() { OnChanged(); }

		internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>A toolbar: its links, shown as a ToolStrip once the bar is on a manager.</summary>
	public class Bar
	{
		readonly LinksInfo links = new LinksInfo();
		/// <summary>
		/// DevExpress draws its bars with its own controls. This stub instead shows each bar as a
		/// WinForms ToolStrip docked at the top of the manager's Form, and it rebuilds every button
		/// whenever a link or an item changes.
		/// </summary>
		readonly ToolStrip strip = new ToolStrip();

		public Bar()
		{
			links.Changed += delegate { Rebuild(); };
		}

		public BarManager Manager { get; internal set; }
		public LinksInfo LinksPersistInfo { get { return links; } }

		/// <summary>The tool strip that shows the bar.</summary>
		public ToolStrip ToolStrip { get { return strip; } }

		internal void Rebuild()
		{
			strip.SuspendLayout();
			strip.Items.Clear();
			strip.ImageList = Manager != null ? Manager.Images : null;
			for (int i = 0; i < links.Count; i++)
			{
				LinkPersistInfo link = links[i];
				if (link.BeginGroup && i > 0)
					strip.Items.Add(new ToolStripSeparator());
				BarItem item = link.Item;
				ToolStripButton button = new ToolStripButton();
				Show(item, button);
				item.Changed -= Rebuild;
				item.Changed += Rebuild;
				button.Click += delegate { item.PerformClick(); };
				strip.Items.Add(button);
			}
			strip.ResumeLayout();
		}

		void Rebuild(object sender, EventArgs e)
		{
			Rebuild();
		}

		static void Show(BarItem item, ToolStripButton button)
		{
			button.Name = item.Name;
			button.Text = item.Caption;
			button.ToolTipText = item.Hint;
			button.Enabled = item.Enabled;
			button.ImageIndex = item.ImageIndex;
			bool hasImage = item.ImageIndex >= 0;
			button.DisplayStyle = !hasImage || item.PaintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text
				: item.PaintStyle == BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.ImageAndText
				: ToolStripItemDisplayStyle.Image;
		}
	}

	public class BarManager : Component
	{
		readonly BarItems items = new BarItems();
		readonly ArrayList bars = new ArrayList();
		Control form;
		ImageList images;

		public BarItems Items { get { return items; } }

		/// <summary>The control the bars are docked on.</summary>
		public Control Form
		{
			get { return form; }
			set
			{
				form = value;
				foreach (Bar bar in bars)
					Dock(bar);
			}
		}

		public ImageList Images
		{
			get { return images; }
			set
			{
				images = value;
				foreach (Bar bar in bars)
					bar.Rebuild();
			}
		}

		public void AddBar(Bar bar)
		{
			bars.Add(bar);
			bar.Manager = this;
			bar.Rebuild();
			Dock(bar);
		}

		void Dock(Bar bar)
		{
			if (form != null && bar.ToolStrip.Parent != form)
			{
				bar.ToolStrip.Dock = DockStyle.Top;
				form.Controls.Add(bar.ToolStrip);
			}
		}
	}
}
