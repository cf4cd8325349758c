namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Standard SQL names: in double quotes, a double quote inside doubled.
	/// </summary>
	public class DefaultCompareProviderSpecifics : CompareProviderSpecifics
	{
		public override string QuoteName(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}
	}
}
