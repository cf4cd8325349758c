using Devart.Shell;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Writes SQL in a dialect; a dialect's generator is made on its provider's container.
	/// </summary>
	public class SqlGenerator
	{
		protected readonly IIocContainer container;

		public SqlGenerator(IIocContainer container)
		{
			this.container = container;
		}
	}
}
