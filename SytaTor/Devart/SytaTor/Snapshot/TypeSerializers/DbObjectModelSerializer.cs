using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Serialize;

namespace Devart.SytaTor.Snapshot.TypeSerializers
{
	/// <summary>
	/// Base of the serializers of object models: writes a model's [SnapshotSerializable]
	/// properties, its members and values such as its references, each as an element.
	/// </summary>
	public abstract class DbObjectModelSerializer : TypeSerializer
	{
		/// <summary>
		/// One element per [SnapshotSerializable] property, named after the property.
		/// </summary>
		protected void WriteProperties(XmlWriter writer, ISerializationContext context, IDbObjectModel model)
		{
			foreach (PropertyInfo property in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (property.IsDefined(typeof(SnapshotSerializableAttribute), true) && property.CanRead)
					Write(writer, context, property.GetValue(model, null), property.Name);
		}

		/// <summary>
		/// A Members element holding each member as its serializer writes it.
		/// </summary>
		protected void WriteMembers(XmlWriter writer, ISerializationContext context, IDbObjectModel model)
		{
			if (model.Members.Count == 0)
				return;
			writer.WriteStartElement("Members");
			foreach (IDbObjectModel member in model.Members)
				context.Serialize(writer, member);
			writer.WriteEndElement();
		}

		/// <summary>
		/// A value as the element elementName: nothing for null; a reference as its type, name and
		/// description; a list as its items (references as Reference elements, other objects
		/// through their serializers); anything else as its invariant text.
		/// </summary>
		protected void Write(XmlWriter writer, ISerializationContext context, object value, string elementName)
		{
			if (value == null)
				return;
			IDbObjectReference reference = value as IDbObjectReference;
			if (reference != null)
			{
				writer.WriteStartElement(elementName);
				writer.WriteAttributeString("Type", reference.Type.ToString());
				string name = reference.Name ?? (reference.Object != null ? reference.Object.Name : null);
				if (name != null)
					writer.WriteAttributeString("Name", name);
				if (reference.Description != null)
					writer.WriteAttributeString("Description", reference.Description);
				writer.WriteEndElement();
				return;
			}
			IEnumerable items = value as IEnumerable;
			if (items != null && !(value is string))
			{
				writer.WriteStartElement(elementName);
				foreach (object item in items)
					if (item is IDbObjectReference)
						Write(writer, context, item, "Reference");
					else if (item != null)
						context.Serialize(writer, item);
				writer.WriteEndElement();
				return;
			}
			writer.WriteElementString(elementName, Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}
}
