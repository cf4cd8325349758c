using System;
using System.Text;

namespace Devart.SytaTor
{
	/// <summary>
	/// A large value as a LOB editor holds it: bytes (a binary LOB, shown and typed as hex) or
	/// text. Values are stored through SetValue, which a dialect overrides to keep a value in the
	/// form its editor shows.
	/// </summary>
	public class Lob
	{
		private readonly bool binary;
		private object value;

		public Lob(bool binary)
		{
			this.binary = binary;
		}

		public object Value
		{
			get { return value; }
			set { SetValue(value); }
		}

		protected virtual void SetValue(object value)
		{
			this.value = value;
		}

		/// <summary>
		/// The value as the editor shows it: bytes as hex digits, anything else as its text.
		/// </summary>
		public string Text
		{
			get
			{
				byte[] bytes = value as byte[];
				if (bytes != null)
					return BitConverter.ToString(bytes).Replace("-", string.Empty);
				return value == null || value is DBNull ? string.Empty : value.ToString();
			}
			set
			{
				if (!binary)
				{
					SetValue(value);
					return;
				}
				string hex = value.Replace(" ", string.Empty);
				if (hex.Length % 2 != 0)
					throw new FormatException("The hexadecimal value has an odd number of digits.");
				byte[] bytes = new byte[hex.Length / 2];
				for (int i = 0; i < bytes.Length; i++)
					bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
				SetValue(bytes);
			}
		}
	}
}
