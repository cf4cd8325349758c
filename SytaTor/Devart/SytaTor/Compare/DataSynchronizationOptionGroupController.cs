using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Shows the data synchronization options: the output options (type and file names) are
	/// edited on the output page, not among the options, and keep their values on a reset.
	/// </summary>
	public class DataSynchronizationOptionGroupController : OptionGroupController
	{
		public override bool IsVisible(object context, IOptionGroup group, string name)
		{
			if (name == "SynchronizeType" || name == "SynchronizationFileName" || name == "SynchronizationEditorFileName")
				return false;
			return base.IsVisible(context, group, name);
		}

		public override bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh)
		{
			return base.OnValueChanging(context, group, name, newValue, optionsToRefresh);
		}
	}
}
