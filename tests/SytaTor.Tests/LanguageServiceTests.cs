/*
 * Checks two PostgreSQL language features: the colouring of a script line by line, and the quoting
 * of schema object names. Each test first registers the PostgreSQL provider's services through
 * PgSqlContainer, because the colorizer and the name converter come from that container.
 */
using System.Collections.Specialized;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.PostgreSql;
using Xunit;
using Constants = Devart.SytaTor.Constants;

namespace SytaTor.Tests
{
	[Collection("ServiceManager")]
	public class LanguageServiceTests
	{
		/// <summary>
		/// Creates the provider's container through the container builder, registers
		/// IocModuleRegistration into it, and then returns that container looked up by the same
		/// provider id.
		/// </summary>
		static IIocContainer PgSqlContainer()
		{
			new IocModuleRegistration().Register(((IIocContainerBuilder)ServiceManager.Container).CreateContainer(Constants.PgSqlProviderId));
			return ServiceManager.GetContainer(Constants.PgSqlProviderId);
		}

		[Fact]
		public void PostgreSqlScriptIsColouredByTokenKind()
		{
			PgSqlContainer();
			ILanguageService service = (ILanguageService)new PgSqlLanguageServiceModule().GetService(Constants.LanguageServiceIdPgSql);
			CodeColorizer colorizer = service.CreateSource().Colorizer;
			// Each expected string has one letter per character of its line, and the letter at
			// position n of "TKFONSC" stands for the style with numeric value n; for example,
			// 'it''s' gives seven S, so the doubled quote stays inside one string.
			string[] lines = { "select count(*), 'it''s', \"Name\" -- all", "FROM t WHERE x = 1.5e3 /* two", "lines */ AND y = 0x1F;" };
			string[] expected = {
				"KKKKKKTFFFFFOOOOTSSSSSSSOTTTTTTTTCCCCCC",
				"KKKKTTTKKKKKTTTOTNNNNNTCCCCCC",
				"CCCCCCCCTKKKTTTOTSSSSO" };
			LexerState state = new LexerState();
			for (int i = 0; i < lines.Length; i++)
			{
				// The colorizer fills a caller-provided array that holds one style per character,
				// so its length must equal the line's length.
				TokenStyle[] styles = new TokenStyle[lines[i].Length];
				state = colorizer.ColorizeLine(lines[i], state, styles);
				Assert.Equal(expected[i], new string(styles.Select(s => "TKFONSC"[(int)s]).ToArray()));
			}
			// Once the comment has closed and the last line has ended, no token is left open and
			// StateToken is back to 0.
			Assert.Equal(0, state.StateToken);
		}

		[Fact]
		public void PostgreSqlNamesAreQuotedWhenTheyMustBe()
		{
			ISchemaObjectNameConverter converter = PgSqlContainer().Resolve<ISchemaObjectNameConverter>();
			NameValueCollection parts = new NameValueCollection { { "Database", "db" }, { "Schema", "public" }, { "Table", "My\"Table" } };
			// The Database part is left out of the full name, while the table name is quoted with
			// its inner quote doubled, so My"Table becomes "My""Table".
			Assert.Equal("public.\"My\"\"Table\"", converter.GenerateFullName(parts, true));
			// A reserved word is quoted under QuotedIfRequired, while a plain lower-case name with
			// a digit and an underscore is left unquoted.
			Assert.Equal("\"select\"", converter.Validate("select", ValidateOptions.QuotedIfRequired));
			Assert.Equal("order_2", converter.Validate("order_2", ValidateOptions.QuotedIfRequired));
		}
	}
}
