// Stand-in for QWhale.Common (QWhale editor library), written from the program's callers: the lines
// of a text.
using System.Collections.Generic;
using System.IO;

namespace QWhale.Common
{
	public class StringList : List<string>
	{
		public StringList()
		{
		}

		/// <summary>Reads every line of the reader.</summary>
		public StringList(TextReader reader)
		{
			string line;
			while ((line = reader.ReadLine()) != null)
				Add(line);
		}
	}
}
