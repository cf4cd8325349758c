/*
 * Pairs a notification channel with its alert and error handlers, and defines equality and hashing
 * over the channel and the alert handler only, so the pair can serve as a Hashtable key in
 * NotificationMonitor. Two subscriptions that differ only in their error handler therefore count
 * as duplicates.
 */
using System;

using Devart.Data.PostgreSql;

internal class AlerterSubscription
{    
  private string channel;
  private PgSqlAlerterAlertEventHandler alertHandler;
  private PgSqlAlerterErrorEventHandler errorHandler;

  public AlerterSubscription(string channel, PgSqlAlerterAlertEventHandler alertHandler, PgSqlAlerterErrorEventHandler errorHandler)
  {
    this.channel = channel;
    this.alertHandler = alertHandler;
    this.errorHandler = errorHandler;
  }

  public string Channel() => this.channel;    

  public PgSqlAlerterAlertEventHandler AlertHandler() => this.alertHandler;    

  public PgSqlAlerterErrorEventHandler ErrorHandler() => this.errorHandler;    

  /// <summary>
  /// Null parts drop out of the hash. Under Mono only the channel is hashed, and equal
  /// subscriptions still hash alike because Equals also demands matching channels.
  /// </summary>
  public override int GetHashCode()
  {
    if (Channel() == null && AlertHandler() == null)
      return 0;
    if (Channel() == null)
      return AlertHandler().GetHashCode();
    if (AlertHandler() == null)
      return Channel().GetHashCode();
    int hash = Channel().GetHashCode();

    if (!Devart.Common.Utils.MonoDetected)
      hash ^= AlertHandler().GetHashCode();

    return hash;
  }

  public override bool Equals(object obj)
  {
    if (obj == null)
      return false;
    AlerterSubscription objEvent = obj as AlerterSubscription;
    if (objEvent == null)
      return false;

    return Equals(objEvent);
  }

  /// <summary>
  /// Equal when the channels are null or non-null alike and so are the alert handlers, the channels
  /// compare equal under the invariant culture (case-sensitive), and the handler delegates are
  /// equal, that is, the same method on the same target.
  /// </summary>
  private bool Equals(AlerterSubscription other)
  {
    if (Channel() == null && other.Channel() != null)
      return false;
    if (Channel() != null && other.Channel() == null)
      return false;
    if (AlertHandler() == null && other.AlertHandler() != null)
      return false;
    if (AlertHandler() != null && other.AlertHandler() == null)
      return false;

    if (Channel() == null && other.Channel() == null)
      return AlertHandler() == null || AlertHandler().Equals(other.AlertHandler());
    StringComparison comparison = StringComparison.InvariantCulture;
    if (AlertHandler() == null && other.AlertHandler() == null)
      return String.Compare(Channel(), other.Channel(), comparison) == 0;
    return String.Compare(Channel(), other.Channel(), comparison) == 0 && AlertHandler().Equals(other.AlertHandler());
  }
}
