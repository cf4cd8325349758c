// Stand-in for DevExpress.XtraEditors.TextEdit (DevExpress WinForms), written from the program's
// callers: a single-line text editor on a TextBox (MaskBox), with an input mask and password char.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data.Mask;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class TextEdit : BaseEdit
	{
		readonly TextBoxMaskBox box;
		MaskManager maskManager;
		string acceptedText = string.Empty;
		bool showingValue;

		public TextEdit()
		{
			box = new TextBoxMaskBox();
			box.Dock = DockStyle.Fill;
			box.TextChanged += OnBoxTextChanged;
			box.Validated += delegate { OnMaskBoxValidated(); };
			box.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
			box.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
			box.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
			box.MouseDown += delegate(object s, MouseEventArgs e) { OnMaskBoxMouseDown(e); };
			Controls.Add(box);
			InnerControl = box;
			Size = new Size(100, box.PreferredHeight);
			OnPropertiesChanged();
		}

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemTextEdit();
		}

		public new RepositoryItemTextEdit Properties
		{
			get { return (RepositoryItemTextEdit)base.Properties; }
		}

		/// <summary>The text box inside the editor.</summary>
		public TextBoxMaskBox MaskBox { get { return box; } }

		public override string Text
		{
			get { return box != null ? box.Text : base.Text; }
			set { if (box != null) box.Text = value ?? string.Empty; }
		}

		public override object EditValue
		{
			get { return base.EditValue; }
			set { base.EditValue = value; }
		}

		/// <summary>The manager that decides which texts the mask accepts.</summary>
		protected virtual MaskManager CreateMaskManager(MaskProperties mask)
		{
			return mask.CreateDefaultMaskManager();
		}

		/// <summary>Shows the edit value in the text box as its display text.</summary>
		protected virtual void UpdateMaskBoxDisplayText()
		{
			if (MaskBox != null)
				MaskBox.SetEditValue(EditValue, Properties.GetDisplayText(EditValue), false);
		}

		/// <summary>The value a typed text stands for; the text itself for a text editor.</summary>
		protected virtual object ParseEditValue(string text)
		{
			return text;
		}

		protected virtual void OnMaskBoxValidated()
		{
		}

		protected virtual void OnMaskBoxMouseDown(MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		protected override void OnEditValueChanged()
		{
			showingValue = true;
			try { UpdateMaskBoxDisplayText(); }
			finally { showingValue = false; }
			base.OnEditValueChanged();
		}

		protected override void OnPropertiesChanged()
		{
			if (box == null)
				return;
			RepositoryItemTextEdit p = Properties;
			box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
			box.PasswordChar = p.PasswordChar;
			box.ReadOnly = p.ReadOnly || IsTextReadOnly;
			box.BorderStyle = p.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
				: System.Windows.Forms.BorderStyle.Fixed3D;
			box.Font = p.Appearance.Font;
			box.TextAlign = p.Appearance.TextOptions.HAlignment == Utils.HorzAlignment.Far ? HorizontalAlignment.Right
				: p.Appearance.TextOptions.HAlignment == Utils.HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
			maskManager = CreateMaskManager(p.Mask);
			base.OnPropertiesChanged();
		}

		/// <summary>True when the text may only be chosen, not typed.</summary>
		protected virtual bool IsTextReadOnly
		{
			get { return false; }
		}

		void OnBoxTextChanged(object sender, EventArgs e)
		{
			if (!showingValue && maskManager != null && !maskManager.IsMatch(box.Text))
			{
				// A text the mask refuses is taken back.
				int pos = Math.Max(0, box.SelectionStart - 1);
				box.Text = acceptedText;
				box.SelectionStart = Math.Min(pos, acceptedText.Length);
				return;
			}
			acceptedText = box.Text;
			if (!showingValue)
				SetEditValueFromText(ParseEditValue(box.Text));
			OnTextChanged(EventArgs.Empty);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			OnPropertiesChanged();
		}
	}
}
