/*
 * Builds a fixed dialog that sizes itself to its content. A two-column table holds the icon and a
 * wrapped message, with a right-aligned row of caller-named buttons spanning both columns below.
 * Every button closes the form with DialogResult.OK after recording its own index, so callers read
 * Result rather than the dialog result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// A message box with buttons of the caller's choosing; Result is the index of the button
	/// chosen.
	/// </summary>
	internal sealed class CustomMessageForm : Form
	{
		public CustomMessageForm(string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageBoxIcon icon)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// Closing without pressing a button, for example from the title bar, leaves Result at
			// cancelButton.
			Result = cancelButton;

			TableLayoutPanel layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(10) };
			// Only Question, Warning, Error and Information map to a system icon; any other value
			// leaves the picture empty.
			Icon systemIcon = icon == MessageBoxIcon.Question ? SystemIcons.Question : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
				: icon == MessageBoxIcon.Error ? SystemIcons.Error : icon == MessageBoxIcon.Information ? SystemIcons.Information : null;
			layout.Controls.Add(new PictureBox { Image = systemIcon == null ? null : systemIcon.ToBitmap(), Size = new Size(36, 36) }, 0, 0);
			// A maximum width of 400 with height 0 wraps long messages instead of widening the
			// dialog.
			layout.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(6) }, 1, 0);
			FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
			// Buttons are added last to first into a right-to-left flow, so they appear left to
			// right in array order.
			for (int i = buttons.Length - 1; i >= 0; i--)
			{
				// A copy local to the loop, so each click handler captures its own index.
				int index = i;
				Button button = new Button { Text = buttons[i], Name = "button" + i, DialogResult = DialogResult.OK, AutoSize = true };
				button.Click += delegate { Result = index; };
				buttonPanel.Controls.Add(button);
				// An index outside the array for defaultButton or cancelButton sets no accept or
				// cancel button.
				if (i == defaultButton)
					AcceptButton = button;
				if (i == cancelButton)
					CancelButton = button;
			}
			layout.Controls.Add(buttonPanel, 0, 1);
			layout.SetColumnSpan(buttonPanel, 2);
			Controls.Add(layout);
		}

		public int Result { get; private set; }
	}
}
