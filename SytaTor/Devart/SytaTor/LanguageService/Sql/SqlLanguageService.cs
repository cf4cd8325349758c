/*
 * Presents MS SQL as a single shared language service that connects MsSqlLexer, MsSqlParser,
 * SqlFormatter and the declaration repository. Parsers are built over a new MsSqlLexer unless a
 * lexer is supplied. Formatting and extracting database object information from text both go
 * through that same parser construction.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using QWhale.Common;
using QWhale.Syntax;
using QWhale.Syntax.Lexer;
using QWhale.Editor.Formatting;
using QWhale.Syntax.CodeCompletion;

using Devart.Shell;
using Devart.Shell.Session;
using Devart.Shell.TextEditor;
using Devart.Shell.TextEditor.Interfaces;

using Devart.SytaTor;
using Devart.SytaTor.MsSql;
using Devart.SytaTor.LanguageService.Array;

namespace Devart.SytaTor.LanguageService.Sql
{
	[Guid("3E02AA62-F0E5-43bf-AE87-C70419725A15")]
	public class SqlLanguageService : LanguageServiceBase
	{
		#region Private Fields

		/// <summary>
		/// Created once by the static constructor; the private constructor keeps other code from
		/// making more instances.
		/// </summary>
		private static readonly SqlLanguageService instance;
		private IDictionary<long, long> declarationRules;

		#endregion

		#region Constructors

		static SqlLanguageService()
		{
			instance = new SqlLanguageService();
		}

		private SqlLanguageService()
			: base(ServiceConstants.LanguageServiceId)
		{
			// Fixed pairs filled once, per instance. Add throws on a repeated key, so new entries
			// need distinct keys. DeclarationRules hands out this same dictionary.
			declarationRules = new Dictionary<long, long>();
			declarationRules.Add(1L, 149533583494528L);
			declarationRules.Add(16384L, 140737490455936L);
			declarationRules.Add(128L, 32L);
			declarationRules.Add(256L, 32L);
			declarationRules.Add(35184372088858L, 35184372088858L);
			declarationRules.Add(16L, 32L);
		}

		#endregion

		#region Instance

		public static SqlLanguageService Instance
		{
			get
			{
				return instance;
			}
		}

		public override Guid Id
		{
			// Type.GUID reads the Guid attribute on this class, which holds the same value as
			// ServiceConstants.SqlLanguageServiceGuid.
			get { return typeof(SqlLanguageService).GUID; }
		}

		public override string Name
		{
			get { return "MS SQL"; }
		}

		public override IDictionary<long, long> DeclarationRules
		{
			get
			{
				return declarationRules;
			}
		}

		public override ISchemaObjectNameConverter NameConverter
		{
			get { return SqlNameConverter.Instance; }
		}

		#endregion // Instance

		#region ICodeLanguageInfo Members

		public override ICodeLexer CreateLexer()
		{
			return new MsSqlLexer(this);
		}

		public override ISyntaxSchema SyntaxSchema
		{
			get
			{
				return MsSqlSyntaxSchema.Instance;
			}
		}

		public override ICodeFormatter CreateFormatter()
		{
			// A parser with its own new lexer is given to the formatter, together with the schema
			// and the "MsSql" option group.
			SqlParser parser = CreateParser(null);
            return new SqlFormatter(parser, SyntaxSchema, ServiceManager.Options.GetOptionGroup("MsSql"));
		}

		public override SqlParser CreateParser(SqlLexer lexer)
		{
			// A null lexer is replaced by a new MsSqlLexer, and the service is attached before the
			// parser is returned.
			SqlParser parser = new MsSqlParser((lexer == null) ? CreateLexer() as SqlLexer : lexer);
			parser.LanguageService = this;
			return parser;
		}

		public override IDeclarationRepository CreateRepository()
		{
			return new Devart.SytaTor.LanguageService.Repository.DeclarationRepository(ProviderId);
		}

		public override void GetDatabaseObjects(TextReader reader, DbObjectsInfo info)
		{
			StringList objectsText = new StringList(reader);
			// Empty input skips parsing, so this method leaves info untouched. Otherwise the text
			// is loaded into the parser's lexer, and info is attached to the object builder before
			// Parse, which requests object information only.
			if (objectsText.Count > 0)
			{
				SqlParser parser = CreateParser(null);
				(parser.Input as SqlLexer).SetStrings(objectsText);
				parser.ObjectBuilder.DbObjectsInformation = info;
				parser.Parse(ParseRequest.ObjectInfos, CodeContext.General, false);
			}
		}

        public override void ProcessTextInput(ICodeEditor editor, string cmdId)
        {
        }

		#endregion
	}
}
