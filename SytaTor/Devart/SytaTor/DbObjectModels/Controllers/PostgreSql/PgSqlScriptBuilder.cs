using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels.Controllers.PostgreSql
{
  /// <summary>
  /// Represents script builder, which supports generation of Sql scripts.
  /// </summary>
  public class PgSqlScriptBuilder : ScriptBuilder
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PgSqlScriptBuilder"/> class.
    /// </summary>
    /// <param name="container">The IoC container.</param>
    public PgSqlScriptBuilder(IIocContainer container)
      : base(container)
    {
    }

    /// <summary>
    /// Statement text written verbatim by ProcessCustomStatement for the transaction boundaries.
    /// </summary>
    private readonly string BEGIN = "BEGIN";
    private readonly string COMMIT = "COMMIT";
    private readonly string ROLLBACK = "ROLLBACK";
    /// <summary>
    /// Statements are terminated with a semicolon.
    /// </summary>
    private string separatorString = ";";

    /// <summary>
    /// Gets the separator string.
    /// </summary>
    protected override string SeparatorString
    {
      get { return separatorString; }
    }

    /// <summary>
    /// Starts the transaction.
    /// </summary>
    public override void StartTransaction()
    {
      ProcessCustomStatement(BEGIN, 0);
      // With comments excluded and nothing written yet, an extra line break keeps BEGIN apart from
      // the first statement.
      if (OptionExcludeComments && this.RecordsProcessed == 0)
      {
        BuildNewLine();
      }
      // Set only after BEGIN has been written, so BEGIN itself is not treated as part of the
      // transaction.
      inTransaction = true;
    }

    /// <summary>
    /// Commits changes in transaction.
    /// </summary>
    public override void Commit()
    {
      // A blank line before COMMIT appears only when some records were written.
      if (RecordsProcessed > 0)
      {
        BuildNewLine();
      }
      // COMMIT is written before the base class finishes the commit, and the flag is cleared last.
      ProcessCustomStatement(COMMIT, 0);
      base.Commit();
      inTransaction = false;
    }

    /// <summary>
    /// Rolls back the transaction.
    /// </summary>
    public override void Rollback()
    {
      ProcessCustomStatement(ROLLBACK, 0);
      base.Rollback();
      inTransaction = false;
    }
  }
}
