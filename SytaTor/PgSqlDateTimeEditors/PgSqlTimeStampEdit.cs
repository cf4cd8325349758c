/*
 * Date editor for PostgreSQL timestamp values. It uses the timestamp repository item's class info
 * and a mask manager tied to the current culture, and it shows a wrapped timestamp by formatting
 * the value inside it.
 */
using System.Globalization;
using Devart.Data.PostgreSql;

using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using PgSqlDateTimeRepository;

namespace PgSqlDateTimeEditors
{
	class PgSqlTimeStampEdit : DateTimeEdit
	{
		protected override EditorClassInfo EditorClassInfo
		{
			get { return PgSqlTimeStampRepositoryItem.DateTimeInfo; }
		}

		protected override DevExpress.Data.Mask.MaskManager CreateMaskManager(MaskProperties mask)
		{
			return new CustomMaskManager(mask.EditMask, false, CultureInfo.CurrentCulture, true);
		}

		protected override void UpdateMaskBoxDisplayText()
		{
			// Values that are not timestamps take the standard display path.
			if ((!(this.EditValue is PgSqlTimeStamp)))	
			{
				base.UpdateMaskBoxDisplayText();
				return;
			}
		
			PgSqlTimeStamp timeStamp = (PgSqlTimeStamp)this.EditValue;
			
			// With no mask box there is nothing to update.
			if (this.MaskBox != null)
			{
				object editValue = timeStamp.Value;
				bool skip = false;
				// The text is built from the unwrapped value before the null check, while the mask
				// box is then given null for values the utility treats as null.
				string displayText = this.Properties.GetDisplayText(editValue);
				if(MiscUtils.IsNull(editValue))
					editValue = null; 
				this.MaskBox.SetEditValue(editValue, displayText, skip);
			}
		}
	}
}
