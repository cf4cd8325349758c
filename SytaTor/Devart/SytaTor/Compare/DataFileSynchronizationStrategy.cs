using System.IO;
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Writes the synchronization as an SQL script: to the writer given, else to the file the
	/// options name (SynchronizationFileName); each statement ends with a semicolon, comments
	/// are "--" lines.
	/// </summary>
	public class DataFileSynchronizationStrategy : DataSynchronizationStrategy
	{
		private TextWriter writer;
		private bool ownsWriter;

		public DataFileSynchronizationStrategy(IIocContainer container)
			: base(container)
		{
		}

		/// <summary>
		/// Where the script goes; when not set, the file of SynchronizationFileName.
		/// </summary>
		public TextWriter Writer
		{
			get { return writer; }
			set { writer = value; }
		}

		/// <summary>
		/// The length of the WHERE criteria of the delete statements written so far.
		/// </summary>
		public int DeleteCriteriaLength { get; set; }

		public override void Begin()
		{
			ownsWriter = writer == null;
			if (ownsWriter)
				writer = new StreamWriter((string)Options.GetValue("SynchronizationFileName"), false, new UTF8Encoding(false));
		}

		public override void End(bool success)
		{
			writer.Flush();
			if (ownsWriter)
			{
				writer.Dispose();
				writer = null;
			}
		}

		public override void WriteComment(string text)
		{
			writer.WriteLine();
			writer.WriteLine("--");
			writer.WriteLine("-- " + text);
			writer.WriteLine("--");
		}

		public override void WriteStatement(string statement, bool ignoreErrors)
		{
			writer.WriteLine(statement.TrimEnd().TrimEnd(';') + ";");
		}
	}
}
