// Stand-in for DevExpress.XtraEditors.SpinEdit (DevExpress WinForms), written from the program's
// callers: a number editor (decimal Value) with up/down buttons, keys and wheel, kept in range.
using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class SpinEdit : ButtonEdit
	{
		public SpinEdit()
		{
			VScrollBar spin = new VScrollBar();
			spin.Dock = DockStyle.Right;
			spin.Width = SystemInformation.VerticalScrollBarWidth;
			spin.Minimum = -1;
			spin.Maximum = 1;
			spin.LargeChange = 1;
			spin.Value = 0;
			spin.TabStop = false;
			// The scroll bar is a pair of arrows: each click moves it off 0 and is put back.
			spin.ValueChanged += delegate
			{
				if (spin.Value == 0)
					return;
				Step(spin.Value < 0 ? 1 : -1);
				spin.Value = 0;
			};
			Controls.Add(spin);
			spin.SendToBack();
			base.EditValue = 0m;
		}

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemSpinEdit();
		}

		public new RepositoryItemSpinEdit Properties
		{
			get { return (RepositoryItemSpinEdit)base.Properties; }
		}

		public decimal Value
		{
			get { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); }
			set { EditValue = value; }
		}

		/// <summary>Values are kept as decimals within the range of Properties.</summary>
		public override object EditValue
		{
			get { return base.EditValue; }
			set
			{
				decimal d;
				if (value != null && !(value is DBNull) && TryToDecimal(value, out d))
					value = Properties.CheckValue(d);
				base.EditValue = value;
			}
		}

		protected override object ParseEditValue(string text)
		{
			decimal d;
			return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? (object)d : EditValue;
		}

		/// <summary>On leaving, a typed value is brought into range and shown again.</summary>
		protected override void OnMaskBoxValidated()
		{
			base.OnMaskBoxValidated();
			decimal value = Properties.CheckValue(Value);
			if (!Equals(base.EditValue, value))
				EditValue = value;
			else
				OnEditValueChanged();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				Step(e.KeyCode == Keys.Up ? 1 : -1);
				e.Handled = true;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Step(Math.Sign(e.Delta));
		}

		void Step(int direction)
		{
			if (!Properties.ReadOnly && Enabled)
				Value = Value + direction;
		}

		static bool TryToDecimal(object value, out decimal d)
		{
			try { d = Convert.ToDecimal(value, CultureInfo.CurrentCulture); return true; }
			catch (FormatException) { d = 0; return false; }
			catch (InvalidCastException) { d = 0; return false; }
			catch (OverflowException) { d = 0; return false; }
		}
	}
}
