using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// Property values of an object model, kept by a one-byte id that each model class chooses.
	/// </summary>
	public class PropertyBag
	{
		private readonly Dictionary<byte, object> values = new Dictionary<byte, object>();

		public T GetProperty<T>(byte id)
		{
			object value;
			return values.TryGetValue(id, out value) ? (T)value : default(T);
		}

		public void SetProperty<T>(byte id, T value)
		{
			values[id] = value;
		}

		public PropertyBag Clone()
		{
			PropertyBag copy = new PropertyBag();
			foreach (KeyValuePair<byte, object> pair in values)
				copy.values.Add(pair.Key, pair.Value);
			return copy;
		}
	}
}
