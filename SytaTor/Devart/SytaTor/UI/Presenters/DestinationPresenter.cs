using Devart.SytaTor.UI.Interfaces;

namespace Devart.SytaTor.UI.Presenters
{
	/// <summary>
	/// A destination's chosen connection.
	/// </summary>
	public class DestinationPresenter : IDestinationPresenter
	{
		public IDataConnection Connection { get; set; }
	}
}
