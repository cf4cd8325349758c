/*
 * Carries the identifier and the instance of the option group that changed, both fixed at
 * construction.
 */
using System;

namespace Devart.Shell
{
	/// <summary>
	/// Tells which option group changed.
	/// </summary>
	public class OptionsChangedEventArgs : EventArgs
	{
		public OptionsChangedEventArgs(string optionGroupId, IOptionGroup optionGroup)
		{
			OptionGroupId = optionGroupId;
			OptionGroup = optionGroup;
		}

		public string OptionGroupId { get; private set; }

		public IOptionGroup OptionGroup { get; private set; }
	}
}
