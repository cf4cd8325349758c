/*
 * Declares two internal delegates: one resolves a DbObject to an object given a caching flag, and
 * one acts on a DbObject subtype.
 */
using System.Linq.Expressions;
using Devart.SytaTor.Core;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjects;
using Devart.Shell;
using Devart.Shell.Interfaces;
using Devart.Common;

namespace Factories
{
	internal delegate object DbObjectResolver(DbObject dbObject, bool cacheObjects);
}

namespace Callbacks
{
	internal delegate void DbObjectAction<TDbObject>(TDbObject dbObject) where TDbObject : DbObject;
}
