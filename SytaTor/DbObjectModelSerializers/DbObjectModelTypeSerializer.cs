/*
 * Writes a database object model as one XML element named after the instance's runtime class. Its
 * properties, members and a References section go inside that element.
 */
namespace DbObjectModelSerializers
{
    using System.Xml;
    using Devart.SytaTor.Snapshot;
    using Devart.SytaTor.Snapshot.TypeSerializers;

	internal class DbObjectModelTypeSerializer : Devart.SytaTor.Snapshot.TypeSerializers.DbObjectModelSerializer
	{
       public override void Write(XmlWriter writer, ISerializationContext context, object instance)
        {
            Devart.SytaTor.DbObjectModels.IDbObjectModel obj = (Devart.SytaTor.DbObjectModels.IDbObjectModel)instance;
            writer.WriteStartElement(obj.GetType().Name);
            // XmlWriter rejects attributes once an element has child content, so Name is written
            // before the helper calls that fill the element.
            writer.WriteAttributeString("Name", obj.Name);

            WriteProperties(writer, context, obj);
            WriteMembers(writer, context, obj);
            base.Write(writer, context, obj.References, "References");

            writer.WriteEndElement();
        }
	}
}
