using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Devart.SytaTor
{
	/// <summary>
	/// Lays out a text LOB editor: its text and its button.
	/// </summary>
	public class ClobEditViewInfo : ButtonEditViewInfo
	{
		public ClobEditViewInfo(RepositoryItem item)
			: base(item)
		{
		}
	}
}
