namespace Devart.SytaTor.UI.Interfaces
{
	/// <summary>
	/// The state behind a comparison side's destination control: the saved connection chosen.
	/// </summary>
	public interface IDestinationPresenter
	{
		IDataConnection Connection { get; set; }
	}
}
