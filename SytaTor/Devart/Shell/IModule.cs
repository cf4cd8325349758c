using System;
using Devart.Shell.Controls;

namespace Devart.Shell
{
	/// <summary>
	/// A part of the program that the shell loads by its [Guid]: it adds commands and bars, binds
	/// handlers, and supplies services, tool windows and options.
	/// </summary>
	public interface IModule : IOptionProvider
	{
		void Attach();

		void Detach();

		void SetupUI();

		object GetService(Guid serviceId);

		IToolWindowControl CreateToolWindowControl(Guid windowId);
	}
}
