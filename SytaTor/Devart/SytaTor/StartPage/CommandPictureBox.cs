using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.StartPage
{
	/// <summary>
	/// A command tile of a start page group (CommandsGroupBox): its image, which turns to the hot
	/// image under the mouse, and its caption run the command; the command's tooltip shows as the
	/// description below. With a recent file list assigned, the provider's files of the extension
	/// follow as links (as buttons with withButtons) in a bordered list, and a click opens one.
	/// </summary>
	internal class CommandPictureBox : Control
	{
		public static readonly Color DefaultLabelColor = Color.FromArgb(0, 102, 204);
		public static readonly Color DefaultLabelSelectedColor = Color.FromArgb(255, 102, 0);

		const int Spacing = 4;
		const int MaxRecentItems = 5;

		readonly Devart.Shell.ICommand command;
		readonly Image image, hotImage;
		readonly PictureBox picture;
		readonly Label label, description;
		readonly Panel recentList;
		Color labelForeColor = DefaultLabelColor, labelSelectedForeColor = DefaultLabelSelectedColor, recentListBorderColor = SystemColors.ControlDark;

		public CommandPictureBox(Devart.Shell.ICommand command, string caption, int position, Image image, Image hotImage)
		{
			this.command = command;
			this.image = image;
			this.hotImage = hotImage ?? image;
			Position = position;
			picture = new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize, Cursor = Cursors.Hand };
			label = new Label { Text = caption, AutoSize = true, ForeColor = labelForeColor, Cursor = Cursors.Hand };
			description = new Label { Text = command == null ? null : command.ToolTip, AutoSize = true };
			recentList = new Panel { Visible = false };
			recentList.Paint += delegate(object sender, PaintEventArgs e)
			{
				ControlPaint.DrawBorder(e.Graphics, recentList.ClientRectangle, recentListBorderColor, ButtonBorderStyle.Solid);
			};
			foreach (Control hot in new Control[] { picture, label })
			{
				hot.MouseEnter += delegate { SetHot(true); };
				hot.MouseLeave += delegate { SetHot(false); };
				hot.Click += delegate { Run(); };
			}
			Controls.AddRange(new Control[] { picture, label, description, recentList });
			AdjustControls();
		}

		/// <summary>
		/// Where the command stands in its group (CommandsGroupBox.ArrangeContent).
		/// </summary>
		public int Position { get; private set; }

		public Font LabelFont
		{
			get { return label.Font; }
			set { label.Font = value; }
		}

		public Color LabelForeColor
		{
			get { return labelForeColor; }
			set { labelForeColor = label.ForeColor = value; }
		}

		public Color LabelSelectedForeColor
		{
			get { return labelSelectedForeColor; }
			set { labelSelectedForeColor = value; }
		}

		public Color DescriptionForeColor
		{
			get { return description.ForeColor; }
			set { description.ForeColor = value; }
		}

		public Color RecentListBorderColor
		{
			get { return recentListBorderColor; }
			set
			{
				recentListBorderColor = value;
				recentList.Invalidate();
			}
		}

		/// <summary>
		/// Lists the provider's recent files of the extension (all with no filter) under the
		/// command, with the image of the id; no provider, no list.
		/// </summary>
		public void AssignRecentList(IRecentFileProvider recentFileProvider, string extensionFilter, int recentItemImageId, bool withButtons)
		{
			recentList.Controls.Clear();
			if (recentFileProvider != null)
			{
				Image itemImage = recentItemImageId < 0 || ServiceManager.Images == null ? null : ServiceManager.Images.GetImage(recentItemImageId);
				IEnumerable<string> files = recentFileProvider.RecentFiles.Where(f => string.IsNullOrEmpty(extensionFilter) ||
					string.Equals(Path.GetExtension(f), extensionFilter, StringComparison.OrdinalIgnoreCase));
				int top = 1;
				foreach (string file in files.Take(MaxRecentItems))
				{
					string path = file;
					Control item = withButtons
						? (Control)new Button { Image = itemImage, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText }
						: new LinkLabel { Image = itemImage, ImageAlign = ContentAlignment.MiddleLeft, Padding = new Padding(itemImage == null ? 0 : itemImage.Width, 0, 0, 0) };
					item.Text = Path.GetFileName(path);
					item.AutoSize = true;
					item.Location = new Point(1, top);
					item.Click += delegate { ServiceManager.UIShell.OpenEditor(path, null, Guid.Empty, null, null, null, true); };
					recentList.Controls.Add(item);
					top = item.Bottom + 1;
				}
			}
			recentList.Visible = recentList.Controls.Count > 0;
			AdjustControls();
		}

		/// <summary>
		/// Lays out the image, the caption beside it, the description under the caption and the
		/// recent list under them, and sizes the tile to hold them.
		/// </summary>
		public void AdjustControls()
		{
			picture.Location = Point.Empty;
			label.Location = new Point(picture.Right + Spacing, 0);
			description.Location = new Point(label.Left, label.Bottom);
			int bottom = Math.Max(picture.Bottom, string.IsNullOrEmpty(description.Text) ? label.Bottom : description.Bottom);
			int right = Math.Max(label.Right, description.Right);
			if (recentList.Visible)
			{
				int width = recentList.Controls.Cast<Control>().Max(c => c.Right) + 1;
				int height = recentList.Controls.Cast<Control>().Max(c => c.Bottom) + 1;
				recentList.Bounds = new Rectangle(label.Left, bottom + Spacing, width, height);
				bottom = recentList.Bottom;
				right = Math.Max(right, recentList.Right);
			}
			Size = new Size(right, bottom);
		}

		void SetHot(bool hot)
		{
			picture.Image = hot ? hotImage : image;
			label.ForeColor = hot ? labelSelectedForeColor : labelForeColor;
		}

		void Run()
		{
			if (command != null && command.Enabled)
				ServiceManager.Commands.InvokeCommand(command, null);
		}
	}
}
