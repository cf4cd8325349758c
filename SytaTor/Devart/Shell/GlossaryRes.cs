/*
 * Gives typed access to the shared glossary strings. Each property looks up its own key at the
 * moment it is read, using Culture, so a change of Culture shows in every later read.
 */
using System.Globalization;
using System.Resources;

namespace Devart.Shell
{
	/// <summary>
	/// Strings of the resource "Devart.Shell.GlossaryRes".
	/// </summary>
	internal static class GlossaryRes
	{
		static ResourceManager resourceMan;

		/// <summary>
		/// When left null, the resource manager uses the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		internal static ResourceManager ResourceManager
		{
			// Created on the first read and kept afterwards, from the assembly that holds this
			// class. Two first reads racing may each build a manager; either gives the same
			// strings.
			get { return resourceMan ?? (resourceMan = new ResourceManager("Devart.Shell.GlossaryRes", typeof(GlossaryRes).Assembly)); }
		}

		/// <summary>
		/// The key passed to GetString is always the property's own name. A key absent from the
		/// resources yields null rather than an exception.
		/// </summary>
		internal static string Comparison => ResourceManager.GetString("Comparison", Culture);
		internal static string Connection => ResourceManager.GetString("Connection", Culture);
		internal static string SchemaMapping => ResourceManager.GetString("SchemaMapping", Culture);
		internal static string SyncToDatabase => ResourceManager.GetString("SyncToDatabase", Culture);
		internal static string SyncToEditor => ResourceManager.GetString("SyncToEditor", Culture);
		internal static string SyncToFile => ResourceManager.GetString("SyncToFile", Culture);
		internal static string SyncSummaryFormat => ResourceManager.GetString("SyncSummaryFormat", Culture);
		internal static string Output => ResourceManager.GetString("Output", Culture);
		internal static string Options => ResourceManager.GetString("Options", Culture);
		internal static string Database => ResourceManager.GetString("Database", Culture);
		internal static string Parameters => ResourceManager.GetString("Parameters", Culture);
		internal static string QueryParameters => ResourceManager.GetString("QueryParameters", Culture);
		internal static string Data => ResourceManager.GetString("Data", Culture);
		internal static string Error => ResourceManager.GetString("Error", Culture);
		internal static string ExecuteButton => ResourceManager.GetString("ExecuteButton", Culture);
		internal static string IgnoreAllErrors => ResourceManager.GetString("IgnoreAllErrors", Culture);
		internal static string OpenButton => ResourceManager.GetString("OpenButton", Culture);
		internal static string Table => ResourceManager.GetString("Table", Culture);
		internal static string Text => ResourceManager.GetString("Text", Culture);
		internal static string Warning => ResourceManager.GetString("Warning", Culture);
		internal static string TextFileFilter => ResourceManager.GetString("TextFileFilter", Culture);
		internal static string Layout => ResourceManager.GetString("Layout", Culture);
		internal static string Query => ResourceManager.GetString("Query", Culture);
		internal static string Schema => ResourceManager.GetString("Schema", Culture);
		internal static string Sql => ResourceManager.GetString("Sql", Culture);
		internal static string YesButton => ResourceManager.GetString("YesButton", Culture);
		internal static string NoButton => ResourceManager.GetString("NoButton", Culture);
		internal static string CancelButton => ResourceManager.GetString("CancelButton", Culture);
		internal static string OkButton => ResourceManager.GetString("OkButton", Culture);
		internal static string ApplyButton => ResourceManager.GetString("ApplyButton", Culture);
		internal static string AbortButton => ResourceManager.GetString("AbortButton", Culture);
		internal static string Category => ResourceManager.GetString("Category", Culture);
		internal static string None => ResourceManager.GetString("None", Culture);
		internal static string Stop => ResourceManager.GetString("Stop", Culture);
		internal static string Certificate => ResourceManager.GetString("Certificate", Culture);
		internal static string Databases => ResourceManager.GetString("Databases", Culture);
		internal static string BackBtnText => ResourceManager.GetString("BackBtnText", Culture);
		internal static string NextBtnText => ResourceManager.GetString("NextBtnText", Culture);
		internal static string QueryHistory => ResourceManager.GetString("QueryHistory", Culture);
		internal static string ReplaceButton => ResourceManager.GetString("ReplaceButton", Culture);
		internal static string AppendButton => ResourceManager.GetString("AppendButton", Culture);
		internal static string FinishBtnText => ResourceManager.GetString("FinishBtnText", Culture);
	}
}
