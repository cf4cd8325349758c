namespace ViewContexts
{
	/// <summary>
	/// Where an offline activation is asked for; ActivationViewModel keeps it for its view.
	/// </summary>
	internal class ActivationContext
	{
	}
}
