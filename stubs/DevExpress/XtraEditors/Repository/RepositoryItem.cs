// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms), written from the program's
// callers: the settings of an editor, kept apart from the editor control so a grid can share them.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		int initCount;
		string nullText = string.Empty;
		BorderStyles borderStyle;
		bool readOnly;
		readonly FormatInfo displayFormat = new FormatInfo();
		readonly AppearanceObject appearance = new AppearanceObject();

		public RepositoryItem()
		{
			appearance.Changed += delegate { OnPropertiesChanged(); };
		}

		/// <summary>Raised when a setting changes outside BeginInit/EndInit, and once at EndInit.</summary>
		public event EventHandler PropertiesChanged;

		/// <summary>The registration of the editor these settings belong to.</summary>
		protected internal virtual EditorClassInfo EditorClassInfo
		{
			get { return null; }
		}

		public string NullText
		{
			get { return nullText; }
			set { nullText = value ?? string.Empty; OnPropertiesChanged(); }
		}

		public FormatInfo DisplayFormat { get { return displayFormat; } }

		public AppearanceObject Appearance { get { return appearance; } }

		public BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; OnPropertiesChanged(); }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; OnPropertiesChanged(); }
		}

		/// <summary>Null and DBNull are the editor's empty values.</summary>
		public virtual bool IsNullValue(object editValue)
		{
			return editValue == null || editValue is DBNull;
		}

		public virtual string GetDisplayText(FormatInfo formatInfo, object editValue)
		{
			if (IsNullValue(editValue))
				return NullText;
			return (formatInfo ?? displayFormat).GetDisplayText(editValue);
		}

		public virtual string GetDisplayText(object editValue)
		{
			return GetDisplayText(displayFormat, editValue);
		}

		public virtual void BeginInit()
		{
			initCount++;
		}

		public virtual void EndInit()
		{
			if (initCount > 0 && --initCount == 0)
				OnPropertiesChanged();
		}

		protected void OnPropertiesChanged()
		{
			if (initCount == 0 && PropertiesChanged != null)
				PropertiesChanged(this, EventArgs.Empty);
		}
	}
}
