namespace Devart.Common
{
	/// <summary>
	/// Base of the provider's connection string builders; adds a comparison that can be limited to
	/// the login settings.
	/// </summary>
	public abstract class DbConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
	{
		/// <summary>
		/// Compares with another builder; providers override it to compare only the login settings
		/// when loginOnly is set.
		/// </summary>
		public virtual bool EquivalentTo(DbConnectionStringBuilder connectionStringBuilder, bool loginOnly)
		{
			return EquivalentTo(connectionStringBuilder);
		}

		/// <summary>
		/// Stores a value in the underlying dictionary under its canonical keyword; null removes it.
		/// </summary>
		protected void SetValue(string keyword, object value)
		{
			base[keyword] = value;
		}
	}
}
