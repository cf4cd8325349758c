using System;
using System.Globalization;
using System.IO;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Base of a dialect's script builder: each statement on its own line, ended by the dialect's
	/// separator; comments as "--" lines. The dialect writes its transaction statements.
	/// </summary>
	public abstract class ScriptBuilder : IScriptBuilder
	{
		protected readonly IIocContainer container;
		protected bool inTransaction;
		private TextWriter output = new StringWriter(CultureInfo.InvariantCulture);

		protected ScriptBuilder(IIocContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// Ends every statement.
		/// </summary>
		protected abstract string SeparatorString { get; }

		/// <summary>
		/// Where the script is written; a string writer until another is set.
		/// </summary>
		public TextWriter Output
		{
			get { return output; }
			set { output = value; }
		}

		public bool OptionExcludeComments { get; set; }

		public int RecordsProcessed { get; private set; }

		public void ProcessComment(string comment)
		{
			if (OptionExcludeComments)
				return;
			foreach (string line in comment.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
				output.WriteLine("-- " + line);
		}

		public void ProcessCustomStatement(string statement, int recordsCount)
		{
			output.WriteLine(statement + SeparatorString);
			RecordsProcessed += recordsCount;
		}

		protected void BuildNewLine()
		{
			output.WriteLine();
		}

		public virtual void StartTransaction()
		{
			inTransaction = true;
		}

		public virtual void Commit()
		{
			output.Flush();
		}

		public virtual void Rollback()
		{
			output.Flush();
		}
	}
}
