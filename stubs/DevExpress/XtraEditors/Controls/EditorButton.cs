// Stand-in for DevExpress.XtraEditors.Controls (DevExpress WinForms), written from the program's
// callers: the buttons at the right of a button editor, border styles and the editors' event data.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum ButtonPredefines { Ellipsis, Combo, Glyph, Close, DropDownLeftBottom, DropDownRightBottom }

	/// <summary>Standard: the text is edited; DisableTextEditor and HideTextEditor: it is only chosen.</summary>
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }

		public EditorButton(ButtonPredefines kind)
		{
			Kind = kind;
			Enabled = true;
			Visible = true;
		}

		public ButtonPredefines Kind { get; set; }
		public bool Enabled { get; set; }
		public bool Visible { get; set; }

		/// <summary>Text the button shows for its kind.</summary>
		internal string Glyph
		{
			get
			{
				switch (Kind)
				{
					case ButtonPredefines.Combo: return "\u25BC";
					case ButtonPredefines.Ellipsis: return "...";
					case ButtonPredefines.Close: return "\u00D7";
					case ButtonPredefines.DropDownLeftBottom: return "\u25C4";
					case ButtonPredefines.DropDownRightBottom: return "\u25BA";
					default: return string.Empty;
				}
			}
		}
	}

	public class EditorButtonCollection : CollectionBase
	{
		public event EventHandler CollectionChanged;

		public EditorButton this[int index] { get { return (EditorButton)List[index]; } }

		public int Add(EditorButton button) { return List.Add(button); }

		public void AddRange(EditorButton[] buttons)
		{
			foreach (EditorButton b in buttons)
				List.Add(b);
		}

		protected override void OnClearComplete() { OnChanged(); }
		protected override void OnInsertComplete(int index, object value) { OnChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnChanged(); }

		void OnChanged()
		{
			if (CollectionChanged != null)
				CollectionChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>The item list of a combo box editor.</summary>
	public class ComboBoxItemCollection : CollectionBase
	{
		public object this[int index] { get { return List[index]; } set { List[index] = value; } }

		public int Add(object item) { return List.Add(item); }

		public void AddRange(object[] items)
		{
			foreach (object item in items)
				List.Add(item);
		}

		public bool Contains(object item) { return List.Contains(item); }

		public int IndexOf(object item) { return List.IndexOf(item); }

		public void Remove(object item) { List.Remove(item); }
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }

		public EditorButton Button { get; private set; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class OpenLinkEventArgs : EventArgs
	{
		public OpenLinkEventArgs(object editValue) { EditValue = editValue; }

		public object EditValue { get; set; }

		/// <summary>Set by a handler that opened the link itself.</summary>
		public bool Handled { get; set; }
	}

	public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}
