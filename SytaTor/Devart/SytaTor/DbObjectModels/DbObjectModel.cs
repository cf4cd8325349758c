/*
 * Serves as the base of every object model: it holds the model name, type and location given at
 * construction, plus members, references, dependencies and properties. Name and UID come from the
 * model name unless set directly, and Clone gives a copy whose collections change apart from the
 * original's.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// Base of the object models. Its UID is made from its name parts, unless one is set.
	/// </summary>
	public class DbObjectModel : IDbObjectModel, ICloneable
	{
		private readonly ObjectModelName modelName;
		private readonly DbObjectType type;
		private readonly ILocation location;
		private string name;
		private string uid;
		private MemberCollection members = new MemberCollection();
		private List<IDbObjectModel> dependencies = new List<IDbObjectModel>();
		private PropertyBag properties = new PropertyBag();
		protected ReferenceCollection references = new ReferenceCollection();

		public DbObjectModel(ObjectModelName modelName, DbObjectType type, ILocation location)
		{
			// A null model name becomes an empty one, so Name and UID can read it without a null
			// check.
			this.modelName = modelName ?? new ObjectModelName();
			this.type = type;
			this.location = location;
		}

		public string Name
		{
			get { return name ?? modelName.Name; }
			set { name = value; }
		}

		public DbObjectType Type
		{
			get { return type; }
		}

		public string UID
		{
			// Computed on each read while unset: a non-empty parts list goes through the UID
			// generator, otherwise the name stands as the UID.
			get { return uid ?? (modelName.Parts.Count > 0 ? new DbObjectUIDGenerator().Generate(modelName.Parts) : Name); }
			set { uid = value; }
		}

		public IDbObjectReference Parent { get; set; }

		public ObjectModelName ModelName
		{
			get { return modelName; }
		}

		public ILocation Location
		{
			get { return location; }
		}

		public MemberCollection Members
		{
			get { return members; }
		}

		public IEnumerable<IDbObjectReference> References
		{
			get { return references; }
		}

		public PropertyBag Properties
		{
			get { return properties; }
		}

		public void AddReference(IDbObjectReference reference)
		{
			references.Add(reference);
		}

		public void AddDependency(IDbObjectModel model)
		{
			// Adding the same model twice keeps one entry, judged by the models' equality.
			if (!dependencies.Contains(model))
				dependencies.Add(model);
		}

		public IList<IDbObjectModel> GetDependencies(DbObjectType type)
		{
			// Returns a new list, in the order added, of the dependencies whose type Contains the
			// one asked for.
			return dependencies.Where(d => d.Type.Contains(type)).ToList();
		}

		/// <summary>
		/// A copy with its own references, members, dependencies and properties.
		/// </summary>
		public virtual object Clone()
		{
			// The copy first shares every field, including name, UID, Parent and model name; the
			// steps below then give it fresh collections that hold the same member and reference
			// objects.
			DbObjectModel copy = (DbObjectModel)MemberwiseClone();
			copy.references = new ReferenceCollection();
			foreach (IDbObjectReference reference in references)
				copy.references.Add(reference);
			copy.members = new MemberCollection();
			foreach (IDbObjectModel member in members)
				copy.members.Add(member);
			copy.dependencies = new List<IDbObjectModel>(dependencies);
			copy.properties = properties.Clone();
			return copy;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
