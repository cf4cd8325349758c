using System.Xml;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// Reads the header of a snapshot: the server and database it was taken from.
	/// </summary>
	public interface ISnapshotObjectReader
	{
		ISnapshotInfo ReadSnapshotInfo(XmlReader reader);
	}
}
