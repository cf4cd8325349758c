/*
 * Builds one start-page group: an optional image centred at the top, a caption label under it, and
 * an inner panel that holds command tiles stacked vertically. AddCommand looks the command up
 * through ServiceManager, builds a CommandPictureBox styled with the group's current font and
 * colors, and adds it to both the inner panel and the commands list. ArrangeContent then sorts
 * that list by Position and stacks the tiles. AdjustControls recomputes the header and panel
 * geometry after every resize or caption change and derives MinHeight, which OnPaint also uses to
 * place the separator image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell.Common.Utils;
using Devart.Shell;
using WinUtils = Devart.Shell.Common.Utils.WinUtils;

namespace Devart.SytaTor.StartPage
{
    /// <summary>
    /// Groups command in collumns
    /// </summary>
    internal class CommandsGroupBox : Panel
    {
        /// <summary>
        /// Left offset shared by the caption label and the commands panel; zero keeps both flush
        /// with the group's left edge.
        /// </summary>
        private const int GroupNameIndent = 0;
        /// <summary>
        /// Lower bound that AdjustControls applies to each tile's Left, so a CommandIndentLeft
        /// below 5 still leaves a 5 pixel margin.
        /// </summary>
        private const int MinCommandLeftPosition = 5;

        private TransparentPictureBox imageBox;
        private Label lbCaption;
        private TransparentPictureBox commandsPanel;

        private Color commandLabelColor;
        private Color commandLabelSelectedColor;
        private Color? commandDescriptionColor;

        /// <summary>
        /// Kept alongside commandsPanel.Controls so the tiles can be sorted by Position; AddCommand
        /// and ClearCommands update both collections together.
        /// </summary>
        private List<Devart.SytaTor.StartPage.CommandPictureBox> commands;
        /// <summary>
        /// Width of the widest tile, recomputed by each ArrangeContent pass.
        /// </summary>
        private int commandsWidth;

        private int commandIndentLeft;

        private Image groupSeparatorImage;

        public CommandsGroupBox(Image groupImage, Image groupSeparatorImage, int captionFontSize)
        {
            this.DoubleBuffered = true;

            // Layout is suspended while the child controls are created, and resumed with an
            // explicit PerformLayout at the end of the constructor.
            this.SuspendLayout();

            imageBox = new TransparentPictureBox();
            this.Controls.Add(imageBox);

            lbCaption = new Label();
            lbCaption.BackColor = Color.Transparent;
            lbCaption.TextAlign = ContentAlignment.MiddleCenter;
            // ForeColor and Font are set on the group panel itself; the caption label gets them
            // through WinForms ambient properties until CaptionForeColor or CaptionFont is
            // assigned to it directly.
            ForeColor = Color.FromArgb(193, 39, 45);
            WinUtils.FixFPU();
            Font = new Font("Tahoma", captionFontSize, FontStyle.Regular);
            this.Controls.Add(lbCaption);

            commandsPanel = new TransparentPictureBox();
            commandsPanel.Left = GroupNameIndent;
            this.Controls.Add(commandsPanel);

            // The list must exist before SetImage runs, because SetImage calls AdjustControls,
            // which iterates it.
            commands = new List<CommandPictureBox>();
            this.groupSeparatorImage = groupSeparatorImage;

            // Through AdjustControls, this positions the caption and the commands panel for the
            // initial size before any command is added.
            SetImage(groupImage);
            WinUtils.FixFPU();

            // Read only inside AddCommand, so changing CommandFont later affects only tiles added
            // afterwards.
            CommandFont = new Font("Tahoma", 10, FontStyle.Regular);
            CommandLabelColor = CommandPictureBox.DefaultLabelColor;
            CommandLabelSelectedColor = CommandPictureBox.DefaultLabelSelectedColor;

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Properties

        public bool CommandsAutoScroll
        {
            get { return commandsPanel.AutoScroll; }
            set { commandsPanel.AutoScroll = value; }
        }

        public Color CaptionForeColor
        {
            get { return lbCaption.ForeColor; }
            set { lbCaption.ForeColor = value; }
        }

        public Font CaptionFont
        {
            get { return lbCaption.Font; }
            set { lbCaption.Font = value; }
        }

        /// <summary>
        /// Used as the gap between stacked tiles in ArrangeContent and between the caption and the
        /// panel in AdjustControls; as an auto-property it triggers neither, so a later
        /// ArrangeContent or resize is needed to apply it.
        /// </summary>
        public int CommandIndentTop { get; set; }

        public int CommandIndentLeft
        {
            get { return commandIndentLeft; }
            set
            {
                // Tiles are re-laid out only when the indent actually changes.
                if (commandIndentLeft != value)
                {
                    commandIndentLeft = value;
                    ArrangeContent();
                }
            }
        }

        public Font CommandFont { get; set; }

        public Color CommandLabelColor
        {
            get { return commandLabelColor; }
            set
            {
                if (commandLabelColor != value)
                {
                    commandLabelColor = value;
                    // Existing tiles get the new color here; tiles added later receive it in
                    // AddCommand.
                    foreach (CommandPictureBox command in commands)
                        command.LabelForeColor = value;
                }
            }
        }

        public Color CommandLabelSelectedColor
        {
            get { return commandLabelSelectedColor; }
            set
            {
                if (commandLabelSelectedColor != value)
                {
                    commandLabelSelectedColor = value;
                    foreach (CommandPictureBox command in commands)
                        command.LabelSelectedForeColor = value;
                }
            }
        }

        public Color? CommandDescriptionColor
        {
            get { return commandDescriptionColor; }
            set
            {
                if (commandDescriptionColor != value)
                {
                    commandDescriptionColor = value;
                    foreach (CommandPictureBox command in commands)
                        command.DescriptionForeColor = commandDescriptionColor.Value;
                }
            }
        }

        /// <summary>
        /// Applied to a tile only when it is created in AddCommand.
        /// </summary>
        public Color? RecentListBorderColor { get; set; }

        /// <summary>
        /// AdjustControls overwrites this on every resize or caption change, so an assigned value
        /// lasts only until the next layout pass.
        /// </summary>
        public int MinHeight { get; set; }

        public int Position { get; set; }

        public string Caption
        {
            get { return lbCaption.Text; }
            set
            {
                lbCaption.Text = value;
                // A new caption can change the label's height, so the panel below it is
                // repositioned.
                AdjustControls();
            }
        }

        public CommandPictureBox AddCommand(string commandName, string commandGroup, string caption, int position, Image image, Image hotImage)
        {
            // Overload for commands without a recent-file list: null provider and filter, image id
            // -1 and no buttons.
            return AddCommand(commandName, commandGroup, caption, position, image, hotImage, null, null, -1, false);
        }

        public CommandPictureBox AddCommand(string commandName, string commandGroup, string caption, int position, Image image, Image hotImage,
         IRecentFileProvider recentFileProvider, string extensionFilter, int recentItemImageId, bool withButtons)
        {
            // When the command is not registered, nothing is created or added and null is
            // returned, so callers must check the result.
            Devart.Shell.ICommand command = Devart.Shell.ServiceManager.Commands.FindCommand(commandName, commandGroup);

            if (command == null)
                return null;

            CommandPictureBox commandBox = new CommandPictureBox(command, caption, position, image, hotImage);
            commandBox.AssignRecentList(recentFileProvider, extensionFilter, recentItemImageId, withButtons);

            commandBox.LabelFont = CommandFont;
            commandBox.LabelForeColor = CommandLabelColor;
            commandBox.LabelSelectedForeColor = CommandLabelSelectedColor;
            if (CommandDescriptionColor != null)
            {
                if (CommandDescriptionColor != null)
                    commandBox.DescriptionForeColor = (Color)CommandDescriptionColor;
            }

            if (RecentListBorderColor != null)
            {
                if (RecentListBorderColor != null)
                    commandBox.RecentListBorderColor = RecentListBorderColor.Value;
            }

            // The tile is added but not yet positioned; ArrangeContent places it.
            commandsPanel.Controls.Add(commandBox);

            commands.Add(commandBox);
            return commandBox;
        }

        public void ClearCommands()
        {
            commandsPanel.Controls.Clear();
            commands.Clear();
        }

        public void ArrangeContent()
        {
            // Tiles are ordered by Position before stacking; List.Sort is not stable, so tiles
            // with equal Position may come out in any order.
            commands.Sort(
                delegate(CommandPictureBox x, CommandPictureBox y)
                {
                    return x.Position.CompareTo(y.Position);
                }
            );

            // Tiles are stacked from the panel's top. Example: heights 40 and 30 with
            // CommandIndentTop 6 and CommandIndentLeft 10 place them at (10,0) and (10,46).
            int top = 0;
            this.commandsWidth = 0;
            for (int i = 0; i < commands.Count; i++)
            {
                CommandPictureBox commandBox = commands[i];

                commandBox.Location = new Point(CommandIndentLeft, top);
                top += commandBox.Height + CommandIndentTop;

                this.commandsWidth = Math.Max(commandsWidth, commandBox.Width);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.groupSeparatorImage != null)
            {
                int w = this.groupSeparatorImage.Width;
                // The separator is centred vertically within MinHeight and drawn flush with the
                // right edge. Example: MinHeight 120 and an image 100 high give top 10; an image
                // taller than MinHeight is clamped to top 0.
                int top = (MinHeight - this.groupSeparatorImage.Height) / 2;

                if (top < 0)
                    top = 0;

                e.Graphics.DrawImage(this.groupSeparatorImage, new Point(ClientRectangle.Width - w, top));
            }
        }

        #endregion

        #region Overriden methods

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // Keeps the inner panel's background matching the group's.
            commandsPanel.BackColor = BackColor;
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);

            AdjustControls();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets image
        /// </summary>
        private void SetImage(Image image)
        {
            imageBox.Image = image;

            // With no image the box collapses, so the caption starts at the box's top instead of
            // below an empty image area.
            if (image == null)
                imageBox.Height = 0;

            AdjustControls();
        }

        private void AdjustControls()
        {
            // Centres the image horizontally; with a width of 200 and an image box of 64, Left
            // becomes 68.
            imageBox.Left = (Width - imageBox.Width) / 2;
            lbCaption.Location = new Point(GroupNameIndent, imageBox.Bottom);
            lbCaption.Width = Width;

            commandsPanel.Top = lbCaption.Bottom + CommandIndentTop;
            commandsPanel.Width = Width - 2;
            // Leaves a 2 pixel margin on the right and bottom of the group.
            commandsPanel.Height = Height - commandsPanel.Top - 2;

            int commandsHeight = 0;
            foreach (CommandPictureBox commandBox in commands)
            {
                // Only Left is set here. After ArrangeContent places tiles at CommandIndentLeft,
                // this pass raises any value below 5 to 5.
                commandBox.Left = Math.Max(MinCommandLeftPosition, CommandIndentLeft);
                commandBox.AdjustControls();

                commandsHeight += commandBox.Height;
            }

            // Sum of caption bottom, one gap, all tile heights and 5 pixels; gaps between tiles
            // are not included. Example: caption bottom 50, gap 6 and tiles 40 and 30 give 131.
            MinHeight = lbCaption.Bottom + CommandIndentTop + commandsHeight + 5;
        }
        #endregion
    }
}
