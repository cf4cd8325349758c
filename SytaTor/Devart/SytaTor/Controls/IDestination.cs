using Devart.SytaTor.Compare;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// A side of a comparison as the user chose it.
	/// </summary>
	public interface IDestination : IBindablePropertyProvider<DestinationProperty>
	{
		StorageTypes Type { get; }
	}
}
