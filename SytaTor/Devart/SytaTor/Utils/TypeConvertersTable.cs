using System;
using System.ComponentModel;

namespace Devart.SytaTor.Utils
{
	/// <summary>
	/// The converters that turn edited values into the provider's own types.
	/// </summary>
	public static class TypeConvertersTable
	{
		/// <summary>
		/// The provider type's converter when it converts from the value's type; otherwise null.
		/// </summary>
		public static TypeConverter GetConverterToProviderType(Type providerType, Type valueType)
		{
			TypeConverter converter = TypeDescriptor.GetConverter(providerType);
			return converter.CanConvertFrom(valueType) ? converter : null;
		}
	}
}
