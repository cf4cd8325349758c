/*
 * Helpers for product-facing text and images: they look up resource strings, build product codes
 * and abbreviations from the full product name and version, and pick a two-letter monogram that is
 * rendered on a square logo in the product colour. GetTrialMessage reads LicenseManager, so it
 * relies on the license state having been set there.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Devart.SytaTor;
using Devart.SytaTor.Trial;
using Devart.Shell;
using DevExpress.Utils.Drawing;
using Licensing;

namespace Localizer
{
	internal static class LocalizationHelper
	{
		/// <summary>
		/// Every resource name passed to GetResourceString is looked up on this type.
		/// </summary>
		private static Type resourceType = typeof(SR);
		internal static string GetResourceString(string e)
		{
			try
			{
				return new StringResourceAttribute(resourceType, e).GetValue();
			}
			catch (Exception ex)
			{
				// A failed lookup is shown in a message box and turned into an empty string, so
				// callers never see the exception.
				MessageBox.Show(ex.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// Takes the first letter of each word of the full name except "sytator", then the
		/// lower-cased top name, the major and minor version and ".pid". For example, "sytaTor Data
		/// Compare" with top name "SQL" at 5.2 gives "dc-sql-5-2.pid".
		/// </summary>
		internal static string GetProductCode(IProductInfo e)
		{
			string[] array = e.GetString(ProductInfoString.FullProductName).ToLowerInvariant().Split(' ');
			StringBuilder stringBuilder = new StringBuilder(20);
			string[] array2 = array;
			foreach (string text in array2)
			{
				if (text.Length > 0 && text != "sytator")
				{
					stringBuilder.Append(text[0]);
				}
			}
			stringBuilder.Append("-").Append(e.GetString(ProductInfoString.ProductNameTop).ToLower());
			stringBuilder.Append("-").Append(e.Version.Major);
			stringBuilder.Append("-").Append(e.Version.Minor);
			stringBuilder.Append(".pid");
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Uppercases both strings and tries initials taken from e first, then from f first. If
		/// neither gives two letters, the longer result wins, and a tie goes to the f-first
		/// attempt. For example, e "" and f "query" give "" first and then "QU".
		/// </summary>
		internal static string GetMonogram(string e, string f)
		{
			string text = e.ToUpper();
			string text2 = f.ToUpper();
			string text3 = GetInitials(text, text2);
			if (text3.Length == 2)
			{
				return text3;
			}
			string text4 = GetInitials(text2, text);
			if (text4.Length == 2)
			{
				return text4;
			}
			if (text3.Length > text4.Length)
			{
				return text3;
			}
			return text4;
		}

		internal static string GetTrialMessage()
		{
			if (LicenseManager.Licensed)
			{
				// EvaluationDaysLeft fills the placeholder in the registered text.
				return string.Format(ServiceManager.CultureInfo, GetResourceString("RegisteredEvaluationHomeText"), ProductLicense.EvaluationDaysLeft);
			}
			return GetResourceString("UnregisteredEvaluationHomeText");
		}

		/// <summary>
		/// The caller owns the returned bitmap; the brush, graphics cache and font are disposed
		/// here.
		/// </summary>
		internal static Image CreateLogoImage(string e, string f, IProductInfo o, int s)
		{
			Bitmap bitmap = new Bitmap(s, s);
			GraphicsCache graphicsCache = new GraphicsCache(Graphics.FromImage(bitmap));
			graphicsCache.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
			graphicsCache.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			graphicsCache.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			graphicsCache.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Trimming = StringTrimming.None;
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			string text = GetMonogram(e, f);
			SolidBrush solidBrush = new SolidBrush(LicenseBanners.BannerFactory.GetProductColor(o));
			graphicsCache.Graphics.FillRectangle(solidBrush, new RectangleF(0f, 0f, bitmap.Width, bitmap.Height));
			// The font size starts at two fifths of the side and drops by half a point until the
			// measured text is strictly smaller than the square in both directions. For s = 32 the
			// first try is 12.8.
			float num = (float)s / 2.5f;
			float num2 = 0.5f;
			Font font;
			while (true)
			{
				font = new Font(VisualStyleConstants.FontUI.FontFamily, num);
				SizeF sizeF = graphicsCache.Graphics.MeasureString(text, font, 100, stringFormat);
				if (sizeF.Width < (float)s && sizeF.Height < (float)s)
				{
					break;
				}
				num -= num2;
				// Each rejected font is disposed before the next one is made; the accepted font is
				// disposed after drawing.
				font.Dispose();
			}
			Rectangle rect = new Rectangle(0, 0, s, s);
			graphicsCache.Graphics.DrawString(text, font, Brushes.White, rect, stringFormat);
			solidBrush.Dispose();
			graphicsCache.Dispose();
			font.Dispose();
			return bitmap;
		}

		internal static string GetProductHash(IProductInfo e)
		{
			ProductHashing.ProductHasher productHasher = new ProductHashing.ProductHasher(e);
			return productHasher.ComputeHash();
		}

		/// <summary>
		/// Uses the same initials rule as GetProductCode but adds no top name and no extension, so
		/// "sytaTor Data Compare" 5.2 gives "dc-5-2".
		/// </summary>
		internal static string GetProductAbbreviation(IProductInfo e)
		{
			string[] array = e.GetString(ProductInfoString.FullProductName).ToLowerInvariant().Split(' ');
			StringBuilder stringBuilder = new StringBuilder(20);
			string[] array2 = array;
			foreach (string text in array2)
			{
				if (text.Length > 0 && text != "sytator")
				{
					stringBuilder.Append(text[0]);
				}
			}
			stringBuilder.Append("-").Append(e.Version.Major);
			stringBuilder.Append("-").Append(e.Version.Minor);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// An empty e gives an empty result whatever f is. Otherwise the result is e's first letter
		/// followed by f's first letter.
		/// </summary>
		private static string GetInitials(string e, string f)
		{
			string text = string.Empty;
			if (!string.IsNullOrEmpty(e))
			{
				text += e[0].ToString();
				if (!string.IsNullOrEmpty(f))
				{
					text += f[0].ToString();
				}
				else
				{
					// When f is empty, the second letter comes from e's second word, or else from
					// e's second character. For example, "DATA COMPARE" gives "DC" and "DATA"
					// gives "DA".
					string[] array = e.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (array.Length > 1)
					{
						text += array[1][0].ToString();
					}
					else if (e.Length > 1)
					{
						text += e[1].ToString();
					}
				}
			}
			return text;
		}
	}
}
