// Stand-in for DevExpress.XtraEditors.DateEdit (DevExpress WinForms), written from the program's
// callers: a date editor whose combo button drops down a calendar.
using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class DateEdit : ButtonEdit
	{
		static readonly EditorButton comboButton = new EditorButton(ButtonPredefines.Combo);

		protected override RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItemDateEdit();
		}

		public new RepositoryItemDateEdit Properties
		{
			get { return (RepositoryItemDateEdit)base.Properties; }
		}

		protected override EditorButton DefaultButton
		{
			get { return comboButton; }
		}

		/// <summary>An empty text is no value; a text that is no date keeps the value.</summary>
		protected override object ParseEditValue(string text)
		{
			DateTime d;
			if (string.IsNullOrEmpty(text) || text == Properties.NullText)
				return null;
			return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ? (object)d : EditValue;
		}

		protected override void OnClickButton(EditorButton button)
		{
			if (button.Kind == ButtonPredefines.Combo && !Properties.ReadOnly)
				ShowPopup();
			base.OnClickButton(button);
		}

		/// <summary>Drops down a calendar; the chosen day keeps the time of the current value.</summary>
		void ShowPopup()
		{
			MonthCalendar calendar = new MonthCalendar();
			calendar.MaxSelectionCount = 1;
			DateTime current = EditValue is DateTime ? (DateTime)EditValue : DateTime.Today;
			calendar.SetDate(current);
			ToolStripDropDown drop = new ToolStripDropDown();
			drop.Items.Add(new ToolStripControlHost(calendar));
			calendar.DateSelected += delegate(object s, DateRangeEventArgs e)
			{
				EditValue = e.Start.Date + current.TimeOfDay;
				drop.Close();
			};
			drop.Closed += delegate { BeginInvoke((MethodInvoker)drop.Dispose); };
			drop.Show(this, 0, Height);
		}
	}
}
