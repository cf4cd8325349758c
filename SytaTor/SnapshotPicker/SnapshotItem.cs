/*
 * View model of one saved comparison file shown as a start page tile. It holds, for each side, the
 * storage kind, image, server and database names and titles, and snapshot id and header. It only
 * stores values: none of the setters here checks them or raises a change notification, so whoever
 * fills the item sets every value. The file name, source kind, snapshot ids and headers sit behind
 * Get/Set method pairs rather than properties, so data binding, which looks for properties, does
 * not see them.
 */
using System;
using Devart.Shell.Common;
using Devart.SytaTor.Snapshot;

namespace SnapshotPicker
{
	/// <summary>
	/// A saved comparison settings file as a start page tile: the file, and per side its storage
	/// kind, image, server, database and snapshot.
	/// </summary>
	internal class SnapshotItem : ViewModelBase
	{
		string fileName;
		SnapshotKind sourceType;
		/// <summary>
		/// Guid.Empty until set.
		/// </summary>
		Guid sourceSnapshotId, targetSnapshotId;
		/// <summary>
		/// null until set.
		/// </summary>
		ISnapshotInfo sourceSnapshotInfo, targetSnapshotInfo;

		public string GetFileName() { return fileName; }
		public void SetFileName(string value) { fileName = value; }

		public string Title { get; set; }
		public string Path { get; set; }
		public object ArrowImage { get; set; }

		public SnapshotKind GetSourceType() { return sourceType; }
		public void SetSourceType(SnapshotKind value) { sourceType = value; }
		public SnapshotKind TargetType { get; set; }

		public object SourceImage { get; set; }
		public string SourceServerTitle { get; set; }
		public string SourceDatabaseTitle { get; set; }
		public string SourceServer { get; set; }
		public string SourceDatabase { get; set; }
		public object TargetImage { get; set; }
		public string TargetServerTitle { get; set; }
		public string TargetDatabaseTitle { get; set; }
		public string TargetServer { get; set; }
		public string TargetDatabase { get; set; }

		public Guid GetSourceSnapshotId() { return sourceSnapshotId; }
		public void SetSourceSnapshotId(Guid value) { sourceSnapshotId = value; }
		public Guid GetTargetSnapshotId() { return targetSnapshotId; }
		public void SetTargetSnapshotId(Guid value) { targetSnapshotId = value; }

		public ISnapshotInfo GetSourceSnapshotInfo() { return sourceSnapshotInfo; }
		public void SetSourceSnapshotInfo(ISnapshotInfo value) { sourceSnapshotInfo = value; }
		public ISnapshotInfo GetTargetSnapshotInfo() { return targetSnapshotInfo; }
		public void SetTargetSnapshotInfo(ISnapshotInfo value) { targetSnapshotInfo = value; }
	}
}
