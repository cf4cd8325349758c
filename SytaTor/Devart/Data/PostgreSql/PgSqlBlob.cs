/*
 * Wraps the byte array of a bytea value; a null array is kept as null and gives Length 0.
 */
namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A bytea value.
	/// </summary>
	public class PgSqlBlob
	{
		private readonly byte[] value;

		public PgSqlBlob(byte[] value)
		{
			this.value = value;
		}

		public byte[] Value { get { return value; } }

		public long Length { get { return value == null ? 0 : value.Length; } }
	}
}
