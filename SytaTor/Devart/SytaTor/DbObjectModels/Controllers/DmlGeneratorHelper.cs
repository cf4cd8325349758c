using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels.Controllers
{
	/// <summary>
	/// Helps a DML generator choose the data type it writes a mapped column's values as.
	/// </summary>
	public class DmlGeneratorHelper
	{
		/// <summary>
		/// The type of a mapped column's values: a synchronization writes them into the target, so
		/// as the target's type; otherwise as the type of the side they are read from. When that
		/// side's type is unknown, the other side's.
		/// </summary>
		public virtual DataTypeModel FormColumnType(bool forSource, bool forSynchronization, DataTypeModel sourceType, DataTypeModel targetType, IOptionGroup options)
		{
			DataTypeModel type = forSource && !forSynchronization ? sourceType : targetType;
			return type ?? (type == sourceType ? targetType : sourceType);
		}
	}
}
