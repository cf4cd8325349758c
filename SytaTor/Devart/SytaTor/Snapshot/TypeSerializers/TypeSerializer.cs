using System.Xml;

namespace Devart.SytaTor.Snapshot.TypeSerializers
{
	/// <summary>
	/// Writes the objects of one type into a snapshot.
	/// </summary>
	public abstract class TypeSerializer
	{
		public abstract void Write(XmlWriter writer, ISerializationContext context, object instance);
	}
}
