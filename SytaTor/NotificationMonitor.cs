/*
 * Receives LISTEN/NOTIFY alerts on a private clone of a connection and passes them to subscribed
 * handlers. Listen and Unlisten keep a Hashtable of AlerterSubscription keys and send LISTEN or
 * UNLISTEN over the shared ProtocolHandler. A background thread in ReadNotifications keeps reading
 * server responses. The handler object's monitor keeps that reader and these commands from running
 * at the same time, and the ready event lets a command pause the reader between reads.
 * Notifications come in through the connection's Notification event and are matched by channel;
 * read failures go to every error handler.
 */
using System;
using System.Threading;
using System.Collections;

using Devart.Data.PostgreSql;

internal class NotificationMonitor
{
  private PgSqlConnection connection;

  private Thread thread;
  private bool stopped;
  private ProtocolHandler handler;
  private Hashtable subscriptions = new Hashtable();
  private ManualResetEvent ready = new ManualResetEvent(true);

  /// <summary>
  /// The clone gets a connection timeout of 0 and the source's password. The Notification event is
  /// wired before Open, and the protocol handler used for all later traffic is taken from the
  /// opened inner connection.
  /// </summary>
  public NotificationMonitor(PgSqlConnection source)
  {
    connection = (PgSqlConnection)source.Clone();
    connection.ConnectionTimeout = 0;
    connection.Password = source.Password;
    connection.Notification += new PgSqlNotificationEventHandler(OnConnectionNotification);
    connection.Open();

    handler = connection.GetInnerConnection().ak();
  }

  /// <summary>
  /// The first call starts the reader thread. A subscription already present (same channel and
  /// alert handler) is skipped. Each new one sends its own LISTEN, even when another handler
  /// already listens on that channel.
  /// </summary>
  public void Listen(string[] channels, PgSqlAlerterAlertEventHandler alertHandler, PgSqlAlerterErrorEventHandler errorHandler)
  {
    if (thread == null)
      StartListening();

    for (int i = 0; i < channels.Length; i++)
    {
      AlerterSubscription item = new AlerterSubscription( channels[i], alertHandler, errorHandler);
      if (!subscriptions.ContainsKey(item))
      {
        lock (subscriptions)
          subscriptions.Add(item, null);
        SendListen(item.Channel());
      }
    }
  }

  /// <summary>
  /// UNLISTEN is sent only once no subscription for the channel remains. With two handlers on one
  /// channel, removing one leaves a count of 1 and the server keeps listening. When the table ends
  /// up empty, the monitor stops.
  /// </summary>
  public void Unlisten(string[] channels, PgSqlAlerterAlertEventHandler alertHandler, PgSqlAlerterErrorEventHandler errorHandler)
  {
    for (int i = 0; i < channels.Length; i++)
    {
      AlerterSubscription item = new AlerterSubscription( channels[i], alertHandler, errorHandler);
      if (subscriptions.ContainsKey(item))
      {
        lock (subscriptions)
          subscriptions.Remove(item);

        StringComparison comparison = StringComparison.InvariantCulture;
        int cnt = 0;

        lock (subscriptions)
          foreach (AlerterSubscription obj in subscriptions.Keys)
            if (String.Compare(obj.Channel(), item.Channel(), comparison) == 0)
              cnt++;

        if (cnt < 1)
          SendUnlisten(item.Channel());

        item = null;
      }
    }

    if (subscriptions.Count == 0)
      Stop();
  }

  /// <summary>
  /// Doubles embedded double quotes so the name fits in a quoted identifier: the name my"ch yields
  /// LISTEN "my""ch".
  /// </summary>
  private static string EscapeIdentifier(string name)
  {
    return name == null ? null : name.Replace("\"", "\"\"");
  }

  /// <summary>
  /// ready is reset so the reader thread pauses at WaitOne, and the handler lock keeps the LISTEN
  /// round trip from mixing with ReadNotifications traffic. The sync that ends the reader's read is
  /// sent only while the reader holds the lock: otherwise its ready-for-query would end this round
  /// trip before the server has run LISTEN.
  /// </summary>
  private void SendListen(string channel)
  {
    ready.Reset();
    if (!Monitor.TryEnter(handler))
    {
      handler.CheckConnection(connection.ProtocolVersion == ProtocolVersion.Ver20);
      Monitor.Enter(handler);
    }
    try
    {
      using (CommandInfo query = new CommandInfo(handler, String.Format(@"LISTEN ""{0}""", EscapeIdentifier(channel)), true, true))
      {
        handler.SetSocketTimeout(0);
        query.aw();
      }
    }
    finally
    {
      Monitor.Exit(handler);
      ready.Set();
    }
  }

  /// <summary>
  /// Uses the same locking and ready handshake as SendListen, but sends UNLISTEN.
  /// </summary>
  private void SendUnlisten(string channel)
  {
    ready.Reset();
    if (!Monitor.TryEnter(handler))
    {
      handler.CheckConnection(connection.ProtocolVersion == ProtocolVersion.Ver20);
      Monitor.Enter(handler);
    }
    try
    {
      using (CommandInfo query = new CommandInfo(handler, String.Format(@"UNLISTEN ""{0}""", EscapeIdentifier(channel)), true, true))
      {
        handler.SetSocketTimeout(0);
        query.aw();
      }
    }
    finally
    {
      Monitor.Exit(handler);
      ready.Set();
    }
  }

  private void StartListening()
  {
    stopped = false;

    thread = new Thread(new ThreadStart(ReadNotifications));
    thread.Name = "Devart_PgSqlAlerter_Notification";
    thread.IsBackground = true;
    thread.Start();
  }

  /// <summary>
  /// Setting stopped ends the reader loop. The thread is aborted and the connection closed while
  /// the handler lock is held. ReadNotifications also calls this from the reader thread when an
  /// error handler asks to terminate.
  /// </summary>
  internal void Stop()
  {
    stopped = true;
    handler.CheckConnection(connection.ProtocolVersion == ProtocolVersion.Ver20);
    Monitor.Enter(handler);
    try
    {
      if (thread != null)
      {
        thread.Abort();
        thread = null;
      }
      connection.Close();
    }
    finally
    {
      Monitor.Exit(handler);
    }
  }

  /// <summary>
  /// Each pass first waits on ready, so a pending LISTEN or UNLISTEN goes ahead. It then holds the
  /// handler lock for one read-only ReadResponses call.
  /// </summary>
  private void ReadNotifications()
  {
    while (!stopped)
    {
      ready.WaitOne();
      Monitor.Enter(handler);
      try
      {
        handler.ReadResponses(true, true);
      }
      catch (Exception E)
      {
        // All error handlers share one args object, and Terminated is OR-ed across them, so any
        // single handler asking to terminate stops the monitor.
        PgSqlAlerterErrorEventArgs arg = new PgSqlAlerterErrorEventArgs(E);
        bool terminated = false;
        foreach (AlerterSubscription obj in Subscriptions())
        {
          obj.ErrorHandler()(connection, arg);
          terminated |= arg.Terminated;
        }
        if (terminated && !stopped)
          Stop();
      }
      finally
      {
        Monitor.Exit(handler);
      }
    }
  }

  /// <summary>
  /// A copy of the subscriptions taken under their lock, so handlers run while callers may
  /// subscribe or unsubscribe.
  /// </summary>
  private ArrayList Subscriptions()
  {
    lock (subscriptions)
      return new ArrayList(subscriptions.Keys);
  }

  private void OnConnectionNotification(object obj, PgSqlNotificationEventArgs args)
  {
    // Handlers receive the original event sender, not the monitor.
    PgSqlAlerterAlertEventArgs arg = new PgSqlAlerterAlertEventArgs(args.Condition, args.AdditionalMessage);

    foreach (AlerterSubscription t in Subscriptions())
    {
      StringComparison comparison = StringComparison.InvariantCulture;
      if (String.Compare(t.Channel(), args.Condition, comparison) == 0)
        t.AlertHandler()(obj, arg);
    }
  }
}
