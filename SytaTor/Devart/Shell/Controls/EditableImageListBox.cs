using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// A list box whose selected item the user renames in place: F2 opens an edit box over the
	/// item, Enter ends the edit and Escape or leaving the box cancels it.
	/// </summary>
	public class EditableImageListBox : ListBox
	{
		TextBox editor;

		public EditableImageListBox()
		{
			// Room below the text line, so Mono does not cut the underscores of the items.
			ItemHeight = Font.Height + 4;
		}

		public event CancelEventHandler BeginEditItem;

		public event EventHandler<EndEditItemEventArgs> EndEditItem;

		public bool IsEditing
		{
			get { return editor != null; }
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2 && !IsEditing && SelectedIndex >= 0)
			{
				BeginEdit();
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Opens the edit box over the selected item unless a BeginEditItem handler cancels.
		/// </summary>
		public void BeginEdit()
		{
			CancelEventArgs args = new CancelEventArgs();
			if (BeginEditItem != null)
				BeginEditItem(this, args);
			if (args.Cancel || SelectedIndex < 0)
				return;
			editor = new TextBox { Bounds = GetItemRectangle(SelectedIndex), Text = GetItemText(SelectedItem) };
			// Enter and Escape belong to the edit box, not to the form's accept and cancel buttons.
			editor.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e)
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
					e.IsInputKey = true;
			};
			editor.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
				{
					EndEdit(e.KeyCode == Keys.Escape);
					e.Handled = e.SuppressKeyPress = true;
				}
			};
			editor.LostFocus += delegate { EndEdit(true); };
			Controls.Add(editor);
			editor.Focus();
			editor.SelectAll();
		}

		void EndEdit(bool cancel)
		{
			if (editor == null)
				return;
			TextBox box = editor;
			editor = null;
			Controls.Remove(box);
			box.Dispose();
			if (EndEditItem != null)
				EndEditItem(this, new EndEditItemEventArgs(cancel ? null : box.Text, cancel));
			Refresh();
			Focus();
		}
	}
}
