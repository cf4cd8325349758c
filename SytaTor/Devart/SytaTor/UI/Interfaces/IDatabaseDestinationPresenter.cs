namespace Devart.SytaTor.UI.Interfaces
{
	/// <summary>
	/// A destination that is a database on the chosen connection.
	/// </summary>
	public interface IDatabaseDestinationPresenter : IDestinationPresenter
	{
		string DatabaseName { get; set; }
	}
}
