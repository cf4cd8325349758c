// Stand-in for DevExpress.Utils.Drawing (DevExpress WinForms), written from the program's callers:
// a Graphics with a cache of solid brushes, disposed together.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
	public class GraphicsCache : IDisposable
	{
		readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

		public GraphicsCache(Graphics graphics)
		{
			Graphics = graphics;
		}

		public Graphics Graphics { get; private set; }

		public Brush GetSolidBrush(Color color)
		{
			SolidBrush brush;
			if (!brushes.TryGetValue(color, out brush))
				brushes[color] = brush = new SolidBrush(color);
			return brush;
		}

		/// <summary>Disposes the cached brushes and the graphics.</summary>
		public void Dispose()
		{
			ReleaseBrushes();
			if (Graphics != null)
				Graphics.Dispose();
			Graphics = null;
		}

		/// <summary>Disposes the cached brushes only, for a cache over a graphics owned by someone else.</summary>
		internal void ReleaseBrushes()
		{
			foreach (SolidBrush b in brushes.Values)
				b.Dispose();
			brushes.Clear();
		}
	}
}
