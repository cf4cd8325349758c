using System;
using System.Drawing;

namespace Devart.Shell.Common.Category
{
	/// <summary>
	/// A category of connections: its id, name, and the shape and colour of its mark.
	/// </summary>
	public class Category : ICategory
	{
		public Category(Guid id, string name, CategoryShape shape, Color color)
		{
			Id = id;
			Name = name;
			Shape = shape;
			Color = color;
		}

		public Guid Id { get; private set; }

		public string Name { get; private set; }

		public CategoryShape Shape { get; private set; }

		public Color Color { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
