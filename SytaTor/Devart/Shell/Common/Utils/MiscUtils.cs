using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Devart.Shell.Common.Utils
{
	/// <summary>
	/// Small helpers of the shell.
	/// </summary>
	public static class MiscUtils
	{
		/// <summary>
		/// Puts the control (an editor's control) in the place of the placeholder: same parent,
		/// position in it, bounds, dock, anchor, margin and tab index; the placeholder is disposed
		/// when dispose is set.
		/// </summary>
		public static void SubstituteControl(object editor, ref System.Windows.Forms.Control placeholder, bool dispose)
		{
			System.Windows.Forms.Control control = (System.Windows.Forms.Control)editor;
			System.Windows.Forms.Control parent = placeholder.Parent;
			control.Bounds = placeholder.Bounds;
			control.Dock = placeholder.Dock;
			control.Anchor = placeholder.Anchor;
			control.Margin = placeholder.Margin;
			control.TabIndex = placeholder.TabIndex;
			control.Name = placeholder.Name;
			if (parent != null)
			{
				int index = parent.Controls.GetChildIndex(placeholder);
				parent.Controls.Remove(placeholder);
				parent.Controls.Add(control);
				parent.Controls.SetChildIndex(control, index);
			}
			if (dispose)
				placeholder.Dispose();
			placeholder = control;
		}

		/// <summary>
		/// The assembly's types that load with their methods (under Mono those naming WPF, which it
		/// lacks, do not).
		/// </summary>
		public static System.Collections.Generic.IEnumerable<Type> GetLoadableTypes(Assembly assembly)
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				types = ex.Types.Where(t => t != null).ToArray();
			}
			// Mono loads a type's members lazily: one whose fields or signatures name a type that
			// fails may pass the first look and fail the next, so each type is looked at twice.
			return types.Where(t => MethodsLoad(t) && MethodsLoad(t)).ToArray();
		}

		static bool MethodsLoad(Type type)
		{
			try
			{
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
				type.GetFields(all);
				foreach (MethodInfo method in type.GetMethods(all))
				{
					Type returnType = method.ReturnType;
					method.GetParameters();
				}
				return true;
			}
			catch (TypeLoadException)
			{
				return false;
			}
			catch (System.IO.FileNotFoundException)
			{
				return false;
			}
		}

		/// <summary>
		/// Whether the value is null: no value, DBNull, or a provider value that holds null.
		/// </summary>
		public static bool IsNull(object value)
		{
			if (value == null || value is DBNull)
				return true;
			System.Data.SqlTypes.INullable nullable = value as System.Data.SqlTypes.INullable;
			if (nullable != null)
				return nullable.IsNull;
			PropertyInfo isNull = value.GetType().IsValueType ? value.GetType().GetProperty("IsNull", typeof(bool)) : null;
			return isNull != null && (bool)isNull.GetValue(value, null);
		}

		/// <summary>
		/// Writes the text as the body of an escaped string literal: a backslash and a quote are
		/// doubled.
		/// </summary>
		public static void EscapeString(string value, TextWriter writer)
		{
			writer.Write(value.Replace("\\", "\\\\").Replace("'", "''"));
		}

		/// <summary>
		/// The bytes as hexadecimal digits, after "0x" when withPrefix is set.
		/// </summary>
		public static string ToHex(byte[] data, bool withPrefix)
		{
			return (withPrefix ? "0x" : string.Empty) + BitConverter.ToString(data).Replace("-", string.Empty).ToLowerInvariant();
		}

		/// <summary>
		/// The bitmap embedded in the assembly under a name ending with the given one; a blank
		/// placeholder where the product ships no such image; null for no name. No assembly (no
		/// entry assembly, when a host such as a test runner loads the program) is the program's own.
		/// </summary>
		public static Bitmap GetBitmap(Assembly assembly, string name)
		{
			if (name == null)
				return null;
			assembly = assembly ?? typeof(MiscUtils).Assembly;
			string resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase) || n == name);
			if (resource != null)
				using (Stream stream = assembly.GetManifestResourceStream(resource))
					return new Bitmap(stream);
			return new Bitmap(16, 16);
		}

		/// <summary>
		/// Opens the link in the system's browser; a link that can't be opened is told to the user.
		/// </summary>
		public static void OpenLinkNewWindow(string link)
		{
			try
			{
				Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
			}
			catch (Win32Exception ex)
			{
				ServiceManager.Messages.ShowError(null, link + Environment.NewLine + ex.Message);
			}
		}

		/// <summary>
		/// Opens a link of the product, clicked at the place that source names.
		/// </summary>
		public static void OpenLinkNewWindow(IProductInfo productInfo, string link, string source)
		{
			OpenLinkNewWindow(link);
		}

		/// <summary>
		/// The program has no help of its own: help opens the product's documentation pages.
		/// False when the product names none.
		/// </summary>
		public static bool ShowHelpFromF1Keyword(string keyword)
		{
			string link = ServiceManager.Shell.ProductInfo.GetString(ProductInfoString.DocumentationUrl);
			if (string.IsNullOrEmpty(link))
				return false;
			OpenLinkNewWindow(link);
			return true;
		}

		/// <summary>
		/// A mark of the time now, for FinishTiming.
		/// </summary>
		public static long StartTiming()
		{
			return Stopwatch.GetTimestamp();
		}

		/// <summary>
		/// Seconds since the StartTiming mark.
		/// </summary>
		public static double FinishTiming(long start)
		{
			return (double)(Stopwatch.GetTimestamp() - start) / Stopwatch.Frequency;
		}

		/// <summary>
		/// The text without its blank lines.
		/// </summary>
		public static string RemoveEmptyLines(string text)
		{
			if (text == null)
				return null;
			return string.Join(Environment.NewLine, text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.Trim().Length > 0));
		}

		/// <summary>
		/// Gives the table's text columns the size their schema rows (ColumnName, ColumnSize) tell.
		/// </summary>
		public static void SetColumnSizes(System.Data.DataTable table, System.Data.DataTable schema)
		{
			if (schema == null || !schema.Columns.Contains("ColumnSize"))
				return;
			for (int i = 0; i < schema.Rows.Count && i < table.Columns.Count; i++)
			{
				object size = schema.Rows[i]["ColumnSize"];
				System.Data.DataColumn column = table.Columns[i];
				if (column.DataType == typeof(string) && size is int && (int)size > 0 && column.MaxLength < 0)
					column.MaxLength = (int)size;
			}
		}
	}
}
