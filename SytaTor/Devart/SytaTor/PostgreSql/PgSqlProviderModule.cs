using System;
using Devart.Data.PostgreSql;
using Devart.Shell;
using System.Runtime.InteropServices;
using System.Resources;
using Devart.SytaTor.Data;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.PostgreSql
{
  /// <summary>
  /// Provides default extension module implementation for sytaTor IDE
  /// </summary>
  [Guid("EB7F6353-C333-4356-A7CE-EAEB92D870D6")]
  public class PgSqlProviderModule : DatabaseProviderModule
  {
    /// <summary>
    /// Create an instance of the <see cref="PgSqlProviderModule"/> class. 
    /// </summary>
    public PgSqlProviderModule() : 
      base(Constants.PgSqlProviderId)
    {      
    }

    protected override Guid DbEditorsModuleGuid
    {
      get { return Guid.Empty; }
    }

    protected override Guid LanguageServiceId
    {
      get { return Constants.LanguageServiceIdPgSql; }
    }

    protected override Guid ModuleId
    {
      get { return Modules.PgSqlProviderGuid; }
    }

    protected override Guid ProviderId
    {
      get { return Constants.PgSqlProviderId; }
    }

    protected override Guid EditorFactoryId
    {
      get { return Constants.DocumentFactoryIdPgSql; }
    }

    /// <summary>
    /// Retrieves a service of specified GUID. 
    /// </summary>
    /// <param name="serviceId">Service key.</param>
    /// <returns>Service.</returns>
    /// <remarks>
    /// Returns null if service of specified GUID is not supported.
    /// </remarks>
    public override object GetService(Guid serviceId)
    {
      // The language service is resolved from the provider's container each time it is requested
      // rather than cached on the module.
      if (serviceId == LanguageServiceId)
        return Instantiate(delegate { return IocContainerExtentions.ResolveLanguage(ServiceManager.GetContainer(Constants.PgSqlProviderId)); });

      return base.GetService(serviceId);
    }

    /// <summary>
    /// Performs setup of sytaTor IDE UI, such as creates toolbars, menu bars and items.
    /// </summary>
    public override void SetupUI()
    {
      // These locals are unused; setup is left entirely to the base implementation.
      var commands = ServiceManager.Commands;
      var commandBars = ServiceManager.CommandBars;

      base.SetupUI();
    }

    /// <summary>
    /// Creates editor factory for the specified provider.
    /// </summary>
    /// <returns>Editor factory.</returns>
    protected override IDocumentFactory CreateEditorFactory()
    {
      return new PgSqlDocumentFactory();
    }

    /// <summary>
    /// Creates sql monitoring service for the specified provider.
    /// </summary>
    /// <returns>SQL monitoring service.</returns>
    protected override IDbMonitor CreateSqlMonitor()
    {
      return new PgSqlMonitor();
    }

    /// <summary>
    /// Defines a value indicating whether command is allowed or not.
    /// </summary>
    /// <param name="commandName">Command name.</param>
    /// <param name="commandGroup">Command group name.</param>
    protected override bool IsCommandAllowed(string commandName, string commandGroup)
    {      
      // Object creation, project creation and DDL generation commands are hidden for this
      // provider; the NewObject prefix and the project names are compared case-insensitively.
      if (commandName.StartsWith("NewObject", StringComparison.OrdinalIgnoreCase))
        return false;

      if (commandName.Equals("NewProject", StringComparison.OrdinalIgnoreCase) ||
          commandName.Equals("BlankProject", StringComparison.OrdinalIgnoreCase))
        return false;

      // This prefix test uses the default culture-sensitive, case-sensitive comparison, unlike the
      // checks above.
      if (commandName.StartsWith("GenerateDDL"))
        return false;

      // The base check receives the CommandGroup property, not the commandGroup argument passed
      // in.
      return base.IsCommandAllowed(commandName, CommandGroup);
    }

    /// <summary>
    /// Registers command handlers.
    /// </summary>
    protected override void RegisterCommandHandlers()
    {
      base.RegisterCommandHandlers();
    }

    protected override void RegisterHelpKeywords()
    {
      PgSqlHelpKeywordRegistrator.Register();
    }

    protected override ProviderErrorHandler CreateErrorHandler()
    {
      return new PgSqlProviderErrorHandler(this);
    }
  }
}
