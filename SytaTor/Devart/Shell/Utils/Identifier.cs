namespace Devart.Shell.Utils
{
	/// <summary>
	/// Where an identifier lies in a text: its start and length.
	/// </summary>
	public struct Identifier
	{
		public Identifier(int start, int length)
		{
			Start = start;
			Length = length;
		}

		public int Start { get; private set; }

		public int Length { get; private set; }
	}
}
