using System.Xml;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// Writes objects (the object models of a database) into a snapshot.
	/// </summary>
	public interface ISnapshotObjectSerializer
	{
		/// <summary>
		/// Writes the object with the type serializer registered for its type.
		/// </summary>
		void Serialize(XmlWriter writer, object instance);
	}
}
