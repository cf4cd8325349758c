using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Devart.Shell.Common
{
	/// <summary>
	/// Images given as XAML markup: as a WPF element of a size, or drawn into a bitmap.
	/// </summary>
	public static class XamlImage
	{
		/// <summary>
		/// The markup's element scaled into width by height; null for no markup.
		/// </summary>
		public static FrameworkElement LoadFrameworkElement(string xaml, int width, int height)
		{
			if (string.IsNullOrEmpty(xaml))
				return null;
			return new Viewbox { Child = (UIElement)XamlReader.Parse(xaml), Width = width, Height = height, Stretch = Stretch.Uniform };
		}

		/// <summary>
		/// The markup drawn into a bitmap of width by height, on white unless transparent.
		/// </summary>
		public static System.Drawing.Image Load(string xaml, int width, int height, bool transparent)
		{
			FrameworkElement element = LoadFrameworkElement(xaml, width, height);
			return element == null ? null : Render(element, width, height, transparent);
		}

		/// <summary>
		/// The markup drawn into a bitmap of its own size.
		/// </summary>
		public static System.Drawing.Image Load(string xaml, bool transparent)
		{
			if (string.IsNullOrEmpty(xaml))
				return null;
			FrameworkElement element = (FrameworkElement)XamlReader.Parse(xaml);
			element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			return Render(element, (int)Math.Ceiling(element.DesiredSize.Width), (int)Math.Ceiling(element.DesiredSize.Height), transparent);
		}

		static System.Drawing.Image Render(FrameworkElement element, int width, int height, bool transparent)
		{
			element.Measure(new Size(width, height));
			element.Arrange(new Rect(0, 0, width, height));
			RenderTargetBitmap target = new RenderTargetBitmap(Math.Max(1, width), Math.Max(1, height), 96, 96, PixelFormats.Pbgra32);
			if (!transparent)
			{
				DrawingVisual background = new DrawingVisual();
				using (DrawingContext context = background.RenderOpen())
					context.DrawRectangle(Brushes.White, null, new Rect(0, 0, width, height));
				target.Render(background);
			}
			target.Render(element);
			PngBitmapEncoder encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(target));
			MemoryStream stream = new MemoryStream();
			encoder.Save(stream);
			stream.Position = 0;
			return new System.Drawing.Bitmap(stream);
		}
	}
}
