// Stand-in for DevExpress.XtraEditors.BaseEdit (DevExpress WinForms), written from the program's
// callers: a control that edits one value (EditValue) with its settings in Properties.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class BaseEdit : Control, System.ComponentModel.ISupportInitialize
	{
		readonly RepositoryItem properties;
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		object editValue;

		public BaseEdit()
		{
			// A registered editor takes the settings type of its registration, when that type fits.
			properties = CreateRepositoryItem();
			EditorClassInfo info = EditorClassInfo;
			if (info != null && info.PropertiesType != null && info.PropertiesType != properties.GetType()
				&& properties.GetType().IsAssignableFrom(info.PropertiesType))
				properties = (RepositoryItem)Activator.CreateInstance(info.PropertiesType, true);
			properties.Appearance.Owner = this;
			properties.PropertiesChanged += delegate { OnPropertiesChanged(); };
			SetStyle(ControlStyles.Selectable, true);
		}

		/// <summary>The registration this editor belongs to; null for a plain editor.</summary>
		/// <summary>Batch initialization, as a designer's code brackets it; nothing to defer here.</summary>
		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}

		protected virtual EditorClassInfo EditorClassInfo
		{
			get { return null; }
		}

		protected virtual RepositoryItem CreateRepositoryItem()
		{
			return new RepositoryItem();
		}

		public RepositoryItem Properties { get { return properties; } }

		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

		public BorderStyles BorderStyle
		{
			get { return properties.BorderStyle; }
			set { properties.BorderStyle = value; }
		}

		public bool AutoSizeInLayoutControl { get; set; }

		public event EventHandler EditValueChanged;

		public virtual object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value))
					return;
				editValue = value;
				OnEditValueChanged();
			}
		}

		/// <summary>Stores a value that came from the user's typing, without showing it again.</summary>
		internal void SetEditValueFromText(object value)
		{
			if (Equals(editValue, value))
				return;
			editValue = value;
			RaiseEditValueChanged();
		}

		protected virtual void OnEditValueChanged()
		{
			RaiseEditValueChanged();
		}

		internal void RaiseEditValueChanged()
		{
			if (EditValueChanged != null)
				EditValueChanged(this, EventArgs.Empty);
		}

		/// <summary>Applies the settings to the control; called whenever Properties change.</summary>
		protected virtual void OnPropertiesChanged()
		{
			Invalidate();
		}

		Control innerControl;

		/// <summary>
		/// The focusable control inside the editor. It takes the editor's focus and its tab stop, so
		/// tabbing moves through the inner control and never stops on the editor itself.
		/// </summary>
		internal Control InnerControl
		{
			get { return innerControl; }
			set
			{
				innerControl = value;
				base.TabStop = false;
			}
		}

		public new bool TabStop
		{
			get { return innerControl != null ? innerControl.TabStop : base.TabStop; }
			set { if (innerControl != null) innerControl.TabStop = value; else base.TabStop = value; }
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (innerControl != null)
				innerControl.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				properties.Dispose();
			base.Dispose(disposing);
		}
	}
}
