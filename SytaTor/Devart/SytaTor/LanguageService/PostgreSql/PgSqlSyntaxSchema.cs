/*
 * Supplies PostgreSQL token and category tables plus fixed numeric token ids to the base
 * SqlSyntaxSchema, answering each classification query by comparing against constant ids, and
 * points the base at an embedded XML schema resource. The static constructor builds one shared
 * instance that Instance exposes.
 */
using Devart.SytaTor.LanguageService.PgSql;
using System.IO;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor.LanguageService.PostgreSql
{
  public class PgSqlSyntaxSchema : SqlSyntaxSchema
  {
    /// <summary>
    /// Set by the static constructor, which runs before any static member is first used, so
    /// Instance returns this object.
    /// </summary>
    private static PgSqlSyntaxSchema instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static PgSqlSyntaxSchema() => PgSqlSyntaxSchema.instance = new PgSqlSyntaxSchema();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PgSqlSyntaxSchema()
    {
      // Points the inherited token and category fields at the PgSqlTokens tables.
      this.tokens = PgSqlTokens.Tokens;
      this.categories = PgSqlTokens.Categories;
    }

    /// <summary>
    /// The constructor is public, so other instances can exist besides this shared one.
    /// </summary>
    public static PgSqlSyntaxSchema Instance
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return PgSqlSyntaxSchema.instance;
      }
    }

    public override int BeginToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 125;
    }

    public override int CaseToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 158;
    }

    public override int CommaToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 55;
    }

    public override int FromToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 0;
    }

    public override int LeftParenthesisToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 51;
    }

    public override int RightParenthesisToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 52;
    }

    public override int UsingToken
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 1032;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsCompoundStatement(int token)
    {
      return token == 125;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsCreateStatement(int token) => token == 237;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsDDLStatement(int token) => token == 237 || token == 83 || token == 324;

    /// <summary>
    /// Differs from IsDmlStatement below, which also accepts 854, the IsSelectStatement id, and
    /// 287.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsDMLStatement(int token) => token == 470 || token == 1023;

    /// <summary>
    /// These id checks use the same values as LeftParenthesisToken, RightParenthesisToken and
    /// CommaToken.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsOpenParenthesis(int token) => token == 51;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsCloseParenthesis(int token) => token == 52;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsComma(int token) => token == 55;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsDot(int token) => token == 57;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsSelectStatement(int token) => token == 854;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsDmlStatement(int token)
    {
      return token == 854 || token == 470 || token == 1023 || token == 287;
    }

    /// <summary>
    /// True for exactly four ids: 399, 767 and 978 through the switch, and 1091 through the default
    /// branch; any other id gives false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsSourceObject(int type)
    {
      switch (type)
      {
        case 399:
        case 767:
        case 978:
          return true;
        default:
          return type == 1091;
      }
    }

    /// <summary>
    /// GetType() gives the runtime type, so a subclass in another assembly would look for this
    /// resource name in its own assembly; GetManifestResourceStream returns null when the resource
    /// is absent.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override Stream GetSchemaStream()
    {
      return this.GetType().Assembly.GetManifestResourceStream("Devart.SytaTor.LanguageService.PostgreSql.PgSqlSchema.xml");
    }
  }
}
