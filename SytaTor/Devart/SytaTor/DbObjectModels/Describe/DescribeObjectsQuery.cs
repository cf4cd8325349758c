/*
 * Pairs the SQL text of one describe query with the delegate that turns each row of its result
 * into models, plus a label shown in progress reports.
 */
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.DbObjectModels.Describe
{
	public class DescribeObjectsQuery
	{
		private string text;
		/// <summary>
		/// Called once per row, with the reader positioned on that row and the server information.
		/// </summary>
		private ReadMetaDataDelegate readMetaDataMethod;
		private string description;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DescribeObjectsQuery(string text, ReadMetaDataDelegate readMetaDataMethod)
			: this(text, readMetaDataMethod, string.Empty)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DescribeObjectsQuery(string text, ReadMetaDataDelegate readMetaDataMethod, string description)
		{
			this.text = text;
			this.readMetaDataMethod = readMetaDataMethod;
			this.Description = description;
		}

		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				description = value;
			}
		}

		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return text;
			}
		}

		public ReadMetaDataDelegate ReadMetaDataMethod
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return readMetaDataMethod;
			}
		}
	}
}
