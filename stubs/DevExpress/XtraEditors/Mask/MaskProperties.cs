// Stand-in for DevExpress.XtraEditors.Mask (DevExpress WinForms), written from the program's callers:
// the input mask settings of a text editor.
using System;
using DevExpress.Data.Mask;

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, RegEx }

	public class MaskProperties
	{
		MaskType maskType;
		string editMask = string.Empty;

		public MaskType MaskType
		{
			get { return maskType; }
			set { maskType = value; OnChanged(); }
		}

		public string EditMask
		{
			get { return editMask; }
			set { editMask = value ?? string.Empty; OnChanged(); }
		}

		public bool ShowPlaceHolders { get; set; }

		internal event EventHandler Changed;

		/// <summary>The manager that checks texts against this mask.</summary>
		internal MaskManager CreateDefaultMaskManager()
		{
			if (maskType == MaskType.RegEx && editMask.Length > 0)
				return new RegExpMaskManager(editMask);
			return new MaskManager();
		}

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
