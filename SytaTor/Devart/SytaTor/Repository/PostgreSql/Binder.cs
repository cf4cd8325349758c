/*
 * Fills in the unresolved references of PostgreSQL object models. IocModuleRegistration registers
 * the binder with the container. The binder's constructor hands the base class one resolver for
 * each of seven object types and supplies ReferenceResolverBase as the fallback. Each resolver's
 * ResolveReference returns at once when a reference already has an Object, then picks a strategy
 * from the reference's Type and Description: column references are matched by ordinal position
 * among the parent's columns, index references are looked up and linked back to the model, and
 * target-object references are looked up and given a dependency on the model. IndexResolver also
 * copies unique and primary-key flags from the index onto its resolved columns.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Devart.SytaTor;
using Devart.SytaTor.Repository;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.PostgreSql;
using Devart.Shell;
using ModelResolvers;
using CheckConstraintResolvers;
using ExclusionConstraintResolvers;
using ForeignKeyResolvers;
using IndexResolvers;
using RuleResolvers;
using TriggerResolvers;
using UniqueKeyResolvers;

namespace Devart.SytaTor.Repository.PostgreSql
{
    public class IocModuleRegistration : IIocModuleRegistration
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(IIocContainerBuilder builder)
        {
            // PgSqlObjectBinder is registered against IDbObjectBinder, while ServerExecutor is
            // registered with its own type as both type arguments.
            IocContainerExtentions.Register<PgSqlObjectBinder, IDbObjectBinder>(builder);
            IocContainerExtentions.Register<Devart.SytaTor.Repository.Describe.ServerExecutor, Devart.SytaTor.Repository.Describe.ServerExecutor>(builder);
        }
    }

    public class PgSqlObjectBinder : DbObjectBinder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PgSqlObjectBinder(IIocContainer container, IObjectRepository repository, IDbObjectModel initialServer) : base(container, repository, initialServer)
        {
            // Every resolver receives the same container and repository the binder got; together
            // they cover triggers, rules, indexes, unique keys, foreign keys, exclusion
            // constraints and check constraints.
            base.RegisterModelResolvers(
                new TriggerResolver(container, repository),
                new RuleResolver(container, repository),
                new IndexResolver(container, repository),
                new UniqueKeyResolver(container, repository),
                new ForeignKeyResolver(container, repository),
                new ExclusionConstraintResolver(container, repository),
                new CheckConstraintResolver(container, repository)
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IModelResolver CreateDefaultResolver()
        {
            // The fallback is built from the binder's own container and repository.
            return new ReferenceResolverBase(this.Container, this.Repository);
        }
    }
}

namespace ModelResolvers
{
    /// <summary>
    /// Shared helpers for the resolvers below; each helper writes the found object into
    /// reference.Object and returns true only when something was found.
    /// </summary>
    class ReferenceResolverBase : ModelResolver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReferenceResolverBase(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        /// <summary>
        /// Resolves a column reference whose Name holds the column's ordinal position. For example,
        /// Name "2" on a model whose parent has columns at positions 1, 2 and 3 binds to the
        /// position-2 column, while a Name such as "id" fails TryParse and yields false. It also
        /// returns false when the parent object is not loaded or has no columns, and when no column
        /// has that position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static bool ResolveColumnByPosition(IDbObjectModel model, IDbObjectReference reference)
        {
            if (model.Parent.Object == null)
                return false;

            var columns = model.Parent.Object.Members.GetMembersOfType(DbObjectType.Column);
            if (columns == null || columns.Count == 0)
                return false;

            int position;
            if (Int32.TryParse(reference.Name, out position))
            {
                // The foreach casts each member to PgSqlColumnModel, so every column member of the
                // parent must be of that type; the first column with a matching Position wins and
                // ends the search.
                foreach (PgSqlColumnModel column in columns)
                {
                    if (column.Position == position)
                    {
                        reference.Object = column;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up the referenced object in the repository and binds it. When the object is a
        /// PgSqlIndexModel, the index gets a new RelatedKey holding the model's type, name and
        /// object, which replaces any earlier RelatedKey. Returns true for any object that is
        /// found, whether or not it is an index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool ResolveIndexReference(IDbObjectModel model, IDbObjectReference reference)
        {
            IDbObjectModel refObject = this.Repository.Resolve(reference);
            if (refObject == null)
                return false;
            // Bound before the type check, so a result that is not an index stays bound.
            reference.Object = refObject;

            PgSqlIndexModel index = refObject as PgSqlIndexModel;
            if (index != null)
            {
                index.RelatedKey = new Devart.SytaTor.DbObjectModels.DbObjectReference();
                index.RelatedKey.Type = model.Type;
                index.RelatedKey.Name = model.Name;
                index.RelatedKey.Object = model;
            }

            return true;
        }

        /// <summary>
        /// Binds the reference to the object found in the repository and registers the model as a
        /// dependency of that target object. When the lookup fails, nothing is changed and the
        /// result is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool AddDependencyToTarget(IDbObjectModel model, IDbObjectReference reference)
        {
            IDbObjectModel refObject = this.Repository.Resolve(reference);
            if (refObject == null)
                return false;
            reference.Object = refObject;
            refObject.AddDependency(model);
            return true;
        }
    }
}

namespace UniqueKeyResolvers
{
    class UniqueKeyResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UniqueKeyResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DbObjectType.UniqueKey;
            }
        }

        /// <summary>
        /// A reference that is already bound counts as resolved. A null Type returns false before
        /// the Contains call below would be reached. Column references tagged "TargetColumns" are
        /// matched by position, and index references go through ResolveIndexReference so the index
        /// is linked back to this unique key. Every other reference stays unresolved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Type == null)
            {
                return false;
            }

            if (reference.Type.Contains(DbObjectType.Column) && reference.Description == "TargetColumns")
            {
                return ReferenceResolverBase.ResolveColumnByPosition(modelInfo.Model, reference);
            }

            if (reference.Type == DbObjectType.Index)
            {
                return base.ResolveIndexReference(modelInfo.Model, reference);
            }

            return false;
        }
    }
}

namespace RuleResolvers
{
    class RuleResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return DbObjectType.Rule;
            }
        }

        /// <summary>
        /// Rules bind only their "TargetObject" reference, which also makes the rule a dependency
        /// of that target. Type is never read here, so a null Type does no harm. Every other
        /// unbound reference returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Description == "TargetObject")
            {
                return base.AddDependencyToTarget(modelInfo.Model, reference);
            }

            return false;
        }
    }
}

namespace TriggerResolvers
{
    class TriggerResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TriggerResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return DbObjectType.Trigger;
            }
        }

        /// <summary>
        /// Works like the rule resolver: only the "TargetObject" reference is resolved, and the
        /// trigger is added to the target's dependencies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Description == "TargetObject")
            {
                return base.AddDependencyToTarget(modelInfo.Model, reference);
            }

            return false;
        }
    }
}

namespace IndexResolvers
{
    class IndexResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IndexResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return DbObjectType.Index;
            }
        }

        /// <summary>
        /// Indexes bind only column references tagged "TargetColumns"; Type is tested for null
        /// inline before Contains is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Type != null && reference.Type.Contains(DbObjectType.Column) && reference.Description == "TargetColumns")
            {
                // The result is kept so that the flag updates below run whether or not this column
                // was found.
                bool resolved = ReferenceResolverBase.ResolveColumnByPosition(modelInfo.Model, reference);
                // Each call walks every column reference of the index and flags only those that
                // already have an Object. A column resolved now or in an earlier call is therefore
                // marked, while columns still unresolved are skipped and can be marked on a later
                // call.
                this.PropagateConstraintInfoToColumns(modelInfo.Model);
                this.UpdateColumnsByIndex(modelInfo.Model);
                return resolved;
            }

            return false;
        }

        /// <summary>
        /// For a unique index, marks each resolved column that is a ColumnModel as unique. A
        /// non-unique index leaves the columns untouched and never clears the flag. The cast to
        /// IIndexModel throws if the model is not one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PropagateConstraintInfoToColumns(IDbObjectModel model)
        {
            IIndexModel indexModel = (IIndexModel)model;
            if (indexModel.IsUnique) foreach (IDbObjectReference column in indexModel.Columns)
                {
                    ColumnModel columnModel = column.Object as ColumnModel;
                    if (columnModel != null)
                    {
                        columnModel.IsUnique = true;
                    }
                }
        }

        /// <summary>
        /// Does the same walk for primary-key indexes and sets IsPrimary; the model must be a
        /// PgSqlIndexModel, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateColumnsByIndex(IDbObjectModel model)
        {
            PgSqlIndexModel indexModel = (PgSqlIndexModel)model;
            if (indexModel.IsPrimary) foreach (IDbObjectReference column in indexModel.Columns)
                {
                    ColumnModel columnModel = column.Object as ColumnModel;
                    if (columnModel != null)
                    {
                        columnModel.IsPrimary = true;
                    }
                }
        }
    }
}

namespace ForeignKeyResolvers
{
    class ForeignKeyResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ForeignKeyResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return DbObjectType.ForeignKey;
            }
        }

        /// <summary>
        /// The order of the checks matters. A column reference tagged "FK_OwnColumn" is matched by
        /// position first. Next, a "TargetObject" reference is looked up and the foreign key is
        /// added as a dependency of the target. Last, index references are linked back to the key
        /// through RelatedKey.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Type == null)
            {
                return false;
            }

            if (reference.Type.Contains(DbObjectType.Column) && reference.Description == "FK_OwnColumn")
            {
                return ReferenceResolverBase.ResolveColumnByPosition(modelInfo.Model, reference);
            }

            // This check comes before the index case, so an index-typed reference tagged
            // "TargetObject" gets a dependency instead of a RelatedKey back-link.
            if (reference.Description == "TargetObject")
            {
                return base.AddDependencyToTarget(modelInfo.Model, reference);
            }

            if (reference.Type == DbObjectType.Index)
            {
                return base.ResolveIndexReference(modelInfo.Model, reference);
            }

            return false;
        }
    }
}

namespace CheckConstraintResolvers
{
    class CheckConstraintResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckConstraintResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return DbObjectType.CheckConstraint;
            }
        }

        /// <summary>
        /// Uses the same dispatch as unique keys: positional "TargetColumns" columns, index
        /// references linked back to this constraint, and false for everything else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Type == null)
            {
                return false;
            }

            if (reference.Type.Contains(DbObjectType.Column) && reference.Description == "TargetColumns")
            {
                return ReferenceResolverBase.ResolveColumnByPosition(modelInfo.Model, reference);
            }

            if (reference.Type == DbObjectType.Index)
            {
                return base.ResolveIndexReference(modelInfo.Model, reference);
            }

            return false;
        }
    }
}

namespace ExclusionConstraintResolvers
{
    class ExclusionConstraintResolver : ReferenceResolverBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExclusionConstraintResolver(IIocContainer container, IObjectRepository repo) : base(container, repo) { }

        public override DbObjectType ModelType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return DbObjectType.ExclusionConstraint;
            }
        }

        /// <summary>
        /// Uses the same dispatch as check constraints and unique keys, with column references
        /// matched by position and index references linked back to the exclusion constraint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ResolveReference(BinderModelInfo modelInfo, IDbObjectReference reference)
        {
            if (reference.Object != null)
            {
                return true;
            }

            if (reference.Type == null)
            {
                return false;
            }

            if (reference.Type != null && reference.Type.Contains(DbObjectType.Column) && reference.Description == "TargetColumns")
            {
                return ReferenceResolverBase.ResolveColumnByPosition(modelInfo.Model, reference);
            }

            if (reference.Type == DbObjectType.Index)
            {
                return base.ResolveIndexReference(modelInfo.Model, reference);
            }

            return false;
        }
    }
}
