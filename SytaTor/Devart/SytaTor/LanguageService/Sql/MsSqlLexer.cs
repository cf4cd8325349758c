/*
 * Tokenizes MS SQL text on top of SqlLexer. It adds character handlers for variables, dots,
 * bracketed and quoted names, numbers after signifiers and nested block comments, and maps token
 * kinds to styles through the MS SQL syntax schema. Line-by-line scanning runs through ParseText.
 * It unpacks the block comment nesting depth from the upper 16 bits of the line state before the
 * base scan and packs it back afterwards, so a comment left open on one line resumes at the right
 * depth on the next. When a single-line statement ends, NextToken and LT produce token 30, which
 * IsEol reports as end of line.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;

using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Lexer;

using QWhale.Common;
using QWhale.Syntax.CodeCompletion;

using Devart.Shell.TextEditor;

using Devart.SytaTor;
using Devart.SytaTor.MsSql.Lexer;
using Devart.SytaTor.MsSql;

namespace Devart.SytaTor.LanguageService.Sql
{
    public class MsSqlLexer : SqlLexer
    {
        #region Private Fields

        /// <summary>
        /// Nesting depth of the block comment being scanned. It survives between lines only through
        /// the upper half of the state value handled by RestoreState and EncodeState, so it must be
        /// restored before any comment proc reads it.
        /// </summary>
        private int commentLevel;

        /// <summary>
        /// The delegates are kept in fields so that InitLexer registers these same instances and
        /// ParseBracketOpeningProc can call functionIDProc directly.
        /// </summary>
        private LexerProc variableProc;
        private LexerProc dotProc;
        private LexerProc bracketOpeningProc;
        private LexerProc functionIDProc;
        private LexerProc variableSignifierProc;

        #endregion

        #region Constructor

        static MsSqlLexer()
        {
            // Runs once before any constructor of this class, so syntaxSchema is already set when
            // signifiers and styles are read from it. The as cast leaves it null if the instance
            // is not a SqlSyntaxSchema.
            syntaxSchema = MsSqlSyntaxSchema.Instance as SqlSyntaxSchema;
        }

        public MsSqlLexer(LanguageServiceBase langService)
            : base(langService)
        {
        }

        public override object Clone()
        {
            // Builds a new lexer for the same language service, so commentLevel is not carried
            // over from this instance.
            return new MsSqlLexer(languageService);
        }
        /// <summary>
        /// Возвращает соответствующий заданному токен
        /// </summary>
        public override int GetMatchedToken(int token)
        {
            // Only a request for token 5 is widened. When the current token is a keyword that the
            // schema does not mark as reserved, its own type t is returned instead of 5, so the
            // caller sees a match. A reserved keyword or any other token still yields 5.
            if (token == 5 && curToken != null)
            {
                int type = curToken.Type;
                if (syntaxSchema.IsKeyword(type) && !syntaxSchema.IsReserved(type)) return type;
                else return token;
            }
            return token;
        }
        #endregion

        #region Methods

        public override IToken LT(int k)
        {
            // Once parsing has been stopped (breaked), a pending single-line statement is closed
            // with one zero-length token 30 at currentPos, counted and recorded in passedTokens.
            if (breaked)
            {
                // Skipped when reuseTokens is set. The flag is cleared first, so at most one such
                // token is made per statement.
                if (!reuseTokens && singleLineStatement)
                {
                    singleLineStatement = false;
                    tokenPos = currentPos;
                    curToken = new SqlToken(Strings, 30, lineIndex, tokenPos, currentPos);
                    curTokenIndex++;
                    passedTokens.Add(curToken);
                    return curToken;
                }
                // While token 30 is current it is returned for any k, so the parser stays on the
                // end of the line instead of reading on.
                if (curToken.Type == 30) return curToken;
            }
            return base.LT(k);
        }

        protected override void CreateSyntaxTree()
        {
            // The base tree is built first and partial parsing is then switched off on it, which
            // requires the tree to be a SqlSyntaxTree.
            base.CreateSyntaxTree();
            ((SqlSyntaxTree)SyntaxTree).PartialParsing = false;
        }

        protected override bool IsEol(int token)
        {
            // Token 30 is the end-of-line marker that NextToken and LT produce for single-line
            // statements.
            return token == 30;
        }

        public override int NextToken()
        {
            // At the end of the source, a single-line statement yields token 30 once, with
            // tokenPos equal to currentPos so the token has zero length. The cleared flag lets the
            // following call reach the base lexer.
            if (singleLineStatement && currentPos >= source.Length)
            {
                singleLineStatement = false;
                tokenPos = currentPos;
                return 30;
            }
            return base.NextToken();
        }

        public override int ParseText(int state, int line, string str, ref int pos, ref int len, ref int style)
        {
            // The state must be split before the base scan because the comment procs read
            // commentLevel; for example, 0x00020001 gives depth 2 and base state 1.
            RestoreState(ref state);
            int retValue = base.ParseText(state, line, str, ref pos, ref len, ref style);
            // The style from the base scan is replaced by the schema's GetTokenType mapping of it.
            style = syntaxSchema.GetTokenType(style);

            // Runs after the base scan because the procs may have changed commentLevel. Depth 2
            // with base state 1 returns 0x00020001 for the next line's call to unpack.
            EncodeState(ref retValue);

            return retValue;
        }

        public override int ParseText(int state, int line, string str, ref short[] colorData)
        {
            // Same packing as the overload above, but the color data filled by the base is not
            // remapped.
            RestoreState(ref state);
            int retValue = base.ParseText(state, line, str, ref colorData);

            EncodeState(ref retValue);

            return retValue;
        }

        protected override int GetKeywordStyle(int token)
        {
            // Categories are a bit mask from the schema, and no bits gives 1. Bit 16 wins over bit
            // 64, and either counts only while neither commentMask bit (256 or 2048) is set;
            // otherwise any commentMask bit gives 7. Bit 4 gives 7 only with CheckIndent on, and
            // anything else gives 0. For example, 80 (16|64) gives 9 and 272 (16|256) gives 7.
            int categories = syntaxSchema.GetTokenCategories(token);
            int commentMask = 2304;

            if (categories == 0) return 1;
            if ((categories & (commentMask | 16)) == 16) return 9;
            if ((categories & (commentMask | 64)) == 64) return 8;
            if ((categories & commentMask) != 0) return 7;
            if ((categories & 4) != 0 && CheckIndent) return 7;

            return 0;
        }

        #endregion

        #region InitLexerProc

        protected override void InitLexer()
        {
            // The base registration runs first, then the MS SQL handlers are added after it.
            base.InitLexer();

            variableProc = VariableProc;
            dotProc = DotProc;
            bracketOpeningProc = ParseBracketOpeningProc;
            functionIDProc = ParseFunctionIDProc;
            variableSignifierProc = ParseVariableSignifierProc;

            RegisterLexerProc(0, '@', variableProc);
            RegisterLexerProc(0, '.', dotProc);
            // Index 1 of signifier string 7 opens a bracketed name. ParseFunctionIDProc closes it
            // on index 2 of the same string, and QuotedIdentifierEndProc closes on index 0.
            RegisterLexerProc(0, syntaxSchema.GetSignifierString(7)[1], bracketOpeningProc);
            // 11 is the State that ParseFunctionIDProc leaves when its closing signifier is
            // missing, so this registration and that value must stay equal.
            RegisterLexerProc(11, functionIDProc);
            // Every character of signifier string 13 is routed to ParseVariableSignifierProc.
            RegisterLexerProc(0, syntaxSchema.GetSignifierString(13).ToCharArray(), variableSignifierProc);
        }

        protected override void InitStyles()
        {
            base.InitStyles();

            // A new style collection is filled from the schema's TokenStyles in dictionary order
            // and replaces the one the base set up. Scheme must be a LexScheme for the cast.
            ILexStyles styles = new LexStyles(Scheme);
            foreach (KeyValuePair<int, ILexStyle> pair in syntaxSchema.TokenStyles)
                styles.Add(pair.Value);
            ((LexScheme)Scheme).Styles = styles;
        }

        protected override bool IsValidToken(int token)
        {
            // Token types 7, 4, 21 and 24 are rejected. BlockCommentEndProc returns 4 and
            // VariableProc returns 21 for a single-@ variable, while a @@ variable (22) stays
            // valid.
            return token != 7 &&
                    token != 4 &&
                    token != 21 &&
                    token != 24;
        }

        #endregion

        #region Parse Proc

        protected override int BlockCommentProc()
        {
            // The depth is reset to 1 and the comment scanned only when signifier string 1, the
            // text BlockCommentEndProc counts as an opener, follows. Otherwise the character is
            // lexed as a delimiter.
            if (CheckNextToken(syntaxSchema.GetSignifierString(1)))
            {
                commentLevel = 1;
                return BlockCommentEndProc();
            }
            else
                return DelimiterProc();
        }

        protected override int BlockCommentEndProc()
        {
            string begin = syntaxSchema.GetSignifierString(1);
            string end = syntaxSchema.GetSignifierString(0);

            // Scans until the depth reaches zero or the source ends. Each opener raises the depth
            // and restarts the scan in a recursive call whose result ends this one; each closer
            // lowers the depth, and any other character is skipped. For example, opener, text,
            // opener, closer, closer ends at depth 0, but if the line stops after the first
            // closer, depth 1 remains.
            while (commentLevel > 0 && currentPos < source.Length)
            {

                if ((currentPos + begin.Length <= source.Length) &&
                    String.Compare(begin, 0, source, currentPos, begin.Length, StringComparison.CurrentCulture) == 0)
                {
                    currentPos += begin.Length;
                    commentLevel++;
                    return BlockCommentEndProc();
                }
                if ((currentPos + end.Length <= source.Length) &&
                    String.Compare(end, 0, source, currentPos, end.Length) == 0)
                {
                    commentLevel--;
                    currentPos += end.Length;
                }
                else
                    currentPos++;
            }
            // State 1 marks a comment still open at the end of the line, while the depth itself
            // travels in the upper bits through EncodeState. The token type is 4 either way.
            if (commentLevel > 0)
            {
                State = 1;
            }
            else
            {
                State = 0;
            }
            return 4;
        }

        /// <summary>
        /// Разделитель действий
        /// </summary>
        protected override int DelimiterProc()
        {
            // The base delimiter is read first. The checks below only look at the next character
            // and are skipped at the end of the source or before whitespace.
            int token = base.DelimiterProc();

            if (currentPos < source.Length && !Char.IsWhiteSpace(source[currentPos]))
            {
                // A ':' directly followed by another ':' becomes one token 909 covering both
                // characters.
                if (source[tokenPos] == ':' && source[currentPos] == ':')
                {
                    currentPos++;
                    return 909;
                }
                // After a '$', a following word whose keyword type is 1058, 910, 911 or 912
                // replaces the token type, and the position stays after that word. Any other word
                // is rewound to beginPos, so only the delimiter remains.
                if (source[tokenPos] == '$')
                {
                    int beginPos = currentPos;
                    int toksKeyword = KeywordProc();
                    if (toksKeyword == 1058 ||
                        toksKeyword == 910 ||
                        toksKeyword == 911 ||
                        toksKeyword == 912)
                    {
                        token = toksKeyword;
                    }
                    else
                        currentPos = beginPos;
                }
            }
            return token;
        }

        private bool CheckDelimiter(char ch)
        {
            // True when ch belongs to signifier group 26 or 27.
            return syntaxSchema.GetIsSignifier(ch, new int[] { 26, 27 });
        }

        /// <summary>
        /// Проверяет, не является ли текущая позиция началом десятичного числа. Если является, то
        /// обрабатывает это число.
        /// </summary>
        private int ParseVariableSignifierProc()
        {
            // beginPos keeps the signifier position so every failed path can rewind to it. A
            // decimal right after the signifier gives token 28 only when ProcessDecimalNumber
            // returns 2 or 32. With no number, 28 is returned when the source ends after the
            // signifier or the next character is not a group 26/27 delimiter. An integer or any
            // other outcome rewinds and lexes the signifier as a delimiter.
            int beginPos = currentPos++;
            NumLexemResult type = CheckNumLexem(currentPos, true);
            if (type == NumLexemResult.Decimal)
            {
                int result = base.ProcessDecimalNumber((GetCharInfo(source[currentPos]) == 2), false);
                if (result == 2 || result == 32)
                    return 28;
            }
            else if (type == NumLexemResult.None)
            {
                if (currentPos == source.Length || currentPos < source.Length && !CheckDelimiter(source[currentPos]))
                {
                    return 28;
                }
            }
            currentPos = beginPos;
            return DelimiterProc();
        }

        protected override int NumberProc()
        {
            // Text that CheckNumLexem does not classify as a decimal or an integer is read as a
            // word by KeywordProc instead.
            NumLexemResult numberType = CheckNumLexem(currentPos, true);
            if (numberType == NumLexemResult.Decimal || numberType == NumLexemResult.Integer)
                return base.NumberProc();
            else
                return KeywordProc();
        }

        protected override int KeywordProc()
        {
            // A non-reserved keyword, or type 1, directly followed by a single ':' becomes token
            // 6, with the colon consumed by CheckEnd. If ':=' or '::' follows instead, the type is
            // unchanged and the position stays before the colon.
            int tokType = base.KeywordProc();
            if (syntaxSchema.IsKeyword(tokType) || tokType == 1)
            {
                if (!syntaxSchema.IsReserved(tokType) && CheckEnd())
                    return 6;
            }
            return tokType;

        }

        /// <summary>
        /// Устанавливает состояние конца двухкавычной строки.
        /// </summary>
        protected override int QuotedIdentifierEndProc()
        {
            // Index 0 of signifier string 7 closes the name, and a doubled closer counts as an
            // escaped character. With closer Q, the text aQQbQx ends after the last Q and leaves x
            // unread. Without a closing Q the line ends in State 2 and the name continues on the
            // next line; the token type is 13 either way.
            char signifier = syntaxSchema.GetSignifierString(7)[0];
            bool isEndString = false;
            bool isSearchEnd = false;
            while (currentPos < source.Length)
            {
                isSearchEnd = false;
                if (isEndString)
                {
                    isSearchEnd = source[currentPos] == signifier;
                    if (!isSearchEnd)
                        break;
                }
                isEndString = source[currentPos++] == signifier && !isSearchEnd;
            }
            if (!isEndString)
            {
                State = 2;
            }
            else
            {
                State = 0;
            }
            return 13;
        }

        /// <summary>
        /// Пропускает открывающую квадратную скобку и обрабатывает идентификатор в скобках.
        /// </summary>
        /// <returns>Тип токена.</returns>
        private int ParseBracketOpeningProc()
        {
            // Steps over the opening signifier so that ParseFunctionIDProc starts inside the name.
            currentPos++;
            return functionIDProc();
        }

        /// <summary>
        /// Обработка квадратных скобок для наименования базы данных.
        /// </summary>
        /// <returns>Тип токена.</returns>
        private int ParseFunctionIDProc()
        {
            // Uses the same doubled-closer rule as QuotedIdentifierEndProc, with index 2 of
            // signifier string 7 as the closer. An unclosed name leaves State 11, which InitLexer
            // maps back to this proc, and the token type is always 13.
            char signifier = syntaxSchema.GetSignifierString(7)[2];
            bool isEndString = false;
            bool isSearchEnd = false;
            while (currentPos < source.Length)
            {
                isSearchEnd = false;
                if (isEndString)
                {
                    isSearchEnd = source[currentPos] == signifier;
                    if (!isSearchEnd)
                        break;
                }
                isEndString = source[currentPos] == signifier && !isSearchEnd;
                currentPos++;
            }
            if (!isEndString)
            {
                State = 11;
            }
            else
            {
                State = 0;
            }
            return 13;
        }

        protected override int StringEndProc()
        {
            int newState;
            char signifier;
            bool isEndString = false;
            // The token type is chosen before the scan because closing the string clears
            // isNationalString. A national string gives 29 and any other gives 3.
            int stringToken = isNationalString ? 29 : 3;
            // UpdateStringProcInfo supplies the state to keep if the string stays open and the
            // closing character. A doubled closer inside the string is skipped, as in
            // QuotedIdentifierEndProc.
            UpdateStringProcInfo(out newState, out signifier);
            while (currentPos < source.Length)
            {
                bool isSearchEnd = false;
                if (isEndString)
                {
                    isSearchEnd = source[currentPos] == signifier;
                    if (!isSearchEnd)
                        break;
                }
                isEndString = source[currentPos] == signifier && !isSearchEnd;
                currentPos++;
            }
            // An unclosed string keeps newState and the national flag, so the next line continues
            // with the same token type.
            if (!isEndString)
            {
                State = newState;
            }
            else
            {
                State = 0;
                isNationalString = false;
            }
            return stringToken;
        }

        private int VariableProc()
        {
            int beginPos = currentPos;
            bool isSessionVariable = false;
            // One '@' gives 21 and two give 22, but only if GetWord finds a word after them.
            // Otherwise the position returns to the first '@', which is lexed as a delimiter; '@@'
            // before a space is one such case.
            if ((++currentPos) < source.Length && source[currentPos] == '@')
            {
                currentPos++;
                isSessionVariable = true;
            }
            if (!GetWord(false))
            {
                currentPos = beginPos;
                return DelimiterProc();
            }
            if (!isSessionVariable)
                return 21;
            else
                return 22;
        }

        // Initializes parsing the constant could be started with '.' 
        // .ddd
        private int DotProc()
        {
            // Only looks ahead, without consuming anything. A digit right after the dot sends it
            // to NumberProc, and anything else to DelimiterProc.
            if (currentPos + 1 < source.Length && Char.IsDigit(source[currentPos + 1]))
                return NumberProc();
            else
                return DelimiterProc();
        }

        /// <summary>
        /// Проверка конца двойного разделителя компонентов SqlLexer. Проверяются разделители ::  и :=,.
        /// </summary>
        private bool CheckEnd()
        {
            // At 'x:' the position moves past the colon and the result is true. At 'x:=' or 'x::'
            // the colon is stepped back over, so the position is unchanged.
            if (currentPos < source.Length && source[currentPos] == ':')
                currentPos++;
            else
                return false;
            if (currentPos < source.Length && (source[currentPos] == '=' || source[currentPos] == ':'))
            {
                --currentPos;
                return false;
            }
            return true;
        }

        private void RestoreState(ref int state)
        {
            // The upper 16 bits carry commentLevel and the lower 16 bits the base lexer state; for
            // example, 0x00030002 sets depth 3 and leaves state 2.
            commentLevel = (state >> 16) & 0xffff;
            state = state & 0xffff;
        }

        private void EncodeState(ref int state)
        {
            // Upper bits of the base result are dropped before commentLevel is shifted in, so only
            // 16 bits of the base state survive.
            state = state & 0xffff;
            state = state | (commentLevel << 16);
        }

        #endregion // Parse Proc

        #region ICodeLexer Members

        public override ICodeCompletionRepository CreateRepository()
        {
            // The repository is keyed by ServiceConstants.LanguageServiceId, the same id
            // SqlLanguageService passes to its base constructor.
            return new Devart.SytaTor.LanguageService.Repository.DeclarationRepository(ServiceConstants.LanguageServiceId);
        }
        #endregion
    }
}
