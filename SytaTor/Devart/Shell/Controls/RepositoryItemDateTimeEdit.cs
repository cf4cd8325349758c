using DevExpress.XtraEditors.Repository;

namespace Devart.Shell.Controls
{
	/// <summary>
	/// Settings of the date and time editor: the date with its time ("G") unless an option names
	/// the format (FormatOptionGroupName, FormatOptionName); edited values go to the provider as
	/// they are unless a dialect converts them.
	/// </summary>
	public class RepositoryItemDateTimeEdit : RepositoryItemDateEdit
	{
		private string formatOptionName;
		private string formatOptionGroupName;

		public RepositoryItemDateTimeEdit()
		{
			DisplayFormat.FormatString = "G";
		}

		public string FormatOptionName
		{
			get { return formatOptionName; }
			set { formatOptionName = value; ApplyFormatOption(); }
		}

		public string FormatOptionGroupName
		{
			get { return formatOptionGroupName; }
			set { formatOptionGroupName = value; ApplyFormatOption(); }
		}

		public virtual object ConvertToProviderValue(object value)
		{
			return value;
		}

		/// <summary>
		/// Takes the display format from the named option, when the option group has it.
		/// </summary>
		private void ApplyFormatOption()
		{
			if (formatOptionName == null || formatOptionGroupName == null)
				return;
			IOptionService options = ServiceManager.Options;
			IOptionGroup group = options != null ? options.GetOptionGroup(formatOptionGroupName) : null;
			string format = group != null && group.IsOptionSupported(formatOptionName) ? group.GetValue(formatOptionName) as string : null;
			if (!string.IsNullOrEmpty(format))
				DisplayFormat.FormatString = format;
		}
	}
}
