namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// How a provider's SQL names the objects a comparison reads: quoted names and names
	/// qualified by their schema.
	/// </summary>
	public abstract class CompareProviderSpecifics
	{
		public abstract string QuoteName(string name);

		public virtual string QualifyName(string schema, string name)
		{
			return string.IsNullOrEmpty(schema) ? QuoteName(name) : QuoteName(schema) + "." + QuoteName(name);
		}
	}
}
