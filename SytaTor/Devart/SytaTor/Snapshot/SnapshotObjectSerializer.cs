using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Devart.Shell;
using Devart.SytaTor.Snapshot.TypeSerializers;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// Writes objects into a snapshot through the type serializers that a dialect registers: an
	/// object is written by the serializer of its own type or of its nearest base type.
	/// </summary>
	public class SnapshotObjectSerializer : ISnapshotObjectSerializer, ISerializationContext
	{
		protected readonly IIocContainer container;
		private readonly Dictionary<Type, TypeSerializer> serializers = new Dictionary<Type, TypeSerializer>();

		public SnapshotObjectSerializer(IIocContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// Writes T and the types derived from it that have no serializer of their own.
		/// </summary>
		protected void Register<T>(TypeSerializer serializer)
		{
			serializers[typeof(T)] = serializer;
		}

		public void Serialize(XmlWriter writer, object instance)
		{
			TypeSerializer serializer;
			for (Type type = instance.GetType(); type != null; type = type.BaseType)
				if (serializers.TryGetValue(type, out serializer))
				{
					serializer.Write(writer, this, instance);
					return;
				}
			throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
				"No snapshot serializer is registered for {0}.", instance.GetType().FullName));
		}
	}
}
