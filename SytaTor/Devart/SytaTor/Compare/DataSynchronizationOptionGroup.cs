/*
 * Holds the persisted settings of a data synchronization. SynchronizeType is one of the three
 * constants and picks the output: run on the target, open in the editor, or write to
 * SynchronizationFileName. The remaining flags set the transaction and which target objects are
 * turned off or dropped. DataSynchronizationOptionGroupController is attached as this group's
 * controller, and CreateOptions supplies new instances of this type.
 */
using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a data synchronization: where its output goes (SynchronizeType: run on the
	/// target, the SQL editor, or a script file), the transaction, and which target objects
	/// (DML triggers, foreign keys, check constraints, keys) are turned off while it runs.
	/// </summary>
	[OptionGroupController(typeof(DataSynchronizationOptionGroupController))]
	public class DataSynchronizationOptionGroup : DatabaseSynchronizationOptionGroup
	{
		/// <summary>
		/// Run on the target.
		/// </summary>
		public const int SynchronizeToDatabase = 0;

		/// <summary>
		/// Open the script in the SQL editor.
		/// </summary>
		public const int SynchronizeToEditor = 1;

		/// <summary>
		/// Write the script to SynchronizationFileName.
		/// </summary>
		public const int SynchronizeToFile = 2;

		/// <summary>
		/// Backing fields for BulkInsert and DropCheckConstraints, the two virtual options, which a
		/// derived group may override.
		/// </summary>
		private bool bulkInsert;
		private bool dropCheckConstraints;

		/// <summary>
		/// Default 1 (SynchronizeToEditor). The output wizard page reads this value and writes back
		/// 0, 1 or 2.
		/// </summary>
		[DefaultValue(SynchronizeToEditor), Persistent]
		public int SynchronizeType { get; set; }

		/// <summary>
		/// Used when SynchronizeType is SynchronizeToFile; the output page saves it trimmed.
		/// </summary>
		[DefaultValue(""), Persistent]
		public string SynchronizationFileName { get; set; }

		/// <summary>
		/// Like the two options above, it has no Category, SortOrder or Name, unlike the listed
		/// options below.
		/// </summary>
		[DefaultValue(""), Persistent]
		public string SynchronizationEditorFileName { get; set; }

		/// <summary>
		/// Defaults to true: the synchronization runs as a single transaction unless the user turns
		/// this off.
		/// </summary>
		[DefaultValue(true), Category("SynchronizationOptions"), SortOrder(1), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_ExecuteAsSingleTransaction"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_ExecuteAsSingleTransaction")]
		public bool ExecuteAsSingleTransaction { get; set; }

		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(2), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_DisableDmlTrigger"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_DisableDmlTriggers")]
		public bool DisableDmlTriggers { get; set; }

		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(4), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_DisableForeignKeys"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_DisableForeignKeys")]
		public bool DisableForeignKeys { get; set; }

		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(5), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_DropCheckConstraints"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_DropCheckConstraints")]
		public virtual bool DropCheckConstraints
		{
			get { return dropCheckConstraints; }
			set { dropCheckConstraints = value; }
		}

		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(6), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_DropKeys"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_DropKeys")]
		public bool DropKeys { get; set; }

		/// <summary>
		/// Has a category and sort order but no Name or FullDescription attribute.
		/// </summary>
		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(7), Persistent]
		public bool RestoreConstraintsWithCheck { get; set; }

		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(8), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_CheckConcurrencyUpdates"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_CheckConcurrencyUpdates")]
		public bool CheckConcurrencyUpdates { get; set; }

		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(9), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_ExcludeComments"),
		FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_ExcludeComments")]
		public bool ExcludeComments { get; set; }

		/// <summary>
		/// Sort order 12 comes after 9; 10 and 11 are not used in this group.
		/// </summary>
		[DefaultValue(false), Category("SynchronizationOptions"), SortOrder(12), Persistent, Name(typeof(CompareSR), "DataSynchronizationOptions_BulkInsert")]
		public virtual bool BulkInsert
		{
			get { return bulkInsert; }
			set { bulkInsert = value; }
		}

		/// <summary>
		/// Returns a fresh instance of this type, so groups built through this override are
		/// DataSynchronizationOptionGroup rather than the base type.
		/// </summary>
		protected override DatabaseSynchronizationOptionGroup CreateOptions()
		{
			return new DataSynchronizationOptionGroup();
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
