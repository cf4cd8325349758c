using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;
using Devart.Shell;
using Devart.Shell.Utils;
using JallaRel.DbTools.Data;
using Microsoft.Win32;

namespace Devart.SytaTor
{
	/// <summary>
	/// A saved connection: its name, provider, connection string without the password, the
	/// password when the user lets it be saved (kept encrypted for the user), and the provider's
	/// support object, made on first use. The connection service saves it in a registry key of
	/// its own.
	/// </summary>
	public class DataConnection : IDataConnection
	{
		readonly IDataConnectionService service;
		readonly Dictionary<string, string> securityInfo = new Dictionary<string, string>();
		IDataConnectionSupport support;
		bool supportCreated;
		string name, displayConnectionString;
		Guid provider, categoryId;
		bool groupObjects, showAllObjects = true;

		public DataConnection(IDataConnectionService service, IDataConnectionSupport connectionSupport)
		{
			this.service = service;
			provider = connectionSupport.Provider;
			AssignConnectionSupport(connectionSupport);
			name = connectionSupport.Name;
		}

		public DataConnection(IDataConnectionService service, RegistryKey key)
		{
			this.service = service;
			provider = new Guid((string)key.GetValue("Provider"));
			name = (string)key.GetValue("Name");
			displayConnectionString = (string)key.GetValue("ConnectionString") ?? string.Empty;
			groupObjects = Convert.ToBoolean(key.GetValue("GroupObjects", false));
			showAllObjects = Convert.ToBoolean(key.GetValue("ShowAllObjects", true));
			string category = key.GetValue("Category") as string;
			if (!string.IsNullOrEmpty(category))
				categoryId = new Guid(category);
			string password = key.GetValue("Password") as string;
			if (password != null)
				securityInfo["Password"] = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser));
		}

		/// <summary>
		/// Takes the support's connection string apart: the password goes to SecurityInfo, the rest
		/// is the display string.
		/// </summary>
		public void AssignConnectionSupport(IDataConnectionSupport connectionSupport)
		{
			support = connectionSupport;
			supportCreated = true;
			support.DataConnection = this;
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = support.ConnectionString ?? string.Empty };
			object password;
			if (builder.TryGetValue("Password", out password))
			{
				securityInfo["Password"] = (string)password;
				builder.Remove("Password");
			}
			displayConnectionString = builder.ConnectionString;
		}

		/// <summary>
		/// The support object exists; it is made on first use of ConnectionSupport.
		/// </summary>
		public bool IsConnectionSupportCreated
		{
			get { return supportCreated && support != null; }
			internal set { supportCreated = value; }
		}

		/// <summary>
		/// Made by the provider with the saved connection string and password; null when the
		/// provider is not loaded or refuses (CouldNotBeOpened is then set).
		/// </summary>
		public IDataConnectionSupport ConnectionSupport
		{
			get
			{
				if (support == null && !CouldNotBeOpened)
				{
					try
					{
						IDatabaseProvider databaseProvider = ServiceManager.GetService<IDatabaseProviderService>()[provider];
						if (databaseProvider == null)
							return null;
						IDataConnectionSupport created = (IDataConnectionSupport)databaseProvider.CreateObject("DataConnectionSupport");
						created.ConnectionString = ConnectionStringWithPassword();
						created.PromptForPassword = !SavePassword;
						support = created;
						supportCreated = true;
						support.DataConnection = this;
					}
					catch (Exception ex)
					{
						CouldNotBeOpened = true;
						Tracer.WriteException(ex);
						throw;
					}
				}
				supportCreated = support != null;
				return support;
			}
		}

		string ConnectionStringWithPassword()
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = displayConnectionString };
			string password;
			if (securityInfo.TryGetValue("Password", out password) && password != null)
				builder["Password"] = password;
			return builder.ConnectionString;
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (name == value)
					return;
				if (SytaTorUtils.IsNameTaken(service, this, value))
				{
					ServiceManager.Messages.ShowError(null, CommonServicesSR.ConnectionNameExists, value);
					return;
				}
				name = value;
				service.UpdateNodeStatus(this);
				service.SaveConnections();
			}
		}

		public Guid Provider
		{
			get { return provider; }
		}

		public string Text
		{
			get { return Name; }
		}

		public bool IsOpen
		{
			get { return IsConnectionSupportCreated && support.IsOpen; }
		}

		public bool InTransaction
		{
			get { return IsConnectionSupportCreated && support.InTransaction; }
		}

		public bool IsValid
		{
			get
			{
				IDataProviderService providers = ServiceManager.GetService<IDatabaseProviderService>() as IDataProviderService;
				return providers != null && providers.GetDataProvider(provider) != null;
			}
		}

		public bool CouldNotBeOpened { get; private set; }

		public bool GroupObjects
		{
			get { return groupObjects; }
			set { groupObjects = value; }
		}

		public bool ShowAllObjects
		{
			get { return showAllObjects; }
			set { showAllObjects = value; }
		}

		public bool SuppressConnectForm { get; set; }

		public string DisplayConnectionString
		{
			get { return displayConnectionString; }
			set
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = value ?? string.Empty };
				// A password typed for this session (the connect dialog's) reaches the support, not the saved string.
				bool typed = builder.Remove("Password");
				displayConnectionString = builder.ConnectionString;
				if (IsConnectionSupportCreated)
					support.ConnectionString = typed ? value : ConnectionStringWithPassword();
			}
		}

		public IDictionary<string, string> SecurityInfo
		{
			get { return securityInfo; }
		}

		public bool SavePassword
		{
			get { string password; return securityInfo.TryGetValue("Password", out password) && password != null; }
		}

		public Guid CategoryId
		{
			get { return categoryId; }
		}

		public void UpdateCategory(Guid categoryId)
		{
			this.categoryId = categoryId;
		}

		public bool IsExpanded { get; set; }

		public IHierarchy ParentHierarchy { get; set; }

		public IHierarchy NestedHierarchy
		{
			get { return ConnectionSupport == null ? null : ConnectionSupport.Hierarchy; }
		}

		public void OnDelete()
		{
			service.RemoveConnection(this);
		}

		public void Close()
		{
			if (IsConnectionSupportCreated)
				support.Close();
		}

		public bool ConfirmDeleteNode()
		{
			return ServiceManager.Messages.AskQuestion(null, string.Format(CommonServicesSR.DataConnection_ConfirmRemove, Name));
		}

		/// <summary>
		/// Writes the connection to its registry key; the password only when the user lets it be
		/// saved, encrypted for the current user.
		/// </summary>
		public void SaveOptions(RegistryKey key)
		{
			key.SetValue("Provider", provider.ToString("B"));
			key.SetValue("Name", name ?? string.Empty);
			key.SetValue("ConnectionString", displayConnectionString ?? string.Empty);
			key.SetValue("GroupObjects", groupObjects.ToString());
			key.SetValue("ShowAllObjects", showAllObjects.ToString());
			key.SetValue("Category", categoryId.ToString("B"));
			if (SavePassword)
				key.SetValue("Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(securityInfo["Password"]), null, DataProtectionScope.CurrentUser)));
			else
				key.DeleteValue("Password", false);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
