/*
 * Builds a feedback web address from command-line arguments and either writes it into an Internet
 * shortcut file or opens it in a browser. Main reads the arguments. It may also fetch a version
 * number from a VersionInfo.cs file through ReadVersion. It then assembles the URL path and an
 * encoded product title from the constants below. Finally it either writes the shortcut text or
 * hands the URL to OpenLinkNewWindow.
 */
using System;
using System.IO;
using System.Diagnostics;

using Microsoft.Win32;

namespace LinkBuilder
{
	internal class MainModule
	{
		#region Fields

		private const string _assembly_version = "[assembly: AssemblyVersion(\"";
		/// <summary>
		/// Fills in, in order: the URL path, the %20-encoded title, the version, and a mode flag (1
		/// means the link is opened, 2 means it is written to a file).
		/// </summary>
		private const string url_format = "http://www.vendor.example/{0}/feedback/?pn={1}&pv={2}&s={3}";
		/// <summary>
		/// The text of an .url shortcut file, with the finished URL inserted.
		/// </summary>
		private const string _data_format = "[InternetShortcut]\r\nURL={0}\r\nShowCommand=1";

		// product names
		private const string _product_name = "sytaTor";
		private const string _product_name_format = "{0} {1} for {2}{3}";
		private const string _product_studio = "Studio";
		private const string _product_fusion = "Fusion";
		private const string _product_vs_format = "%2C Visual Studio {0} Add-In";
		private const string _product_bds_format = "////////////%2C Delphi {0} Add-In";
		private const string _product_qb = "Query Builder";
		private const string _product_datacomp = "Data Compare";
		private const string _product_schemacomp = "Schema Compare";

		//product subnames
		private const string _product_mysql = "MySQL";
		private const string _product_oracle = "Oracle";
		private const string _product_mssql = "MSSQL";

		// product url parts
		private const string _qbuilder = "querybuilder";
		private const string _datacompare = "datacompare";
		private const string _schemacompare = "schemacompare";

		// product suffixes
		private const string _ru = "Ru";

		private const string _express = "express";
		private const string _edition_express = ", Express edition";
		#endregion

		[STAThread]
		private static void Main(string[] args)
		{
			// getting parameters
			if(args.Length < 5)
				return;

			// With "-l", args[1] is the version and the link is opened. Otherwise args[1] is the
			// output file, and args[0] becomes the folder searched for VersionInfo.cs.
			string param1 = args[0];
			string out_file = String.Empty;
			string version = String.Empty;
			if(param1 == "-l")
			{
				// line
				version = args[1];
			}
			else
			{
				// file
				out_file = args[1];
			}
			string product = args[2];
			string ide = args[3].Trim();
			string locale = args[4];
			
			// 6th arg is optional
			string edition = string.Empty;
			// The edition is read only when exactly six arguments are given; any extra arguments
			// are ignored.
			if(args.Length == 6)
				edition = args[5];

			// initializing product url and version
			string product_url = string.Empty;
			if(version == String.Empty)
				version = ReadVersion(param1);

			if(version == String.Empty)
				return;

			// Pads a short version to four characters, so "2.5" becomes "2.50".
			if(version.Length == 3)
				version += "0";

			if(String.Compare(locale, _ru, true) == 0)
				product_url = _ru.ToLower() + "/";

			// MySQL is the default whenever the product matches neither Oracle nor MSSQL, ignoring
			// case. MSSQL gets the shorter sub-name "SQL".
			string product_sub_name = _product_mysql;
			if(String.Compare(product, _product_oracle, true) == 0)
				product_sub_name = _product_oracle;
			else if(String.Compare(product, _product_mssql, true) == 0)
				product_sub_name = "SQL";

			// computing the second part of url ans the 2nd part of product name
			string product_name2 = _product_studio;
			string product_name3 = String.Empty;
			product_url += String.Format("{0}/{1}/", _product_name.ToLower(), product_sub_name.ToLower());

			// For example, product Oracle with ide VS9 gives the path "…/oracle/fusion", the title
			// part Fusion, and the 2008 add-in suffix.
			if(String.Compare(ide, _product_studio, true) != 0)
			{
				if(String.Compare(ide, "QB", true) == 0)
				{
					product_name2 = _product_qb;
					product_url += _qbuilder;
				}
				else if(String.Compare(ide, "DATACOMP", true) == 0)
				{
					product_name2 = _product_datacomp;
					product_url += _datacompare;

					// if it is SQL Server data compare
					if(String.Compare(product, _product_mssql, true) == 0)
						product_name3 = " Server";
				}
				else if(String.Compare(ide, "SCHEMACOMP", true) == 0)
				{
					product_name2 = _product_schemacomp;
					product_url += _schemacompare;

					// if it is SQL Server schema compare
					if(String.Compare(product, _product_mssql, true) == 0)
						product_name3 = " Server";
				}
				else
				{
					// Fusion
					product_name2 = _product_fusion;
					product_url += product_name2.ToLower();

					// Any ide value that does not match one of these four throws, and no output is
					// produced.
					if(String.Compare(ide, "VS8", true) == 0)
						product_name3 = String.Format(_product_vs_format, "2005");
					else if(String.Compare(ide, "VS9", true) == 0)
						product_name3 = String.Format(_product_vs_format, "2008");
					else if(String.Compare(ide, "BDS5", true) == 0)
						product_name3 = String.Format(_product_bds_format, "2007");
					else if(String.Compare(ide, "BDS6", true) == 0)
						product_name3 = String.Format(_product_bds_format, "2009");
					else
						throw new NotImplementedException("Ide type was not specified correctly");
				}
			}
			else
			{
				product_url += product_name2.ToLower();

				// The express suffix applies only to the Studio branch.
				if(String.Compare(edition, _express, true) == 0)
					product_name3 = _edition_express;
			}

			// Preparing final text
			string link_text = _product_name_format;
			link_text = String.Format(link_text, _product_name, product_name2, product_sub_name, product_name3);
			// Only spaces are encoded. The commas in the add-in suffixes are already written as
			// %2C in their constants.
			link_text = link_text.Replace(" ", "%20");

			string final_url = url_format;
			final_url = String.Format(final_url, product_url, link_text, version, out_file == String.Empty ? 1 : 2);

			if(out_file != string.Empty)
			{
				StreamWriter sw = null;
				try
				{
					try
					{
						// Overwrites any existing file. Write errors are swallowed, so a failed
						// write leaves no file and gives no message.
						sw = new StreamWriter(out_file, false);
						sw.Write(String.Format(_data_format, final_url));
					}
					catch
					{}
				}
				finally
				{
					if (sw != null) sw.Close();
				}
				sw = null;
			}
			else
				OpenLinkNewWindow(final_url);
		}

		private static string ReadVersion(string assemblyInfoPath)
		{
			string version = null;
			string release = null;

			StreamReader sr = null;
			try
			{
				string source_line;
				sr = new StreamReader(Path.Combine(assemblyInfoPath, "VersionInfo.cs"));
				while (true)
				{
					try
					{
						source_line = sr.ReadLine();

						// At end of file ReadLine returns null, so IndexOf throws, and the catch
						// below ends the loop.
						int n = source_line.IndexOf(_assembly_version);
						if (n >= 0)
						{
							n += _assembly_version.Length;
							int m = source_line.IndexOf("\"", n);
							if (m >= 0)
							{
								// Only the first two dot-separated parts are kept.
								string[] parts = source_line.Substring(n, m - n).Split('.');
								version = parts[0];
								release = parts[1];
								break;
							}
						}
					}
					catch
					{
						break;
					}
				}
			}
			catch
			{
				return string.Empty;
			}
			finally
			{
				if (sr != null) sr.Close();
				sr = null;
			}
			
			if(version == null)
				return String.Empty;

			return version + "." + release;
		}

		/// <summary>
		/// Opens the link with the program that is registered to open .htm files. It falls back to
		/// the fixed browser path under Program Files, or to the shell.
		/// </summary>
		private static void OpenLinkNewWindow(string link)
		{
			string path_to_ie = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Internet Explorer\\iexplore.exe");

			string fileType = "htmlfile";
			// The default value of .htm names the file type, for example "htmlfile", whose open
			// command is looked up next.
			RegistryKey reg = Registry.ClassesRoot.OpenSubKey(".htm", false);
			if (reg != null)
			{
				try
				{
					fileType = (string)reg.GetValue("", fileType);
				}
				finally
				{
					reg.Close();
				}
			}

			reg = Registry.ClassesRoot.OpenSubKey(fileType + "\\shell\\open\\command");
			if (reg != null)
			{
				try
				{
					string val = (string)reg.GetValue("", "");
					if (val != "" && val.Length > 5)
					{
						int temp;
						// Cuts the command at its last space to drop the trailing argument
						// placeholder. It then strips the quotes, so a quoted path with an
						// argument becomes a plain executable path.
						if ((temp = val.LastIndexOf(" ")) > 0)
							val = val.Substring(0, temp);
						path_to_ie = val.Trim('"');
					}
				}
				finally
				{
					reg.Close();
				}
			}

			ProcessStartInfo start;
			// If no executable exists at that path, the URL itself is shell-executed, so the
			// system's default handler opens it.
			if (File.Exists(path_to_ie))
				start = new ProcessStartInfo(path_to_ie, link);
			else
			{
				start = new ProcessStartInfo(link);
				start.UseShellExecute = true;
			}

			Process.Start(start);
		}
	}
}
