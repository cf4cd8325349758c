using System.Xml;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// What a type serializer writes nested objects through.
	/// </summary>
	public interface ISerializationContext
	{
		/// <summary>
		/// Writes the object with the type serializer registered for its type.
		/// </summary>
		void Serialize(XmlWriter writer, object instance);
	}
}
