using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The output of a command-line run: each record (a section such as "MainHeader" or
	/// "Error", and its parts, joined by spaces) is written out as it comes and kept for the
	/// log; the comparison report is rendered to ReportFileName.
	/// </summary>
	public class ReportBuilder
	{
		private readonly TextWriter output;
		private readonly List<string> lines = new List<string>();

		public ReportBuilder(TextWriter output)
		{
			this.output = output;
		}

		public string ReportFileName { get; set; }

		public void AddRecord(string section, params object[] values)
		{
			string line = string.Join(" ", values.Where(v => v != null && v.ToString().Length > 0));
			if (section == "Error")
				line = "* " + line;
			lines.Add(line);
			output.WriteLine(line);
		}

		public void RenderReport(IReportRenderer renderer)
		{
			if (renderer == null)
				throw new ArgumentNullException("renderer");
			using (FileStream file = File.Create(ReportFileName))
				renderer.Render(file);
		}

		public void SaveLog(string fileName)
		{
			File.WriteAllLines(fileName, lines);
		}
	}
}
