// Stand-in for DevExpress.XtraEditors.ButtonEdit (DevExpress WinForms), written from the program's
// callers: a text editor with buttons at its right (Properties.Buttons) that raise ButtonClick.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class ButtonEdit : TextEdit
	{
		FlowLayoutPanel buttonPanel;

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemButtonEdit();
		}

		public new RepositoryItemButtonEdit Properties
		{
			get { return (RepositoryItemButtonEdit)base.Properties; }
		}

		public event ButtonPressedEventHandler ButtonClick;

		/// <summary>The button shown when Properties.Buttons is empty; null for none.</summary>
		protected virtual EditorButton DefaultButton
		{
			get { return null; }
		}

		protected override bool IsTextReadOnly
		{
			get { return Properties.TextEditStyle != TextEditStyles.Standard; }
		}

		protected virtual void OnClickButton(EditorButton button)
		{
			if (ButtonClick != null)
				ButtonClick(this, new ButtonPressedEventArgs(button));
		}

		/// <summary>A click in a text that can't be typed acts on the first button.</summary>
		protected override void OnMaskBoxMouseDown(MouseEventArgs e)
		{
			base.OnMaskBoxMouseDown(e);
			EditorButton first = Properties.Buttons.Count > 0 ? Properties.Buttons[0] : DefaultButton;
			if (IsTextReadOnly && e.Button == MouseButtons.Left && first != null && first.Enabled)
				OnClickButton(first);
		}

		protected override void OnPropertiesChanged()
		{
			base.OnPropertiesChanged();
			if (MaskBox == null)
				return;
			if (buttonPanel == null)
			{
				buttonPanel = new FlowLayoutPanel();
				buttonPanel.Dock = DockStyle.Right;
				buttonPanel.AutoSize = true;
				buttonPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
				buttonPanel.WrapContents = false;
				buttonPanel.Margin = buttonPanel.Padding = Padding.Empty;
				Controls.Add(buttonPanel);
				buttonPanel.SendToBack();
				MaskBox.BringToFront();
			}
			buttonPanel.Controls.Clear();
			foreach (EditorButton b in Properties.Buttons)
				AddButton(b);
			if (Properties.Buttons.Count == 0 && DefaultButton != null)
				AddButton(DefaultButton);
		}

		void AddButton(EditorButton editorButton)
		{
			if (!editorButton.Visible)
				return;
			// Each visible button becomes a WinForms Button placed in a panel docked to the right,
			// with its text taken from Glyph; the DevExpress ButtonEdit instead draws its buttons
			// itself inside the editor and hosts no child controls for them.
			Button button = new Button();
			button.Text = editorButton.Glyph;
			button.Font = new Font(FontFamily.GenericSansSerif, 6f);
			button.Enabled = editorButton.Enabled;
			button.Margin = Padding.Empty;
			button.TabStop = false;
			button.Size = new Size(Math.Max(18, MaskBox.PreferredHeight), MaskBox.PreferredHeight);
			button.Click += delegate { OnClickButton(editorButton); };
			buttonPanel.Controls.Add(button);
		}
	}
}
