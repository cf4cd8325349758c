namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// An object whose properties are read and written by id.
	/// </summary>
	public interface IBindablePropertyProvider<T>
	{
		bool IsPropertySupported(T propertyId);

		object GetProperty(T propertyId);

		void SetProperty(T propertyId, object value);
	}
}
