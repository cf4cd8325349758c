namespace Devart.Shell
{
	/// <summary>
	/// The features the program has: each is an IFeature registered by its name in the root container.
	/// </summary>
	public class FeatureService
	{
		public bool IsAvailable(string name)
		{
			return ServiceManager.Container.IsRegistered<IFeature>(name);
		}
	}
}
