/*
 * Answers token-classification questions for the MS SQL dialect. Some checks compare a token
 * against fixed token numbers, and others test category bits that the base class's
 * GetTokenCategories returns, usually through HasCategory. One instance is built by the static
 * constructor and takes its token and category tables from MsSqlTokens. GetTokenInfo and
 * GetTokenType translate between MsSqlParser token numbers and a separate info code.
 * InitCharacterMap adds delimiter and signifier bits to the inherited character map after the base
 * has filled it.
 */
using System.Collections.Generic;
using System.IO;

namespace Devart.SytaTor.LanguageService.Sql
{
	public class MsSqlSyntaxSchema : SqlSyntaxSchema
	{
		/// <summary>
		/// Single-bit category flags. A token's categories are a bitwise OR of these, so
		/// HasCategory can test one flag or several at once with a mask.
		/// </summary>
		private const int BinaryOperatorCategory = 1;
		private const int CompoundCategory = 8;
		private const int DataTypeCategory = 16;
		private const int DelimiterCategory = 32;
		private const int FunctionCategory = 64;
		private const int ProgramCategory = 256;
		private const int ReservedCategory = 512;
		private const int StartCategory = 1024;
		private const int StatementCategory = 2048;

		/// <summary>
		/// Token numbers for specific words and punctuation, compared by plain equality in the
		/// single-token checks below.
		/// </summary>
		private const int AlterKeyword = 872;
		private const int CreateKeyword = 873;
		private const int DropKeyword = 874;
		private const int BeginKeyword = 875;
		private const int EndKeyword = 876;
		private const int LeftParenToken = 896;
		private const int RightParenToken = 897;
		private const int PeriodToken = 908;
		private const int CommaToken = 935;
		private const int AsKeyword = 949;
		private const int SelectKeyword = 1017;
		private const int FromKeyword = 1022;

		/// <summary>
		/// The sole instance, created once by the static constructor; the private constructor keeps
		/// other code from making more.
		/// </summary>
		private static readonly MsSqlSyntaxSchema _instance;

		static MsSqlSyntaxSchema()
		{
			_instance = new MsSqlSyntaxSchema();
		}

		private MsSqlSyntaxSchema()
			: base()
		{
			// Fills the inherited tokens and categories fields before the static constructor
			// stores the instance, so Instance never exposes an unfilled schema.
			tokens = MsSqlTokens.Tokens;
			categories = MsSqlTokens.Categories;
		}

		public static MsSqlSyntaxSchema Instance
		{
			get { return _instance; }
		}

        public override int FromToken
        {
            get { return FromKeyword; }
        }

        public override int DataTypeFlag
        {
            get { return DataTypeCategory; }
        }

		public override bool IsAsToken(int token)
		{
			return (token == AsKeyword);
		}

		/// <summary>
		/// nodeType is ignored; only EndKeyword counts.
		/// </summary>
		public override bool IsEndToken(int token, int nodeType)
		{
			return (token == EndKeyword);
		}

		public override int CreateToken
		{
			get { return CreateKeyword; }
		}

		public override bool IsStart(int token)
		{
			return (IsKeyword(token) && HasCategory(token, StartCategory));
		}

		/// <summary>
		/// Composite format string: argument 2 is written first, then 0, then 1, so formatting with
		/// "a", "b", "c" gives "c a b".
		/// </summary>
		public override string ParameterFormat
		{
			get { return "{2} {0} {1}"; }
		}

		public override IList<string> GetSpecifiedTokens(SpecialTokens tokenType)
		{
			// key stays 0 for any tokenType other than the three handled, and a zero mask never
			// matches, so such calls return an empty list.
			int key = 0;
			string token;
			List<string> tokens = new List<string>();
			if (tokenType == SpecialTokens.DataTypes)
				key = DataTypeCategory;
			else if (tokenType == SpecialTokens.Functions)
				key = FunctionCategory;
			else if (tokenType == SpecialTokens.Programs)
				key = StatementCategory | StartCategory | ProgramCategory;
			// Each entry's value is passed to HasCategory as a token, and the list keeps the
			// dictionary's enumeration order. With the Programs mask 2048 | 1024 | 256 = 3328, a
			// token needs only one of those bits to be included.
			foreach (KeyValuePair<string, int> item in MsSqlTokens.Tokens)
			{
				token = item.Key;
				if (HasCategory(item.Value, key))
					tokens.Add(token);
			}
			return tokens;
		}

		public override bool IsCompound(int token)
		{
			return (IsKeyword(token) && HasCategory(token, CompoundCategory));
		}

		public override bool IsFunction(int token)
		{
			return (IsKeyword(token) && HasCategory(token, FunctionCategory));
		}

		public override bool IsProgram(int token)
		{
			return (IsKeyword(token) && HasCategory(token, ProgramCategory));
		}

		/// <summary>
		/// Plain identifiers always qualify; with includeKeywords, keywords whose categories lack
		/// the reserved bit qualify too.
		/// </summary>
		public override bool IsIdentifier(int token, bool includeKeywords)
		{
			return (token == MsSqlParser.IdentifierToken || (includeKeywords && IsKeyword(token) && !IsReserved(token)));
		}

		public override bool IsQuotedIdentifier(int token)
		{
			return (token == MsSqlParser.QuotedIdentifierToken);
		}

		public override bool IsCompoundStatement(int token)
		{
			return (token == BeginKeyword);
		}

		public override bool IsCreateStatement(int token)
		{
			return (token == CreateKeyword);
		}

		public override bool IsDDLStatement(int token)
		{
			return (token == CreateKeyword || token == AlterKeyword || token == DropKeyword);
		}

		public override bool IsBinaryOperator(int token)
		{
			return (HasCategory(token, BinaryOperatorCategory));
		}

		public override bool IsOpenParenthesis(int token)
		{
			return (token == LeftParenToken);
		}

		public override bool IsCloseParenthesis(int token)
		{
			return (token == RightParenToken);
		}

		public override bool IsComma(int token)
		{
			return (token == CommaToken);
		}

		public override bool IsDot(int token)
		{
			return (token == PeriodToken);
		}

		public override bool IsDataType(int token)
		{
			return (HasCategory(token, DataTypeCategory));
		}

		public override bool IsMetaToken(int token)
		{
			return (token == MsSqlParser.WhitespaceToken || token == MsSqlParser.EolToken || token == MsSqlParser.EofToken);
		}

		public override bool IsDelimiter(int token)
		{
			// Accepts a token that carries the delimiter bit, or the statement delimiter token
			// matched by number even without that bit.
			return (HasCategory(token, DelimiterCategory) || token == MsSqlParser.StatementDelimiterToken);
		}

		/// <summary>
		/// Returns false for every token.
		/// </summary>
		public override bool NeedReparseToEnd(int token)
		{
			return false;
		}

		public override bool IsKeyword(int token)
		{
			int cat = base.GetTokenCategories(token);
			// XOR flips the delimiter bit, so one switch rejects both a token with no categories
			// and a token whose only category is delimiter. Traced: 0 becomes 32 and 32 becomes 0,
			// both false; 33 (binary operator plus delimiter) becomes 1 and the default branch
			// rejects it; 1 alone becomes 33 and counts as a keyword; 16 becomes 48 and counts.
			cat ^= DelimiterCategory;
			switch (cat)
			{
				case 0:
				case DelimiterCategory:
					return false;
				default:
					return cat != BinaryOperatorCategory;
			}
		}

		public override bool IsEOL(int token)
		{
			return (token == MsSqlParser.EolToken);
		}

		public override bool IsReserved(int token)
		{
			return HasCategory(token, ReservedCategory);
		}

		public bool IsStatementStart(int token)
		{
			// Needs both the start bit and the statement bit, unlike IsStart, which needs keyword
			// status plus the start bit.
			return (HasCategory(token, StartCategory) && HasCategory(token, StatementCategory));
		}

		public override bool IsSelectStatement(int token)
		{
			return token == SelectKeyword;
		}

		public override int GetTokenInfo(int token)
		{
			// Starts from the base result, so tokens without a branch below keep it; each listed
			// token gets its own info code, and no two share one.
			int info = base.GetTokenInfo(token);

			if (token == MsSqlParser.BinaryNumberToken)
				info = 26;
			else if (token == MsSqlParser.CommentToken)
				info = 4;
			else if (token == MsSqlParser.RegionToken)
				info = 10;
			else if (token == MsSqlParser.RegionEndToken)
				info = 15;
			else if (token == MsSqlParser.DecimalNumberToken)
				info = 2;
			else if (token == MsSqlParser.IntegerDecimalNumberToken)
				info = 32;
			else if (token == MsSqlParser.BatchDelimiterToken)
				info = 11;
			else if (token == MsSqlParser.HexadecimalNumberToken)
				info = 27;
			else if (token == MsSqlParser.MonetaryValueToken)
				info = 28;
			else if (token == MsSqlParser.IdentifierToken)
				info = 1;
			else if (token == MsSqlParser.IncompleteToken)
				info = 31;
			else if (token == MsSqlParser.NationalStringToken)
				info = 29;
			else if (token == MsSqlParser.ParameterToken)
				info = 18;
			else if (token == MsSqlParser.ProgramLabelToken)
				info = 6;
			else if (token == MsSqlParser.QuotedIdentifierToken)
				info = 13;
			else if (token == MsSqlParser.StatementDelimiterToken)
				info = 16;
			else if (token == MsSqlParser.ServerVariableToken)
				info = 22;
			else if (token == MsSqlParser.StringToken)
				info = 3;
			else if (token == MsSqlParser.UserVariableToken)
				info = 21;
			else if (token == MsSqlParser.WhitespaceToken)
				info = 5;

			return info;
		}

		/// <summary>
		/// Inverse of GetTokenInfo: each of its 20 codes maps back to the original token, e.g.
		/// StringToken 6 becomes 3 and GetTokenType(3) returns 6.
		/// </summary>
		public override int GetTokenType(int tokenInfo)
		{
			int type = -1;

			// Values above 32 are returned unchanged; every code GetTokenInfo assigns lies from 1
			// to 32.
			if (tokenInfo > 32)
				return tokenInfo;

			if (tokenInfo == 26)
				type = MsSqlParser.BinaryNumberToken;
			else if (tokenInfo == 4)
				type = MsSqlParser.CommentToken;
			else if (tokenInfo == 10)
				type = MsSqlParser.RegionToken;
			else if (tokenInfo == 15)
				type = MsSqlParser.RegionEndToken;
			else if (tokenInfo == 2)
				type = MsSqlParser.DecimalNumberToken;
			else if (tokenInfo == 32)
				type = MsSqlParser.IntegerDecimalNumberToken;
			else if (tokenInfo == 11)
				type = MsSqlParser.BatchDelimiterToken;
			else if (tokenInfo == 27)
				type = MsSqlParser.HexadecimalNumberToken;
			else if (tokenInfo == 28)
				type = MsSqlParser.MonetaryValueToken;
			else if (tokenInfo == 1)
				type = MsSqlParser.IdentifierToken;
			else if (tokenInfo == 31)
				type = MsSqlParser.IncompleteToken;
			else if (tokenInfo == 29)
				type = MsSqlParser.NationalStringToken;
			else if (tokenInfo == 18)
				type = MsSqlParser.ParameterToken;
			else if (tokenInfo == 6)
				type = MsSqlParser.ProgramLabelToken;
			else if (tokenInfo == 13)
				type = MsSqlParser.QuotedIdentifierToken;
			else if (tokenInfo == 16)
				type = MsSqlParser.StatementDelimiterToken;
			else if (tokenInfo == 22)
				type = MsSqlParser.ServerVariableToken;
			else if (tokenInfo == 3)
				type = MsSqlParser.StringToken;
			else if (tokenInfo == 21)
				type = MsSqlParser.UserVariableToken;
			else if (tokenInfo == 5)
				type = MsSqlParser.WhitespaceToken;

			// A value of 32 or less with no branch, such as 0 or 7, leaves -1, the same number as
			// MsSqlParser.EofToken.
			return type;
		}


		protected override void InitCharacterMap()
		{
			// The base map is built first, so the bits below are OR'd onto it rather than
			// overwritten by it.
			base.InitCharacterMap();
			int i = 0;
			foreach (KeyValuePair<string, int> entry in MsSqlTokens.Tokens)
			{
				// Maps only single-character delimiter entries; the key's character code indexes
				// charMap directly, so charMap must reach that code.
				if ((entry.Value & DelimiterCategory) != 0 && entry.Key.Length <= 1)
				{
					char[] cts = entry.Key.ToString().ToCharArray();
					i = cts[0];
					// The byte cast keeps only the low eight bits of the entry's value; 4096 lies
					// above those bits and is OR'd in on its own.
					charMap[i] |= (byte)entry.Value;
					charMap[i] |= 4096;
				}
			}

			// Characters of three signifier strings get one extra bit each: 2048, 1024 and 256. A
			// character that appears in more than one string collects all of the matching bits.
			string s = signifiers[7];
			for (i = 0; i < s.Length; ++i)
				charMap[s[i]] |= 2048;
			s = signifiers[26];
			for (i = 0; i < s.Length; ++i)
				charMap[s[i]] |= 1024;
			s = signifiers[27];
			for (i = 0; i < s.Length; ++i)
				charMap[s[i]] |= 256;
		}

		/// <summary>
		/// True when the token shares at least one bit with the mask, so a combined mask means "any
		/// of", and a zero mask is always false.
		/// </summary>
		private bool HasCategory(int token, int category)
		{
			return (base.GetTokenCategories(token) & category) != 0;
		}

        protected override Stream GetSchemaStream()
        {
            // Searches the assembly that contains SqlLanguageService; GetManifestResourceStream
            // returns null when no resource has that name.
            return typeof(SqlLanguageService).Assembly.GetManifestResourceStream("MsSqlSchema.xml");
        }
	}
}
