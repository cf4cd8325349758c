/*
 * Plugs PostgreSQL support into the shared SQL language-service framework. IocModuleRegistration
 * binds the PostgreSQL lexer, name converter, operator and function tables, text comparer and
 * parser to the framework types the container resolves. PgSqlLanguageServiceModule builds a
 * PgSqlLanguageService when asked for the PostgreSQL language-service id, and that service hands
 * out a PostgreSQL SQL generator and a code source with the formatting commands removed.
 * PgSqlFunctions depends on that service, because it casts the container's resolved language to
 * PgSqlLanguageService to read its built-in scope. SqlTextComparer tokenizes two SQL texts through
 * the container's token provider and compares them token by token.
 */
#region

using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Devart.SytaTor;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.Repository.Obsolete;
using Devart.Shell;
using Devart.SytaTor.LanguageService.StatementExpressions;
using System.Collections.Generic;
using Devart.Shell.Common;
using Devart.Shell.LanguageService;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.IO;
using Operators = Devart.SytaTor.LanguageService.StatementExpressions.Operators;

#endregion

namespace Devart.SytaTor.LanguageService.PgSql {
	public partial class PgSqlTokens {
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlTokens() {
			
		}
	}
}

namespace Devart.SytaTor.LanguageService.PostgreSql {
	/// <summary>
	/// Registration table for the container; in each call the first type argument is the PostgreSQL
	/// implementation and the second is the type it is resolved as.
	/// </summary>
	public class IocModuleRegistration : IIocModuleRegistration {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(IIocContainerBuilder builder)
        {
            // Singleton registrations use the RegisterSingletone method, and per-resolve
            // registrations use Register.
            builder.RegisterSingletone<PgSqlSyntaxSchema, ISyntaxSchema>();
            builder.RegisterSingletone<PgSqlNameConverter, ISchemaObjectNameConverter>();
            // The comparer keeps the container it is built with, and later resolves
            // ITokenSourceProvider from it on each Compare call.
            builder.RegisterSingletone<SqlComparison.SqlTextComparer, ISourceHelper>();
            builder.Register<PgSqlOperators, StatementExpressions.Operators>();
            // Building PgSqlFunctions resolves the language service, so the language must be
            // resolvable from this container.
            builder.Register<PgSqlFunctions, StatementExpressions.Functions>();
            builder.RegisterSingletone<PgSqlLexer, ISingleLineLexer>();
            builder.Register<CodeColorizer, CodeColorizer>();
            // The global:: prefix selects the parser type declared outside every namespace.
            builder.Register<global::PgSqlParser, ISqlParser>();
            builder.Register<TokenBuffer, TokenBuffer>();
        }
    }
	/// <summary>
	/// Function list for expressions, filled once in the constructor from the language's built-in
	/// declarations.
	/// </summary>
	public class PgSqlFunctions : StatementExpressions.Functions
	{
		/// <summary>
		/// Item-kind value passed to the built-in scope search to choose which declarations are
		/// returned.
		/// </summary>
		private const Int64 FunctionItemKind = 1024L;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public PgSqlFunctions( IIocContainer container ) {
			// Searches the built-in scope with the "*" pattern. The cast throws
			// InvalidCastException if the container resolves any language other than
			// PgSqlLanguageService.
			IDeclarationList schema = ((PgSqlLanguageService)container.ResolveLanguage()).BuiltInScope.Search( "*" ,
				FunctionItemKind, false );
			// Inherited method that loads the found declarations into the function table.
			FillFunctions( schema );
		}
	}

	/// <summary>
	/// Adds nothing to SqlGenerator; instances come from
	/// PgSqlLanguageService.CreateObject("SqlGenerator").
	/// </summary>
	public class PgSqlGenerator : SqlGenerator
	{
		[MethodImpl( MethodImplOptions.NoInlining )]
		public PgSqlGenerator( IIocContainer container ) : base( container ) {

		}

	}

	/// <summary>
	/// typeof(...).GUID on this type returns this attribute's value, and that is what Id reports.
	/// </summary>
	[Guid( "974FE28D-C76D-4E7C-B8C7-7EB1E8FA97DF" )]
	public class PgSqlLanguageService : LanguageServiceBase {
		[MethodImpl( MethodImplOptions.NoInlining )]
		public PgSqlLanguageService(IIocContainer container)
			: base(container) {
		}

		public override Guid Id {
			[MethodImpl( MethodImplOptions.NoInlining )]
			get {
				return typeof(PgSqlLanguageService).GUID;
			}
		}

		public override string Name {
			[MethodImpl( MethodImplOptions.NoInlining )]
			get {
				return "PostrgeSQL";
			}
		}

		protected override string Namespace {
			[MethodImpl( MethodImplOptions.NoInlining )]
			get {
				// Matches the C# namespace in which these PostgreSQL classes are declared.
				return "Devart.SytaTor.LanguageService.PostgreSql";
			}
		}

		public override Guid RoutineDebuggerId {
			[MethodImpl( MethodImplOptions.NoInlining )]
			get {
				// There is no routine debugger for this language, so reading this property always
				// throws.
				throw new NotSupportedException();
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void GetDatabaseObjects(TextReader reader, DbObjectsInfo info) {
			// Extracting database objects from a script is not available; callers get
			// NotSupportedException.
			throw new NotSupportedException();
		}

		#region override
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object CreateObject(String objectType) {
			// Only "SqlGenerator" is handled here, and every other object type name falls through
			// to the base factory.
			switch( objectType ) {
				case "SqlGenerator":
					// The generator gets the container registered under the PostgreSQL provider
					// id, looked up through ServiceManager instead of taken from this service.
					return new PgSqlGenerator( ServiceManager.GetContainer( Constants.PgSqlProviderId ) );
				default:
					return base.CreateObject(objectType);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ICodeSource CreateSource() {
			// Editors for this language get a source without the formatting commands; see
			// NoFormatSource.
			return new NoFormatting.NoFormatSource(this);
		}

		#endregion override
	}

	[Guid( "6F222D1D-6BDE-4778-907F-7AD78D58B8CD" )]
	public class PgSqlLanguageServiceModule : LanguageServiceModule
	{
		/// <summary>
		/// The provider id handed to the base constructor ties this module to the PostgreSQL
		/// container.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PgSqlLanguageServiceModule()
			: base(Constants.PgSqlProviderId) {
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override object GetService(Guid serviceId) {
			// Each request for the PostgreSQL language-service id creates a new service instance,
			// and any other id is passed to the base module.
			if ( serviceId == Constants.LanguageServiceIdPgSql ) {
				return new PgSqlLanguageService(ServiceManager.GetContainer(Provider));
			}
			return base.GetService(serviceId);
		}
	}

}

namespace Devart.SytaTor.LanguageService.PostgreSql {
    public class PgSqlLexer : SqlSingleLineLexer {
        /// <summary>
        /// Token type returned for a hexadecimal string, and also held in the lexer state while
        /// such a string is open.
        /// </summary>
        private const Int32 BinaryStringToken = 5;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PgSqlLexer(IIocContainer container) : base(container) {
        }

        protected override Boolean SkipDouble {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;                
            }
        }
        /// <summary>
        /// The lexer settings below turn off nested block comments and the double-dot token, and
        /// set the null character as the escape character.
        /// </summary>
        protected override Boolean NestedBlockCommentsSupported {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return false;
            }
        }
        protected override Boolean DoubleDotTokenSupported
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return false;
            }
        }
        protected override Char Escape {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get {
                return '\0';
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Int32 HexadecimalProcedure(ref LexerProcedureParameters parameters, String source) {
            parameters.State.StateToken = BinaryStringToken;
            while (parameters.CurrentPos < source.Length) {
                // A backslash as the last character of the line moves CurrentPos to the end and
                // returns 0 with the state left at 5. For example, in "AB\" the scan passes A and
                // B, reaches the final backslash and stops there. The backslash check runs before
                // the hexadecimal check.
                if (source[parameters.CurrentPos] == '\\' && parameters.CurrentPos + 1 == source.Length) { //possible line continueation
                    parameters.CurrentPos = source.Length;
                    return 0;
                }
                // The first non-hexadecimal character ends the token without being consumed.
                if (!IsHexadecimal(source, parameters.CurrentPos))
                    break;
                parameters.CurrentPos++;
            }
            // Clears the carried state once the string is complete, so the next line lexes
            // normally before the token type is returned.
            parameters.State.StateToken = 0;
            return BinaryStringToken;
        }
    }

    public class PgSqlNameConverter : SchemaObjectNameConverter {

        [MethodImpl( MethodImplOptions.NoInlining )]
        public PgSqlNameConverter( IIocContainer container ) : base( container ) {
            // Identifiers are quoted with double quotes at both ends and joined with dots. Names
            // are not folded to the default case, and equality is case-sensitive.
            identQuoteBegin = identQuoteEnd = '\"';
            separator = '.';
            convertToDefaultCase = false;
            ignoreCaseForEqual = false;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override String ToDefaultCase(String text) {
            // Folds with the current culture, so "MyTable" becomes "mytable".
            return text.ToLower(CultureInfo.CurrentCulture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Boolean IsAllowedLetter(Char c , Boolean ignoreCase) {
            // Accepts ASCII a to z and underscore, and accepts A to Z only when ignoreCase is set.
            // For example, 'Q' is rejected when ignoreCase is false.
            return (c >= 'a' && c <= 'z') || (ignoreCase && c >= 'A' && c <= 'Z') || c == '_';
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override Boolean IsAllowedLetterEx( Char c , Boolean ignoreCase ) {
            // When case matters, any Unicode lowercase letter is accepted and uppercase is not.
            // Otherwise the base rule decides.
            if( !ignoreCase )
                return Char.IsLower( c );
            return base.IsAllowedLetterEx( c , ignoreCase );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override Char? GetStartQuote( QuoteKind quoteKind ) {
            // Only QuoteAssured gets an opening quote character, and every other kind gets null.
            return quoteKind == QuoteKind.QuoteAssured ? (Char?) identQuoteBegin : null;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override Boolean ClearQuotes( ref String text ) {
            // The base call strips the outer double quotes, then each doubled quote inside is
            // collapsed, so "a""b" becomes a"b. A null result is left as it is.
            Boolean valid = base.ClearQuotes( ref text , '\"' , '\"' );
            if( text != null )
                text = text.Replace( "\"\"" , identQuoteBegin.ToString() );
            return valid;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override String ClearStringQuotes( String text ) {
            return RemoveStringOrIdentQuotes( text );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override String GenerateFullName( NameValueCollection parts , Boolean validate ) {
            StringBuilder sb = new StringBuilder();
            Boolean isIndexParse = parts.GetKey( parts.Count - 1 ) == "Index";
            for( Int32 i = 0 ; i < parts.Count ; i++ ) {
                if( !(parts.Count > 2 && parts.GetKey( i ) == "Database") && (!isIndexParse || parts.GetKey( i ) != "Table") ) {
                    // With validate set, each part goes through Validate with DoubleIdentQuote,
                    // and otherwise it is appended raw.
                    sb.Append( validate ? Validate( parts[ i ] , ValidateOptions.DoubleIdentQuote ) : parts[ i ] );
                    // The separator is added after every kept part except the one at the last
                    // index.
                    if( i < parts.Count - 1 )
                        sb.Append( '.' );
                }
            }
            return sb.ToString();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        private String RemoveStringOrIdentQuotes( String text ) {
            if( String.IsNullOrEmpty( text ) )
                return text;
            String result = base.ClearStringQuotes( text );
            // A change in length means the string-quote pass removed quotes, so its result is used
            // as is.
            if( result.Length != text.Length )
                return result;
            // If the identifier-quote pass reports failure, the original text is returned rather
            // than a partly stripped one.
            if( !base.ClearQuotes( ref result , '\"' , '\"' ) )
                return text;
            return result;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override String ClearDoubleIdentQuote( String name ) {
            if( String.IsNullOrEmpty( name ) )
                return name;
            // Collapses doubled closing quotes inside a name, so a""b becomes a"b. Null or empty
            // names are returned as given.
            return name.Replace( "\"\"" , identQuoteEnd.ToString() );
        }
    } // PgSqlNameConverter class
}

namespace Devart.SytaTor.LanguageService.PostgreSql {
    public class PgSqlOperators : Operators {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PgSqlOperators() {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override Boolean IsMemberAccess( String operators ) {
            return base.IsMemberAccess( operators ) || operators == "::";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AllocateOperatorsByType() {
            Int32 priopity = 0;
            operatorConstants.Add(" ", "None");
            operatorPriority.Add("None", priopity);

            operatorConstants.Add("or", "Or");
            operatorPriority.Add("Or", ++priopity);
            operatorConstants.Add("and", "And");
            operatorPriority.Add("And", ++priopity);
            operatorConstants.Add("not", "Not");
            // "not exists" is mapped as a phrase of its own, separate from "not" followed by
            // "exists".
            operatorConstants.Add("exists", "Exists");
            operatorConstants.Add("not exists", "NotExists");
            operatorPriority.Add("Not", ++priopity);
            operatorPriority.Add("Exists", priopity);
            operatorPriority.Add("NotExists", priopity);

            operatorConstants.Add("=", "Equality");
            operatorConstants.Add(">=", "GreaterOrEqual");
            operatorConstants.Add(">", "Greater");
            operatorConstants.Add("!>", "NotGreater");
            operatorConstants.Add("<=", "LesserOrEqual");
            operatorConstants.Add("<", "Lesser");
            operatorConstants.Add("!<", "NotLesser");
            // "<>" and "!=" map to the same name, so NotEquality gets one priority entry below.
            operatorConstants.Add("<>", "NotEquality");
            operatorConstants.Add("!=", "NotEquality");
            operatorPriority.Add("Equality", ++priopity);
            operatorPriority.Add("GreaterOrEqual", priopity);
            operatorPriority.Add("Greater", priopity);
            operatorPriority.Add("NotGreater", priopity);
            operatorPriority.Add("LesserOrEqual", priopity);
            operatorPriority.Add("Lesser", priopity);
            operatorPriority.Add("NotLesser", priopity);
            operatorPriority.Add("NotEquality", priopity);

            operatorConstants.Add("between", "Between");
            operatorConstants.Add("not between", "NotBetween");
            operatorConstants.Add("like", "Like");
            operatorConstants.Add("not like", "NotLike");
            operatorConstants.Add("escape", "Escape");
            operatorConstants.Add("in", "In");
            operatorConstants.Add("not in", "NotIn");
            operatorConstants.Add("is", "Is");
            operatorConstants.Add("is not", "Is Not");
            operatorConstants.Add("is null", "IsNull");
            operatorConstants.Add("is not null", "IsNotNull");
            operatorPriority.Add("Between", ++priopity);
            operatorPriority.Add("NotBetween", priopity);
            operatorPriority.Add("Like", priopity);
            operatorPriority.Add("NotLike", priopity);
            operatorPriority.Add("Escape", priopity);
            operatorPriority.Add("In", priopity);
            operatorPriority.Add("NotIn", priopity);
            operatorPriority.Add("Is", priopity);
            operatorPriority.Add("Is Not", priopity);
            operatorPriority.Add("IsNull", priopity);
            operatorPriority.Add("IsNotNull", priopity);

            operatorConstants.Add("+=", "PlusAndAssign");
            operatorConstants.Add("-=", "MinusAndAssign");
            operatorConstants.Add("^=", "BitwiseXorAndAssign");
            operatorConstants.Add("&=", "BitwiseAndAndAssign");
            operatorConstants.Add("|=", "BitwiseOrAndAssign");
            operatorConstants.Add("*=", "MultiplyAndAssign");
            operatorConstants.Add("/=", "DivisionAndAssign");
            operatorConstants.Add("%=", "ModAndAssign");
            operatorPriority.Add("PlusAndAssign", ++priopity);
            operatorPriority.Add("MinusAndAssign", priopity);
            operatorPriority.Add("BitwiseXorAndAssign", priopity);
            operatorPriority.Add("BitwiseAndAndAssign", priopity);
            operatorPriority.Add("BitwiseOrAndAssign", priopity);
            operatorPriority.Add("MultiplyAndAssign", priopity);
            operatorPriority.Add("DivisionAndAssign", priopity);
            operatorPriority.Add("ModAndAssign", priopity);

            operatorConstants.Add("+", "Plus");
            operatorConstants.Add("-", "Minus");
            operatorConstants.Add("^", "BitwiseXor");
            operatorConstants.Add("&", "BitwiseAnd");
            operatorConstants.Add("|", "BitwiseOr");
            operatorPriority.Add("Plus", ++priopity);
            operatorPriority.Add("Minus", priopity);
            operatorPriority.Add("BitwiseXor", priopity);
            operatorPriority.Add("BitwiseAnd", priopity);
            operatorPriority.Add("BitwiseOr", priopity);

            operatorConstants.Add("*", "Multiply");
            operatorConstants.Add("/", "Division");
            operatorConstants.Add("%", "Mod");
            operatorPriority.Add("Multiply", ++priopity);
            operatorPriority.Add("Division", priopity);
            operatorPriority.Add("Mod", priopity);

            operatorConstants.Add("~", "BitwiseInversion");
            operatorPriority.Add("BitwiseInversion", ++priopity);

            operatorConstants.Add("collate", "Collate");
            operatorPriority.Add("Collate", ++priopity);

            operatorConstants.Add(".", "MemberAccess");
            // "::" shares the MemberAccess name with ".", so both get priority 11 from the single
            // entry that follows.
            operatorConstants.Add("::", "MemberAccess");
            operatorPriority.Add("MemberAccess", ++priopity);

            // These two negated comparisons are added to comparisonOperators before the base
            // allocation runs.
            comparisonOperators.Add("NotGreater");
            comparisonOperators.Add("NotLesser");
            base.AllocateOperatorsByType();

            // Runs after the base call and in this order. Exists is placed after NotBetween, and
            // then NotExists after Exists, giving NotBetween, Exists, NotExists.
            InsertClauseOperator("NotBetween", "Exists");
            InsertClauseOperator("Exists", "NotExists");
            InsertClauseOperator("Greater", "NotGreater");
            InsertClauseOperator("Lesser", "NotLesser");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertClauseOperator(String clauseOperator, String connectOperator) {
            // An anchor that is not in clauseOperators gives -1, and the new name then goes to the
            // front of the list.
            Int32 clauseIndex = clauseOperators.IndexOf(clauseOperator);
            clauseOperators.Insert(clauseIndex >= 0 ? clauseIndex + 1 : 0, connectOperator);
        }
    }
}

namespace SqlComparison
{
	using SqlToken = Devart.SytaTor.LanguageService.SqlToken;
	/// <summary>
	/// Tells whether two SQL texts are equivalent at the token level, optionally ignoring comments,
	/// whitespace and case.
	/// </summary>
	class SqlTextComparer : ISourceHelper
	{
		/// <summary>
		/// Token type codes this comparer treats specially; they must match the type numbers the
		/// resolved token provider assigns.
		/// </summary>
		private const Int32 CommentTokenType = 9;
		private const Int32 WhiteSpaceTokenType = 11;
		private const Int32 DelimitedIdentTokenType = 13;
		private const Int32 IdentTokenType = 16;

		IIocContainer container;
		[MethodImpl( MethodImplOptions.NoInlining )]
		public SqlTextComparer( IIocContainer iocContainer ) {
			container = iocContainer;
		}

		private class CompareOptions
		{
			public Boolean IgnoreComments, IgnoreWhiteSpace, IgnoreCase, IsDefaultSettings;
			public StringComparison ComparisonMode;
			[MethodImpl( MethodImplOptions.NoInlining )]
			public void ApplyDefaults() {
				IgnoreComments = true;
				IgnoreWhiteSpace = true;
				IgnoreCase = true;
				IsDefaultSettings = false;
			}

		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public Boolean Compare( String source , String target , ICompareSettings settings ) {
			CompareOptions options = new CompareOptions();
			// With settings present, each flag starts false and changes only if the option is
			// supported. For example, settings that support only IgnoreCase still compare comments
			// and whitespace. The (Boolean) casts throw if a value is not a boxed bool.
			if( settings == null || settings.Options == null )
				options.ApplyDefaults();
			else {
				if( settings.Options.IsOptionSupported( "IgnoreCase" ) )
					options.IgnoreCase = (Boolean) settings.Options.GetValue( "IgnoreCase" );
				if( settings.Options.IsOptionSupported( "IgnoreComments" ) )
					options.IgnoreComments = (Boolean) settings.Options.GetValue( "IgnoreComments" );
				if( settings.Options.IsOptionSupported( "IgnoreWhiteSpace" ) )
					options.IgnoreWhiteSpace = (Boolean) settings.Options.GetValue( "IgnoreWhiteSpace" );
			}
			options.ComparisonMode = options.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			// The token provider is resolved on every call rather than kept in a field.
			ITokenSourceProvider provider = container.Resolve<ITokenSourceProvider>();
			List<SqlToken> sourceTokens = GetSignificantTokens( provider , source , options );
			List<SqlToken> targetTokens = GetSignificantTokens( provider , target , options );
			// Different significant-token counts decide inequality without comparing any token.
			// Under defaults, "select  a -- x" and "SELECT a" both reduce to two tokens that match
			// ignoring case.
			Boolean equal = sourceTokens.Count == targetTokens.Count;
			if( equal ) {
				for( Int32 i = 0 ; i < sourceTokens.Count ; i++ ) {
					if( !TokensEqual( sourceTokens[ i ] , targetTokens[ i ] , options ) ) {
						equal = false;
						break;
					}
				}
			}
			return equal;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public String SimplifyExpression( String expression , Boolean firstOption , Boolean secondOption ) {
			throw new NotSupportedException();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		Boolean IsIgnoredToken( Int32 tokenType , CompareOptions options ) {
			return options.IgnoreComments && tokenType == CommentTokenType
				|| options.IgnoreWhiteSpace && tokenType == WhiteSpaceTokenType;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		static Boolean TokensEqual( SqlToken first , SqlToken second , CompareOptions options ) {
			// Identifiers, delimited identifiers and strings compare as interchangeable after
			// double quotes are removed. For example, "Name" and name are equal when case is
			// ignored.
			if( ( first.Type == DelimitedIdentTokenType && second.Type == IdentTokenType )
				|| first.Type == IdentTokenType && second.Type == DelimitedIdentTokenType
				|| first.Type == DelimitedIdentTokenType && TokenInfo.IsString( second.Type )
				|| TokenInfo.IsString( first.Type ) && second.Type == DelimitedIdentTokenType
				|| first.Type == IdentTokenType && TokenInfo.IsString( second.Type )
				|| TokenInfo.IsString( first.Type ) && second.Type == IdentTokenType ) {
				String firstText = first.Text.Replace( "\"" , "" );
				String secondText = second.Text.Replace( "\"" , "" );
				return String.Equals( firstText , secondText , options.ComparisonMode );
			}
			// Any other pair must have the same type and text equal under the chosen mode.
			if( first.Type != second.Type )
				return false;
			return String.Equals( first.Text , second.Text , options.ComparisonMode );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		List<SqlToken> GetSignificantTokens( ITokenSourceProvider provider , String text , CompareOptions options ) {
			// Drops the ignored comment and whitespace tokens before the count check.
			// Cast<SqlToken> throws if the provider yields other token objects.
			return provider.GetTokens( text , false ).AsEnumerable().Where( token => !IsIgnoredToken( token.Type , options ) ).Cast<SqlToken>().ToList();
		}
		[MethodImpl( MethodImplOptions.NoInlining )]
		public IEnumerable<PropertyOffset> GetSourceOffsets( DbObjectType objectType , String source ) {
			throw new NotSupportedException();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public Int32[] GetSourceOffsets( String source , String text ) {
			throw new NotSupportedException();
		}
	}
}

namespace NoFormatting {
    using Devart.Shell.Utils;
    /// <summary>
    /// Code source whose editors lack the document, statement and selection formatting commands.
    /// </summary>
    class NoFormatSource : Source {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoFormatSource(ILanguageService service)
            : base(service) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RegisterHandlers(CommandTargetHelper helper) {
            // Calls the base registration first and then removes the three formatting handlers by
            // command and group name. The document command lives in the TextEditor group and the
            // other two in the Language group.
            base.RegisterHandlers(helper);
            helper.UnregisterCommandHandlers("FormatDocument", "TextEditor");
            helper.UnregisterCommandHandlers("FormatCurrentStatement", "Language");
            helper.UnregisterCommandHandlers("FormatSelection", "Language");
        }
    }
}
