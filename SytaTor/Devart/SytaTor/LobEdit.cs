using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Devart.SytaTor
{
	/// <summary>
	/// Editor of a large value: the cell shows the value's text, the button opens a window that
	/// edits it through the LOB of the editor's registration.
	/// </summary>
	public class LobEdit : ButtonEdit
	{
		private static readonly EditorButton ellipsisButton = new EditorButton(ButtonPredefines.Ellipsis);

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemLobEdit();
		}

		protected override EditorButton DefaultButton
		{
			get { return ellipsisButton; }
		}

		protected override void OnClickButton(EditorButton button)
		{
			if (button.Kind == ButtonPredefines.Ellipsis)
				ShowEditor();
			base.OnClickButton(button);
		}

		/// <summary>
		/// Shows the value's text; OK stores the edited text through the LOB as the new value.
		/// </summary>
		private void ShowEditor()
		{
			LobEditorClassInfo info = EditorClassInfo as LobEditorClassInfo;
			Lob lob = info != null ? info.LobData : new Lob(EditValue is byte[]);
			lob.Value = EditValue;
			using (Form form = new Form())
			using (TextBox box = new TextBox())
			using (Button ok = new Button())
			using (Button cancel = new Button())
			{
				form.Text = Text;
				form.ClientSize = new Size(480, 320);
				form.StartPosition = FormStartPosition.CenterParent;
				box.Multiline = true;
				box.ScrollBars = ScrollBars.Both;
				box.ReadOnly = Properties.ReadOnly;
				box.Text = lob.Text;
				box.SetBounds(8, 8, 464, 268);
				box.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(316, 286, 75, 25);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(397, 286, 75, 25);
				ok.Anchor = cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				form.Controls.AddRange(new Control[] { box, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				if (form.ShowDialog(this) != DialogResult.OK || Properties.ReadOnly)
					return;
				try
				{
					lob.Text = box.Text;
				}
				catch (FormatException ex)
				{
					ServiceManager.Messages.ShowError(this, ex.Message);
					return;
				}
				EditValue = lob.Value;
			}
		}
	}
}
