/*
 * Holds what one recent-comparison tile shows and remembers. Display text and layout flags are
 * plain auto-properties. Per side, the storage kind, category id and snapshot info sit behind
 * get/set method pairs. Only the five image properties notify, so they alone can be swapped after
 * binding and still update the view. WPF bindings read properties only, so the values kept behind
 * methods serve code rather than the tile template.
 */
using System;
using System.Windows;
using Devart.Shell.Common;
using Devart.SytaTor.Snapshot;
using StorageType = Devart.SytaTor.StartPage.RecentCompareFilesControl.StorageType;

namespace CompareDocuments
{
	/// <summary>
	/// A recent comparison file as a WPF start page tile: the file, and per side its storage kind,
	/// image, server, database and category. The images raise change notifications, since a skin
	/// change replaces them after binding; the other values are set before binding.
	/// </summary>
	internal class RecentFileItem : ViewModelBase
	{
		/// <summary>
		/// Returned by GetFullName and written only by SetComparisonFilePath; it is kept apart from
		/// the Path property.
		/// </summary>
		string comparisonFilePath;
		StorageType sourceType;
		Guid sourceCategoryId, targetCategoryId;
		ISnapshotInfo sourceSnapshotInfo, targetSnapshotInfo;
		object arrowImage, sourceImage, targetImage, sourceCategoryImage, targetCategoryImage;

		/// <summary>
		/// New tiles start with the title enabled and the border shown. Callers may turn either
		/// off, but only before binding, since neither property notifies.
		/// </summary>
		public RecentFileItem()
		{
			TitleEnabled = true;
			BorderVisible = Visibility.Visible;
		}

		public string GetFullName() { return comparisonFilePath; }
		public void SetComparisonFilePath(string value) { comparisonFilePath = value; }

		public string Title { get; set; }
		public string Path { get; set; }
		public bool TitleEnabled { get; set; }
		public string ModifiedTitle { get; set; }
		public DateTime Modified { get; set; }
		public Visibility BorderVisible { get; set; }

		/// <summary>
		/// The source kind is kept behind methods while the target kind is a property, so only
		/// TargetType can feed a binding.
		/// </summary>
		public StorageType GetSourceType() { return sourceType; }
		public void SetSourceType(StorageType value) { sourceType = value; }
		public StorageType TargetType { get; set; }

		public string SourceServerTitle { get; set; }
		public string SourceDatabaseTitle { get; set; }
		public string SourceServer { get; set; }
		public string SourceDatabase { get; set; }
		public string SourceCategory { get; set; }
		public string TargetServerTitle { get; set; }
		public string TargetDatabaseTitle { get; set; }
		public string TargetServer { get; set; }
		public string TargetDatabase { get; set; }
		public string TargetCategory { get; set; }

		/// <summary>
		/// A category id that was never set reads as Guid.Empty, the default of a Guid field.
		/// </summary>
		public Guid GetSourceCategoryId() { return sourceCategoryId; }
		public void SetSourceCategoryId(Guid value) { sourceCategoryId = value; }
		public Guid GetTargetCategoryId() { return targetCategoryId; }
		public void SetTargetCategoryId(Guid value) { targetCategoryId = value; }

		public ISnapshotInfo GetSourceSnapshotInfo() { return sourceSnapshotInfo; }
		public void SetSourceSnapshotInfo(ISnapshotInfo value) { sourceSnapshotInfo = value; }
		public ISnapshotInfo GetTargetSnapshotInfo() { return targetSnapshotInfo; }
		public void SetTargetSnapshotInfo(ISnapshotInfo value) { targetSnapshotInfo = value; }

		/// <summary>
		/// Each image setter stores the value and then notifies, even when the same object is set
		/// again.
		/// </summary>
		public object ArrowImage
		{
			get { return arrowImage; }
			set { arrowImage = value; OnPropertyChanged("ArrowImage"); }
		}

		public object SourceImage
		{
			get { return sourceImage; }
			set { sourceImage = value; OnPropertyChanged("SourceImage"); }
		}

		public object TargetImage
		{
			get { return targetImage; }
			set { targetImage = value; OnPropertyChanged("TargetImage"); }
		}

		public object SourceCategoryImage
		{
			get { return sourceCategoryImage; }
			set { sourceCategoryImage = value; OnPropertyChanged("SourceCategoryImage"); }
		}

		public object TargetCategoryImage
		{
			get { return targetCategoryImage; }
			set { targetCategoryImage = value; OnPropertyChanged("TargetCategoryImage"); }
		}
	}
}
