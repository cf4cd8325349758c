/*
 * Maps object-type names requested by the shell to PostgreSQL implementations. Some are
 * constructed directly, others are resolved from the container registered under the PostgreSQL
 * provider id, and names not matched here fall through to the base factory. Each creation is
 * wrapped in a delegate passed to Instantiate.
 */
using System;
using System.Runtime.InteropServices;
using Devart.Data.PostgreSql;
using Devart.Shell;

namespace Devart.SytaTor.PostgreSql
{
  /// <summary>
  /// Provides default object factory for sytaTor IDE.
  /// </summary>
  [Guid("77A9B459-6F15-4675-8E18-CDD88F58E376")]
  public class PgSqlProviderObjectFactory : DatabaseProviderObjectFactory
  {
    #region Fields
    /// <summary>
    /// Looked up once for each factory instance when it is created. The language service, SQL
    /// executor, wizard factory and parameters editor cases resolve from it, so those registrations
    /// must exist in this container.
    /// </summary>
    private readonly Devart.Shell.IIocContainer container = Devart.Shell.ServiceManager.GetContainer(Constants.PgSqlProviderId);
    #endregion

    #region Constructors

    /// <summary>
    /// Creates an instance of the <see cref="PgSqlProviderObjectFactory"/> class. 
    /// </summary>
    public PgSqlProviderObjectFactory()
    {
    }
    #endregion Constructors

    public override string Name
    {
      get { return "PostgreSql"; }
    }

    public override Guid ObjectEditorFactoryId
    {
      get { return Guid.Empty; }
    }

    public override Guid EditorFactoryId
    {
      get { return Constants.DocumentFactoryIdPgSql; }
    }

    public override Guid LanguageServiceId
    {
      get { return Constants.LanguageServiceIdPgSql; }
    }

    /// <summary>
    /// The switch matches names exactly and case-sensitively; for example, "sqlexecutor" misses
    /// every case and goes to the base factory.
    /// </summary>
    public override object CreateObject(string objectType)
    {
      switch (objectType)
      {
        case "ConnectionString":
          return Instantiate(delegate { return new PgSqlConnectionStringBuilder(); });

        case "DataConnectionSupport":
          return Instantiate(delegate { return new PgSqlDataConnectionSupport(); });

        case "LanguageService":
          return Instantiate(delegate { return container.ResolveLanguage(); });

        case "ServerInformation":
          return Instantiate(delegate { return new PgSqlServerInformation(); });

        case "DataConnectionEditor":
          return Instantiate(delegate { return new PgSqlDataConnectionEditor(); });

        case "DataConnectionPromptDialog":
          return Instantiate(delegate { return new PgSqlConnectForm(); });

        case "SqlExecutor":
          return Instantiate(delegate { return container.Resolve<ISqlExecutor>(); });

        case "WizardFactory":
          return Instantiate(delegate { return container.Resolve<IWizardFactory>(); });

        case "ParametersEditor":
          return Instantiate(delegate { return container.Resolve<IParametersControl>(); });

        case "DbScript":
          return Instantiate(delegate { return new PgSqlScript(string.Empty, null); });
      }

      return base.CreateObject(objectType);
    }
  }
}
