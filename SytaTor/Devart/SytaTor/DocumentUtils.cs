using System;
using System.Data;
using System.IO;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Helpers for the documents of the program.
	/// </summary>
	public static class DocumentUtils
	{
		/// <summary>
		/// The active window's document when it works on a connection, else null.
		/// </summary>
		public static IConnectable GetConnectable()
		{
			IDocumentWindow window = ServiceManager.Windows.ActiveWindow as IDocumentWindow;
			return window == null ? null : window.Document as IConnectable;
		}

		/// <summary>
		/// Two monikers name one document: equal as the file system compares paths.
		/// </summary>
		public static bool CompareMonikers(string moniker1, string moniker2)
		{
			return string.Equals(moniker1 ?? string.Empty, moniker2 ?? string.Empty,
				Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
		}

		/// <summary>
		/// The moniker of a new SQL document: the name (SQLQuery when empty) with the first number
		/// no open document uses, ".qry" for the Design view, else ".sql".
		/// </summary>
		public static string GenerateSqlMoniker(string name, string view)
		{
			string extension = view == "Design" ? ".qry" : ".sql";
			string baseName = string.IsNullOrEmpty(name) ? "SQLQuery" : name;
			for (int i = 1; ; i++)
			{
				string moniker = baseName + i + extension;
				if (ServiceManager.Documents.FindDocument(moniker) == null)
					return moniker;
			}
		}

		/// <summary>
		/// Shows the results in the Data window; false when there is none.
		/// </summary>
		public static bool OutputToDataWindow(DataSet dataSet, IDataConnectionSupport connectionSupport)
		{
			IDataViewService service = ServiceManager.GetService<IDataViewService>();
			IDataView dataView = service == null ? null : service.DefaultDataView;
			if (dataView == null)
				return false;
			service.Window.Activate();
			dataView.ConnectionSupport = connectionSupport;
			dataView.ViewData(dataSet);
			return true;
		}

		/// <summary>
		/// Whether the moniker names a file (a path with an extension), not another kind of
		/// document.
		/// </summary>
		public static bool IsDocumentFileBased(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0 && System.IO.Path.HasExtension(moniker);
		}
	}
}
