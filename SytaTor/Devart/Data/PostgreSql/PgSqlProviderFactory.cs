using System;
using System.Data.Common;
using Devart.Common;
using System.Reflection;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// This is a <see href="http://msdn2.microsoft.com/en-us/library/system.data.common.dbproviderfactory.aspx">DbProviderFactory</see> for <see cref="PgSqlConnection"/> Data Provider.
	/// </summary>
	/// <example>
	/// <code lang="CS">
	/// DbProviderFactory df = PgSqlProviderFactory.Instance;
	/// DbConnection connection = df.CreateConnection();
	/// connection.ConnectionString = "User Id=sa;Password=admin;Host=localhost;Database=northwind;Direct=True;Protocol=TCP";
	/// connection.Open();
	/// DbCommand command = df.CreateCommand();
	/// command.Connection = connection;
	/// command.CommandText = "select * from orders";
	/// DbDataReader reader = command.ExecuteReader();
	/// Console.WriteLine(reader.RecordsAffected);
	/// </code>
	/// <code lang="VB.NET">
	/// Dim df as DbProviderFactory = PgSqlProviderFactory.Instance
	/// Dim connection As DbConnection = df.CreateConnection()
	/// connection.ConnectionString = "User Id=sa;Password=admin;Host=localhost;Database=northwind;Direct=True;Protocol=TCP"
	/// connection.Open()
	/// Dim command As DbCommand = df.CreateCommand()
	/// command.Connection = connection
	/// command.CommandText = "select * from orders"
	/// Dim reader As DbDataReader = command.ExecuteReader()
	/// Console.WriteLine(reader.RecordsAffected)
	/// </code>
	/// </example>
	public class PgSqlProviderFactory : DbProviderFactory, IServiceProvider
	{
		/// <summary>
		/// Gets an instance of the PgSqlProviderFactory.
		/// </summary>
		/// <value>An instance of the PgSqlProviderFactory.</value>
		public static PgSqlProviderFactory Instance = new PgSqlProviderFactory();
		static object providerServices = null;

		/// <summary>
		/// Initializes a new instance of the PgSqlProviderFactory class.
		/// </summary>
		public PgSqlProviderFactory()
		{
		}

		/// <summary>
		/// Returns a strongly typed <see cref="DbCommand" /> instance. 
		/// </summary>
		/// <returns>A new strongly typed instance of <b>PgSqlCommand</b>.</returns>
		public override System.Data.Common.DbCommand CreateCommand()
		{
			return new PgSqlCommand();
		}

		/// <summary>
		/// Returns a strongly typed <see cref="DbConnection" /> instance.
		/// </summary>
		/// <returns>A new strongly typed instance of <see cref="PgSqlConnection"/>.</returns>
		public override System.Data.Common.DbConnection CreateConnection()
		{
			return new PgSqlConnection();
		}

		/// <summary>
		/// Returns a strongly typed <see cref="DbDataAdapter" /> instance. 
		/// </summary>
		/// <returns>A new strongly typed instance of <see cref="PgSqlDataAdapter"/>.</returns>
		public override System.Data.Common.DbDataAdapter CreateDataAdapter()
		{
			return new PgSqlDataAdapter();
		}

		/// <summary>
		/// Returns a strongly typed <see cref="DbParameter" /> instance.
		/// </summary>
		/// <returns>A new strongly typed instance of <see cref="PgSqlParameter" />.</returns>
		public override DbParameter CreateParameter()
		{
			return new PgSqlParameter();
		}

		/// <summary>
		/// Returns a <see cref="DbDataSourceEnumerator" /> object.
		/// </summary>
		/// <returns>A <see cref="DbDataSourceEnumerator" /></returns>
		public override DbDataSourceEnumerator CreateDataSourceEnumerator()
		{
			return new PgSqlDataSourceEnumerator();
		}

		/// <summary>
		/// Indicates whether this <see cref="DbProviderFactory" /> can create <see cref="DbDataSourceEnumerator" /> objects.
		/// </summary>
		/// <returns>Always <b>true</b> for PostgreSQL data provider.</returns>
		public override bool CanCreateDataSourceEnumerator
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns a  <see cref="DbConnectionStringBuilder" /> instance to use with connection string to be used with the data provider.
		/// </summary>
		/// <returns>A new strongly typed instance of <see cref="PgSqlConnectionStringBuilder"/>.</returns>
		public override System.Data.Common.DbConnectionStringBuilder CreateConnectionStringBuilder()
		{
			return new PgSqlConnectionStringBuilder();
		}

		/// <summary>
		/// Returns a strongly typed <see cref="DbCommandBuilder" /> instance.
		/// </summary>
		/// <returns>A strongly typed <see cref="DbCommandBuilder" /> instance.</returns>
		public override System.Data.Common.DbCommandBuilder CreateCommandBuilder()
		{
			return new PgSqlCommandBuilder()
			{
				Quoted = true
			};
		}

		#region IServiceProvider Members

		/// <summary>
		/// Any requested type gets the cached services object once one has been resolved, because
		/// the check below is skipped after the first success.
		/// </summary>
		object IServiceProvider.GetService(Type serviceType)
		{
			if (providerServices != null)
				return providerServices;
			string[] versions;
			// Runtime 4 or later tries the EF5 assembly first, then EF4. Older runtimes try only
			// EF1.
			if (Environment.Version.Major >= 4)
				versions = new string[] { "EF5", "EF4" };
			else
				versions = new string[] { "EF1" };
			string typeName = "PgSqlEntityProviderServices";
			string fullTypeName = "Devart.Data.PostgreSql.Entity." + typeName;
			string vsNameTemplate = "Devart.Data.PostgreSql.Entity.{0}, Version=6.1.85.0, Culture=neutral, PublicKeyToken=09af7300eec23701";
			Type providerServicesType = null;
			foreach (string version in versions)
			{
				// The version is added to the assembly name in the template. For example, "EF5"
				// gives "Devart.Data.PostgreSql.Entity.EF5, Version=...". The false argument
				// returns null instead of throwing when the type is not found.
				providerServicesType = Type.GetType(fullTypeName + ", " + String.Format(vsNameTemplate, version), false);
				if (providerServicesType != null)
					break;
			}
			if (providerServicesType == null)
			{
				Assembly providerServicesAssembly = null;
				foreach (string version in versions)
				{
					// Assembly.Load throws on a missing assembly rather than returning null, so a
					// version that fails to load is skipped and the next version is tried.
					try
					{
						providerServicesAssembly = Assembly.Load(String.Format(vsNameTemplate, version));
					}
					catch (System.IO.FileNotFoundException)
					{
						continue;
					}
					catch (System.IO.FileLoadException)
					{
						continue;
					}
					if (providerServicesAssembly != null)
						break;
				}
				if (providerServicesAssembly != null)
					providerServicesType = providerServicesAssembly.GetType("Devart.Data.PostgreSql.Entity.PgSqlEntityProviderServices");
			}
			// A service is returned only when the requested type is the base type of the provider
			// services class. Any other request gets null, unless a services object is already
			// cached.
			if (providerServicesType != null && serviceType == providerServicesType.BaseType)
			{
				if (providerServices == null)
				{
					// The singleton is read from the public static Instance field. If that field
					// is absent, the cache stays null and null is returned.
					FieldInfo instanceField = providerServicesType.GetField("Instance", BindingFlags.Static | BindingFlags.Public);
					if (instanceField != null)
						providerServices = instanceField.GetValue(null);
				}
				return providerServices;
			}
			return null;
		}

		#endregion
	}
}
