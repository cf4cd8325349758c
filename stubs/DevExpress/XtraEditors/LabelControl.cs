// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress WinForms), written from the
// program's callers: a label that sizes itself by AutoSizeMode, can draw a line after its text and
// can show HTML-marked text.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

	public enum LineLocation { Default, Center, Top, Bottom, Left, Right }

	public class LabelControl : Label
	{
		readonly AppearanceObject appearance;
		LabelAutoSizeMode autoSizeMode;
		LineLocation lineLocation;
		bool lineVisible, allowHtml;

		public LabelControl()
		{
			appearance = new AppearanceObject(this);
			appearance.Changed += delegate
			{
				Font = appearance.Font;
				ForeColor = appearance.ForeColor;
				BackColor = appearance.BackColor;
				Invalidate();
			};
			SetStyle(ControlStyles.ResizeRedraw, true);
			AutoSize = true;
		}

		public AppearanceObject Appearance { get { return appearance; } }

		/// <summary>None keeps the size; Vertical fits the height to the wrapped text; others fit the text.</summary>
		public LabelAutoSizeMode AutoSizeMode
		{
			get { return autoSizeMode; }
			set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; PerformLayout(); Invalidate(); }
		}

		public bool LineVisible
		{
			get { return lineVisible; }
			set { lineVisible = value; Invalidate(); }
		}

		public LineLocation LineLocation
		{
			get { return lineLocation; }
			set { lineLocation = value; Invalidate(); }
		}

		/// <summary>True shows the text without its HTML tags (b, i, br, ...).</summary>
		public bool AllowHtmlString
		{
			get { return allowHtml; }
			set { allowHtml = value; PerformLayout(); Invalidate(); }
		}

		string DisplayText
		{
			get
			{
				if (!allowHtml)
					return Text;
				string s = Regex.Replace(Text ?? string.Empty, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
				return System.Net.WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", string.Empty));
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size pad = Padding.Size;
			if (autoSizeMode == LabelAutoSizeMode.Vertical)
			{
				int width = Math.Max(1, Width - pad.Width);
				Size text = TextRenderer.MeasureText(DisplayText, Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
				return new Size(Width, text.Height + pad.Height);
			}
			Size s = TextRenderer.MeasureText(DisplayText, Font);
			return new Size(s.Width + pad.Width, s.Height + pad.Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
			TextFormatFlags flags = autoSizeMode == LabelAutoSizeMode.Vertical ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
			switch (appearance.TextOptions.Trimming)
			{
				case Trimming.EllipsisCharacter: flags |= TextFormatFlags.EndEllipsis; break;
				case Trimming.EllipsisWord: flags |= TextFormatFlags.WordEllipsis; break;
				case Trimming.EllipsisPath: flags |= TextFormatFlags.PathEllipsis; break;
			}
			if (!UseMnemonic)
				flags |= TextFormatFlags.NoPrefix;
			Color fore = Enabled ? ForeColor : SystemColors.GrayText;
			TextRenderer.DrawText(e.Graphics, DisplayText, Font, r, fore, flags);
			if (lineVisible)
			{
				// The line runs from the end of the text to the right edge, at the chosen height.
				Size text = TextRenderer.MeasureText(e.Graphics, DisplayText, Font, r.Size, flags);
				int y = lineLocation == LineLocation.Bottom ? r.Top + text.Height - 1
					: lineLocation == LineLocation.Top ? r.Top : r.Top + text.Height / 2;
				e.Graphics.DrawLine(SystemPens.ControlDark, r.Left + text.Width + 4, y, r.Right, y);
			}
		}
	}
}
