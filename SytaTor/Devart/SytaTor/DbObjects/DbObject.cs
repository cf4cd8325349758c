using System;
using System.Data;
using Devart.SytaTor.DbObjectModels;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// Base of the database objects of a connection: name, owner connection, server information
	/// and state.
	/// </summary>
	public abstract class DbObject : IDbObject
	{
		protected DbObject(string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
		{
			Name = name;
			ConnectionSupport = connectionSupport;
			ServerInformation = serverInformation;
		}

		public string Name { get; set; }

		public abstract string ObjectType { get; }

		/// <summary>
		/// The name quoted where it needs quotes.
		/// </summary>
		public virtual string FullName
		{
			get { return Name; }
		}

		/// <summary>
		/// The name of the object's owner (its schema), where it has one.
		/// </summary>
		public virtual string Owner
		{
			get { return null; }
		}

		/// <summary>
		/// The object this one belongs to (a column's table), where there is one.
		/// </summary>
		public virtual DbObject OwnerObject
		{
			get { return null; }
		}

		public virtual IDbObjectModel Model
		{
			get { return null; }
		}

		public IDataConnectionSupport ConnectionSupport { get; private set; }

		public IServerInformation ServerInformation { get; private set; }

		public DbObjectState ObjectState { get; protected set; }

		/// <summary>
		/// Reads the object's properties from a row of its catalog query.
		/// </summary>
		public virtual void InitializeFromReader(IDataReader reader)
		{
			ObjectState = DbObjectState.Described;
		}

		public virtual void PartialDescribe(bool force, params string[] parts)
		{
		}

		public virtual void ClearChildren()
		{
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
