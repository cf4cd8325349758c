using Devart.Shell.Utils;
using Devart.SytaTor.LanguageService;

namespace Devart.Shell.LanguageService
{
	/// <summary>
	/// The language side of an editor's text: its colorizer, from the language service's
	/// container, and the command handlers of the language.
	/// </summary>
	public class Source : ICodeSource
	{
		readonly CodeColorizer colorizer;
		readonly CommandTargetHelper commands = new CommandTargetHelper();

		public Source(ILanguageService service)
		{
			colorizer = service.Container.Resolve<CodeColorizer>();
			RegisterHandlers(commands);
		}

		public CodeColorizer Colorizer
		{
			get { return colorizer; }
		}

		/// <summary>
		/// The handlers of the editor's commands that this source serves; a source of this base
		/// serves none.
		/// </summary>
		protected virtual void RegisterHandlers(CommandTargetHelper helper)
		{
		}
	}
}
