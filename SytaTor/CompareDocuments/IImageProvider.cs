using System.Windows;
using Devart.Shell.Common;
using StorageType = Devart.SytaTor.StartPage.RecentCompareFilesControl.StorageType;

namespace CompareDocuments
{
	/// <summary>
	/// What the WPF start page asks of a kind of comparison file: the image of a side's storage
	/// kind and the tile of a file.
	/// </summary>
	internal interface IImageProvider
	{
		FrameworkElement GetImage(StorageType storageType, bool isSource);

		/// <summary>
		/// The tile of the file (a RecentFileItem); null when the file can't be read as one.
		/// </summary>
		ViewModelBase LoadDocumentInfo(string fileName);
	}
}
