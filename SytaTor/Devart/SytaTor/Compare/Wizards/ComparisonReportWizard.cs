using System;
using System.IO;
using System.Windows.Forms;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Makes the report of a comparison: asks for the file and its format (HTML, XLS or CSV)
	/// and writes the report with the renderer the caller makes for that format ("html", "xls",
	/// "csv").
	/// </summary>
	public class ComparisonReportWizard
	{
		const string Formats = "HTML (*.html)|*.html|Excel (*.xls)|*.xls|CSV (*.csv)|*.csv";
		static readonly string[] formatNames = { "html", "xls", "csv" };

		public string FileName { get; private set; }

		public bool Run(IWin32Window owner, Func<string, IReportRenderer> createRenderer)
		{
			using (SaveFileDialog dialog = new SaveFileDialog { Filter = Formats, FileName = "Report" })
			{
				if (dialog.ShowDialog(owner) != DialogResult.OK)
					return false;
				Write(dialog.FileName, formatNames[dialog.FilterIndex - 1], createRenderer);
				return true;
			}
		}

		public void Write(string fileName, string format, Func<string, IReportRenderer> createRenderer)
		{
			IReportRenderer renderer = createRenderer(format);
			using (FileStream file = File.Create(fileName))
				renderer.Render(file);
			FileName = fileName;
		}
	}
}
