using System;

namespace Devart.Data
{
	/// <summary>
	/// A property of an object changed: which one (its id).
	/// </summary>
	public class PropertyChangedEventArgs<T> : EventArgs
	{
		public PropertyChangedEventArgs(T propertyId)
		{
			PropertyId = propertyId;
		}

		public T PropertyId { get; private set; }
	}
}
