/*
 * Repository settings for the bit-array editor, where both display-text overloads end in one
 * routine that shows null as the null text, returns strings unchanged and renders a BitArray as a
 * run of 0 and 1 characters.
 */
using System.Collections;
using Devart.SytaTor;
using Devart.SytaTor.PostgreSql;
using Devart.Shell.Controls;

namespace BitArrayRepository
{
	internal class BitArrayRepositoryItem : RepositoryItemLobEdit, IProviderValueConverter
	{
		protected override DevExpress.XtraEditors.Registrator.EditorClassInfo EditorClassInfo
		{
			get { return PgSqlLobEditInfo.BitArrayInfo; }
		}

    public override string GetDisplayText(DevExpress.Utils.FormatInfo formatInfo, object editValue)
    {
      return this.GetDisplayText(editValue);
    }

		public override string GetDisplayText(object editValue)
		{
			if (IsNullValue(editValue))
				return this.NullText;

			if (editValue is string)
				return (string)editValue;

			// Anything that is neither null nor a string must be a BitArray, or this cast throws
			// InvalidCastException.
			BitArray barray = (BitArray)editValue;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Bits are written from index 0 upward, so a BitArray of true, false, true becomes
			// "101".
			for (int i = 0; i < barray.Length; i++)
			{
				sb.Append(barray[i] ? '1' : '0');
			}

			return sb.ToString();
		}
  }
}
