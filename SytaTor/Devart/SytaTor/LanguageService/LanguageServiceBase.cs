using System;
using System.IO;
using Devart.Shell;
using Devart.Shell.LanguageService;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The language service of an SQL dialect. Its parts (syntax schema, lexer, colorizer) come
	/// from the dialect's container.
	/// </summary>
	public abstract class LanguageServiceBase : ILanguageService
	{
		readonly IIocContainer container;

		protected LanguageServiceBase(IIocContainer container)
		{
			this.container = container;
		}

		public IIocContainer Container
		{
			get { return container; }
		}

		public abstract Guid Id { get; }

		public abstract string Name { get; }

		/// <summary>
		/// The namespace of the dialect's classes, which CreateObject makes by name.
		/// </summary>
		protected abstract string Namespace { get; }

		public abstract Guid RoutineDebuggerId { get; }

		/// <summary>
		/// Fills info with the database objects the script text declares.
		/// </summary>
		public abstract void GetDatabaseObjects(TextReader reader, DbObjectsInfo info);

		public BuiltInScope BuiltInScope
		{
			get { return container.Resolve<ISyntaxSchema>().BuiltInScope; }
		}

		/// <summary>
		/// A part of the dialect by its kind: the class named the kind with the dialect's prefix
		/// (the class name of the service less "LanguageService": PgSql + "NameConverter") in
		/// Namespace, made with the container; null when there is no such class.
		/// </summary>
		public virtual object CreateObject(string objectType)
		{
			string prefix = GetType().Name.Replace("LanguageService", string.Empty);
			Type type = GetType().Assembly.GetType(Namespace + "." + prefix + objectType);
			if (type == null)
				return null;
			return type.GetConstructor(new[] { typeof(IIocContainer) }) != null
				? Activator.CreateInstance(type, container)
				: Activator.CreateInstance(type);
		}

		public virtual ICodeSource CreateSource()
		{
			return new Source(this);
		}
	}
}
