// Stand-in for DevExpress.Utils (DevExpress WinForms), written from the program's callers:
// the look of an editor or list (colours, font, text alignment and trimming).
using System;
using System.Drawing;

namespace DevExpress.Utils
{
	public enum HorzAlignment { Default, Near, Center, Far }

	public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

	public class AppearanceOptions
	{
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public Trimming Trimming { get; set; }
	}

	/// <summary>
	/// Colours and font of a control. Unset values (empty colour, null font) fall back to the owner
	/// control's own, which is set through <see cref="Owner"/>.
	/// </summary>
	public class AppearanceObject
	{
		Color backColor, foreColor;
		Font font;
		readonly AppearanceOptions options = new AppearanceOptions();
		readonly TextOptions textOptions = new TextOptions();

		public AppearanceObject() { }

		internal AppearanceObject(System.Windows.Forms.Control owner) { Owner = owner; }

		internal System.Windows.Forms.Control Owner { get; set; }

		/// <summary>Raised when a colour or the font changes.</summary>
		public event EventHandler Changed;

		public Color BackColor
		{
			get { return backColor.IsEmpty && Owner != null ? Owner.BackColor : backColor; }
			set { backColor = value; OnChanged(); }
		}

		public Color ForeColor
		{
			get { return foreColor.IsEmpty && Owner != null ? Owner.ForeColor : foreColor; }
			set { foreColor = value; OnChanged(); }
		}

		public Font Font
		{
			get { return font ?? (Owner != null ? Owner.Font : System.Windows.Forms.Control.DefaultFont); }
			set { font = value; options.UseFont = value != null; OnChanged(); }
		}

		public AppearanceOptions Options { get { return options; } }

		public TextOptions TextOptions { get { return textOptions; } }

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>How an editor turns a value into display text.</summary>
	public class FormatInfo
	{
		public string FormatString { get; set; }

		public virtual string GetDisplayText(object value)
		{
			if (value == null || value is DBNull)
				return string.Empty;
			IFormattable f = value as IFormattable;
			if (f != null && !string.IsNullOrEmpty(FormatString))
				return f.ToString(FormatString, null);
			return value.ToString();
		}
	}
}
