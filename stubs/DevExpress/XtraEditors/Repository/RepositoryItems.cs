// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms), written from the program's
// callers: the settings of the text, button, combo, spin, date and check editors.
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemTextEdit : RepositoryItem
	{
		int maxLength;
		char passwordChar;
		readonly MaskProperties mask = new MaskProperties();

		public RepositoryItemTextEdit()
		{
			mask.Changed += delegate { OnPropertiesChanged(); };
		}

		/// <summary>Most characters the text may hold; 0 for no limit.</summary>
		public int MaxLength
		{
			get { return maxLength; }
			set { maxLength = value; OnPropertiesChanged(); }
		}

		public char PasswordChar
		{
			get { return passwordChar; }
			set { passwordChar = value; OnPropertiesChanged(); }
		}

		public MaskProperties Mask { get { return mask; } }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		readonly EditorButtonCollection buttons = new EditorButtonCollection();
		TextEditStyles textEditStyle;

		public RepositoryItemButtonEdit()
		{
			buttons.CollectionChanged += delegate { OnPropertiesChanged(); };
		}

		public EditorButtonCollection Buttons { get { return buttons; } }

		public TextEditStyles TextEditStyle
		{
			get { return textEditStyle; }
			set { textEditStyle = value; OnPropertiesChanged(); }
		}
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		readonly ComboBoxItemCollection items = new ComboBoxItemCollection();

		public ComboBoxItemCollection Items { get { return items; } }
	}

	public class RepositoryItemDateEdit : RepositoryItemButtonEdit
	{
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		decimal minValue, maxValue;
		bool isFloatValue = true;

		/// <summary>Lowest value; when MinValue and MaxValue are both 0 the value is not limited.</summary>
		public decimal MinValue
		{
			get { return minValue; }
			set { minValue = value; OnPropertiesChanged(); }
		}

		public decimal MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; OnPropertiesChanged(); }
		}

		/// <summary>False rounds values to whole numbers.</summary>
		public bool IsFloatValue
		{
			get { return isFloatValue; }
			set { isFloatValue = value; OnPropertiesChanged(); }
		}

		/// <summary>The value rounded and kept within MinValue..MaxValue.</summary>
		public decimal CheckValue(decimal value)
		{
			if (!isFloatValue)
				value = Math.Round(value);
			if (minValue != 0 || maxValue != 0)
				value = Math.Max(minValue, Math.Min(maxValue, value));
			return value;
		}
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption = string.Empty;
		bool autoWidth;

		public string Caption
		{
			get { return caption; }
			set { caption = value ?? string.Empty; OnPropertiesChanged(); }
		}

		/// <summary>True makes the editor as wide as its caption.</summary>
		public bool AutoWidth
		{
			get { return autoWidth; }
			set { autoWidth = value; OnPropertiesChanged(); }
		}
	}
}
