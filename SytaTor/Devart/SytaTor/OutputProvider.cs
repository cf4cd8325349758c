using System.IO;

namespace Devart.SytaTor
{
	/// <summary>
	/// The text a DML generator writes a value into.
	/// </summary>
	public class OutputProvider
	{
		private readonly TextWriter writer;

		public OutputProvider()
			: this(new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
		{
		}

		public OutputProvider(TextWriter writer)
		{
			this.writer = writer;
		}

		public TextWriter TextWriter
		{
			get { return writer; }
		}

		public void Write(string text)
		{
			writer.Write(text);
		}

		public override string ToString()
		{
			return writer.ToString();
		}
	}
}
