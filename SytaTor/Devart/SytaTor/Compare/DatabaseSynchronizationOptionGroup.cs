using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a synchronization; a copy is a new group of the same kind with the same
	/// values.
	/// </summary>
	public abstract class DatabaseSynchronizationOptionGroup : OptionGroup
	{
		protected abstract DatabaseSynchronizationOptionGroup CreateOptions();

		protected virtual void CopyProperties(DatabaseSynchronizationOptionGroup destOptions)
		{
			foreach (OptionInfo option in OptionGroupInfo.FromType(GetType()).Options)
				if (IsOptionSupported(option.MemberInfo.Name) && destOptions.IsOptionSupported(option.MemberInfo.Name))
					destOptions.SetValue(option.MemberInfo.Name, GetValue(option.MemberInfo.Name));
		}

		public DatabaseSynchronizationOptionGroup Clone()
		{
			DatabaseSynchronizationOptionGroup copy = CreateOptions();
			CopyProperties(copy);
			return copy;
		}
	}
}
