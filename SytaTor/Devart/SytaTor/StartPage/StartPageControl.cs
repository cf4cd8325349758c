using System;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.SytaTor.StartPage
{
	using Devart.Shell;

	/// <summary>
	/// The program's start page: under its header, the workspace links with the startup action
	/// and the resource links in a column on the left, the recent comparisons and the recent files
	/// on the right, each in its own frame.
	/// </summary>
	internal sealed class StartPageControl : StartPageControlBase
	{
		/// <summary>
		/// Space between the frames and around them.
		/// </summary>
		const int Spacing = 10;

		/// <summary>
		/// The least height of each frame on the right.
		/// </summary>
		const int MinFrameHeight = 180;

		ContentFrameControl workspaceFrame;
		ContentFrameControl resourcesFrame;
		ContentFrameControl comparisonsFrame;
		ContentFrameControl filesFrame;
		ContentFrameControl[] frames;

		/// <summary>
		/// The container is the one the page is resolved from; the recent comparisons read
		/// snapshot information with its ISnapshotInfoReader, when it has one.
		/// </summary>
		public StartPageControl(IIocContainer container)
		{
			Initialize("startpage_header.png", "startpage_header.png", null, null, "startpage_logo.png", AnchorStyles.Top | AnchorStyles.Right);
			this.Text = StudioSR.StartPageCaption;

			workspaceFrame = AddFrame(StudioSR.StartPageWorkspace, new WorkspaceControl());
			resourcesFrame = AddFrame(StudioSR.StartPageResources, new ResourcesControl());
			comparisonsFrame = AddFrame(StudioSR.StartPageRecentComparisons, new RecentCompareFilesControl(container, null) { RecentFileExtension = ".dcomp" });
			filesFrame = AddFrame(StudioSR.StartPageRecentFiles, new RecentFilesControl { Appearance = new RecentFilesControlAppearance() });
			frames = new ContentFrameControl[] { workspaceFrame, resourcesFrame, comparisonsFrame, filesFrame };
		}

		protected override int MinWidth
		{
			get { return Spacing * 3 + workspaceFrame.Width + 300; }
		}

		ContentFrameControl AddFrame(string caption, IContentControl content)
		{
			ContentFrameControl frame = new ContentFrameControl();
			frame.Text = caption;
			frame.Content = content;
			MainPanel.Controls.Add(frame);
			return frame;
		}

		protected override void DoFillContent()
		{
			foreach (ContentFrameControl frame in frames)
				frame.Content.Fill();
		}

		/// <summary>
		/// The left column is as wide as its widest frame needs; the frames on the right share the
		/// rest of the page, down to the minimal size below which the page scrolls.
		/// </summary>
		protected override void DoArrangeContent()
		{
			int top = HeaderHeight + Spacing;
			int leftWidth = Math.Max(workspaceFrame.MinimalSize.Width, resourcesFrame.MinimalSize.Width);
			workspaceFrame.Bounds = new Rectangle(Spacing, top, leftWidth, workspaceFrame.MinimalSize.Height);
			resourcesFrame.Bounds = new Rectangle(Spacing, workspaceFrame.Bottom + Spacing, leftWidth, resourcesFrame.MinimalSize.Height);
			int left = leftWidth + Spacing * 2;
			int width = Math.Max(Math.Max(comparisonsFrame.MinimalSize.Width, filesFrame.MinimalSize.Width), MainPanel.ClientSize.Width - left - Spacing);
			int height = Math.Max(MinFrameHeight, (MainPanel.ClientSize.Height - top - Spacing * 2) / 2);
			comparisonsFrame.Bounds = new Rectangle(left, top, width, height);
			filesFrame.Bounds = new Rectangle(left, comparisonsFrame.Bottom + Spacing, width, height);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (frames != null)
				ArrangeContent();
		}
	}
}
