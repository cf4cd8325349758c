// Stand-in for DevExpress.XtraEditors.CheckEdit (DevExpress WinForms), written from the program's
// callers: a check box whose caption is Properties.Caption and whose edit value is Checked.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class CheckEdit : BaseEdit
	{
		readonly CheckBox box;

		public CheckEdit()
		{
			box = new CheckBox();
			box.Dock = DockStyle.Fill;
			box.CheckStateChanged += delegate { SyncState(); };
			box.CheckedChanged += delegate { SyncState(); };
			box.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
			Controls.Add(box);
			InnerControl = box;
			Size = new Size(75, 19);
			base.EditValue = false;
			OnPropertiesChanged();
		}

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemCheckEdit();
		}

		public new RepositoryItemCheckEdit Properties
		{
			get { return (RepositoryItemCheckEdit)base.Properties; }
		}

		public event EventHandler CheckedChanged;

		public bool Checked
		{
			get { return box.Checked; }
			set { box.Checked = value; }
		}

		public CheckState CheckState
		{
			get { return box.CheckState; }
			set { box.CheckState = value; }
		}

		/// <summary>The caption; the same as Properties.Caption.</summary>
		public override string Text
		{
			get { return Properties.Caption; }
			set { Properties.Caption = value; }
		}

		/// <summary>True, false, or null/DBNull for the grayed state.</summary>
		public override object EditValue
		{
			get { return base.EditValue; }
			set
			{
				base.EditValue = value;
				if (box == null)
					return;
				box.CheckState = value is bool ? ((bool)value ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate;
				SyncState();
			}
		}

		CheckState lastState;

		/// <summary>Takes the box's state as the edit value and raises the change events once.</summary>
		void SyncState()
		{
			CheckState state = box.CheckState;
			if (state == lastState)
				return;
			bool wasChecked = lastState == CheckState.Checked;
			lastState = state;
			EditValue = state == CheckState.Indeterminate ? null : (object)(state == CheckState.Checked);
			if (wasChecked != box.Checked && CheckedChanged != null)
				CheckedChanged(this, EventArgs.Empty);
		}

		protected override void OnPropertiesChanged()
		{
			if (box == null)
				return;
			if (box.Text != Properties.Caption)
			{
				box.Text = Properties.Caption;
				OnTextChanged(EventArgs.Empty);
			}
			box.Enabled = !Properties.ReadOnly;
			box.Font = Properties.Appearance.Font;
			// The box and its caption's text (Mono's preferred size of a check box leaves the text out).
			if (Properties.AutoWidth)
				Width = Math.Max(box.GetPreferredSize(Size.Empty).Width, TextRenderer.MeasureText(box.Text, box.Font).Width + 24);
			base.OnPropertiesChanged();
		}
	}
}
