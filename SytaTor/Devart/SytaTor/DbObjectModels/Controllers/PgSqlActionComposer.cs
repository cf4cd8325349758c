using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.Shell;
using System.Collections;

namespace Devart.SytaTor.DbObjectModels.Controllers
{
  /// <summary>
  /// Generates script actions.
  /// </summary>
  public class PgSqlActionComposer : IActionProvider
  {
    /// <summary>
    /// Keyed by DbObjectType with IActionProvider values; nothing shown here adds entries, so every
    /// lookup falls through to the default model action.
    /// </summary>
    private Hashtable controllers;

    /// <summary>
    /// Initializes a new instance of the <see cref="PgSqlActionComposer"/> class.
    /// </summary>
    public PgSqlActionComposer()
    {
      controllers = new Hashtable();
    }

    /// <summary>
    /// Generates the script action.
    /// </summary>
    /// <param name="actionType">Type of the action.</param>
    /// <param name="model">The model.</param>
    /// <param name="options">The options.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <returns>The script action.</returns>
    public IScriptAction GenerateAction(int actionType, IDbObjectModel model, IOptionGroup options, IServerInformation serverInfo)
    {
      // When no provider is registered for the model's type, a plain ModelScriptAction carries the
      // requested action type unchanged.
      IActionProvider provider = GetActionComposer(model.Type);
      if (provider == null)
      {
        return new ModelScriptAction(actionType, model);
      }
      return provider.GenerateAction(actionType, model, options, serverInfo);
    }


    /// <summary>
    /// Generates the create actions.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="options">The options.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <returns>The create actions.</returns>
    public IList<IScriptAction> GenerateCreateActions(IDbObjectModel model, IOptionGroup options, IServerInformation serverInfo)
    {
      IList<IScriptAction> result = new List<IScriptAction>();
      IActionProvider provider = GetActionComposer(model.Type);
      if (provider == null)
      {
        // Action type 1 is the value this composer uses for create when no type-specific provider
        // exists.
        result.Add(new ModelScriptAction(1, model));
      }
      else
        return provider.GenerateCreateActions(model, options, serverInfo);
      return result;
    }

    /// <summary>
    /// Generates the drop actions.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="options">The options.</param>
    /// <param name="serverInfo">The server information.</param>
    /// <returns>The drop actions.</returns>
    public IList<IScriptAction> GenerateDropActions(IDbObjectModel model, IOptionGroup options, IServerInformation serverInfo)
    {
      IList<IScriptAction> result = new List<IScriptAction>();
      IActionProvider provider = GetActionComposer(model.Type);
      if (provider == null)
      {
        // Action type 2 is the value used for drop when no type-specific provider exists; the
        // provider branch below delegates to GenerateCreateActions.
        result.Add(new ModelScriptAction(2, model));
      }
      else
        return provider.GenerateCreateActions(model, options, serverInfo);
      return result;
    }

    /// <summary>
    /// Returns null for an unknown type rather than throwing, so callers must handle the
    /// missing-provider case themselves.
    /// </summary>
    private IActionProvider GetActionComposer(DbObjectType objType)
    {
      if (controllers.ContainsKey(objType))
      {
        return (IActionProvider)controllers[objType];
      }
      else
        return null;
    }
  }
}
