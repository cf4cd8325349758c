// Stand-in for DevExpress.XtraEditors.ComboBoxEdit (DevExpress WinForms), written from the
// program's callers: a button editor whose combo button drops down Properties.Items to choose from.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class ComboBoxEdit : ButtonEdit
	{
		static readonly EditorButton comboButton = new EditorButton(ButtonPredefines.Combo);

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemComboBox();
		}

		public new RepositoryItemComboBox Properties
		{
			get { return (RepositoryItemComboBox)base.Properties; }
		}

		protected override EditorButton DefaultButton
		{
			get { return comboButton; }
		}

		/// <summary>Index of the edit value in Properties.Items; -1 sets no value.</summary>
		public int SelectedIndex
		{
			get { return Properties.Items.IndexOf(EditValue); }
			set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
		}

		/// <summary>The typed text stands for the item showing that text, when there is one.</summary>
		protected override object ParseEditValue(string text)
		{
			foreach (object item in Properties.Items)
				if (Properties.GetDisplayText(item) == text)
					return item;
			return text;
		}

		protected override void OnClickButton(EditorButton button)
		{
			if (button.Kind == ButtonPredefines.Combo)
				ShowPopup();
			base.OnClickButton(button);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			int count = Properties.Items.Count;
			if (e.Handled || count == 0)
				return;
			if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
				ShowPopup();
			else if (e.KeyCode == Keys.Down)
				SelectedIndex = Math.Min(count - 1, SelectedIndex + 1);
			else if (e.KeyCode == Keys.Up)
				SelectedIndex = Math.Max(0, SelectedIndex - 1);
			else
				return;
			e.Handled = true;
		}

		/// <summary>Drops down the items under the editor; choosing one makes it the edit value.</summary>
		void ShowPopup()
		{
			if (Properties.Items.Count == 0 || Properties.ReadOnly)
				return;
			ContextMenuStrip menu = new ContextMenuStrip();
			int selected = SelectedIndex;
			for (int i = 0; i < Properties.Items.Count; i++)
			{
				object item = Properties.Items[i];
				ToolStripMenuItem mi = new ToolStripMenuItem(Properties.GetDisplayText(item));
				mi.Checked = i == selected;
				mi.Click += delegate { EditValue = item; MaskBox.Focus(); };
				menu.Items.Add(mi);
			}
			menu.MinimumSize = new System.Drawing.Size(Width, 0);
			menu.Closed += delegate { BeginInvoke((MethodInvoker)menu.Dispose); };
			menu.Show(this, 0, Height);
		}
	}
}
