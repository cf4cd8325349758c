/*
 * Models a table: columns, indexes and constraints are picked from its members by object type,
 * while triggers come from the models registered as its dependencies.
 */
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A table. Its columns and constraints are its members; its triggers are the triggers that
	/// depend on it.
	/// </summary>
	public class TableModel : DbObjectModel, ITableModel
	{
		/// <summary>
		/// Mask of every constraint kind; a member whose type shares any bit with it is listed as a
		/// constraint.
		/// </summary>
		private static readonly DbObjectType ConstraintTypes =
			DbObjectType.UniqueKey | DbObjectType.ForeignKey | DbObjectType.CheckConstraint | DbObjectType.ExclusionConstraint;

		private bool isSystem;

		public TableModel(ObjectModelName modelName, ILocation location)
			: this(modelName, DbObjectType.Table, location)
		{
		}

		/// <summary>
		/// Lets derived models reuse the table members under a different object type.
		/// </summary>
		protected TableModel(ObjectModelName modelName, DbObjectType type, ILocation location)
			: base(modelName, type, location)
		{
		}

		public IList<IDbObjectModel> Columns
		{
			get { return Members.GetMembersOfType(DbObjectType.Column); }
		}

		public IList<IDbObjectModel> Constraints
		{
			// Builds a fresh list on each read, so changes to it never reach Members.
			get { return new List<IDbObjectModel>(System.Linq.Enumerable.Where(Members, m => (m.Type & ConstraintTypes) != 0)); }
		}

		public IList<IDbObjectModel> Indexes
		{
			get { return Members.GetMembersOfType(DbObjectType.Index); }
		}

		public IList<IDbObjectModel> Triggers
		{
			get { return GetDependencies(DbObjectType.Trigger); }
		}

		public bool IsSystem
		{
			get { return isSystem; }
			set { isSystem = value; }
		}
	}
}
