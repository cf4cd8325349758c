using System.Collections;
using Devart.Shell;
using JallaRel.Data;

namespace Devart.SytaTor.DbObjects
{
	/// <summary>
	/// The handler that reads a collection's objects from the server into a list.
	/// </summary>
	public delegate void CreateChildrenHandler(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation);

	/// <summary>
	/// A collection of a connection that fills itself from the server through its handler, once
	/// or again when forced; sub-collections the handler returns are searched too.
	/// </summary>
	public class DbObjectExtendedCollection : DbObjectCollection, IContainerObject
	{
		private readonly CreateChildrenHandler createChildren;
		private readonly ArrayList subCollections = new ArrayList();

		public DbObjectExtendedCollection(object owner, string name, CreateChildrenHandler createChildren, object tag)
			: base(name)
		{
			Owner = owner;
			this.createChildren = createChildren;
		}

		public object Owner { get; private set; }

		/// <summary>
		/// The collection holds what the server returned.
		/// </summary>
		public bool Filled { get; private set; }

		public void CreateChildren(IList list, IDbCommandExtension command, bool force, SchemaType schemaType, IAsyncOperation asyncOperation)
		{
			if (Filled && !force)
			{
				foreach (DbObject item in this)
					list.Add(item);
				foreach (object sub in subCollections)
					list.Add(sub);
				return;
			}
			ArrayList children = new ArrayList();
			createChildren(children, command, force, schemaType, asyncOperation);
			Clear();
			subCollections.Clear();
			foreach (object child in children)
			{
				DbObject item = child as DbObject;
				if (item != null)
					Add(item);
				else
					subCollections.Add(child);
				list.Add(child);
			}
			Filled = true;
		}

		/// <summary>
		/// The object of the name in the sub-collections read so far, or null.
		/// </summary>
		public DbObject FindInSubCollection(string name)
		{
			foreach (object sub in subCollections)
			{
				DbObjectCollection collection = sub as DbObjectCollection;
				int index = collection == null ? -1 : collection.IndexOf(name);
				if (index >= 0)
					return collection[index];
			}
			return null;
		}

		public void ClearChildren()
		{
			foreach (DbObject item in this)
				item.ClearChildren();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			Filled = false;
		}
	}
}
