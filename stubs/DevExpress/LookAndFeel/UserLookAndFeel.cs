// Stand-in for DevExpress.LookAndFeel (DevExpress WinForms), written from the program's callers:
// the paint style a control uses instead of the application default.
using System;

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

	public class UserLookAndFeel
	{
		LookAndFeelStyle style = LookAndFeelStyle.Skin;
		bool useDefault = true;

		public LookAndFeelStyle Style
		{
			get { return style; }
			set { style = value; OnChanged(); }
		}

		public bool UseDefaultLookAndFeel
		{
			get { return useDefault; }
			set { useDefault = value; OnChanged(); }
		}

		public event EventHandler StyleChanged;

		void OnChanged()
		{
			if (StyleChanged != null)
				StyleChanged(this, EventArgs.Empty);
		}
	}
}
