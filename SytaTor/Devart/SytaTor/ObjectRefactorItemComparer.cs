namespace Devart.SytaTor
{
  using System;
  using System.Collections.Generic;
  using Devart.SytaTor.Utils;
  using Devart.Shell;

  /// <summary>
  /// Provides comparison between two objects which should be renamed
  /// (objects are equal if the position in the query is equal).
  /// </summary>
  internal class ObjectRefactorItemComparer : IComparer<IDbObjectRefactorItem>
  {
    #region IComparer members

    /// <summary>
    /// Compares the objects to be renamed using the following comparison criteria:
    /// at first the depended objects names, then the position in the query.
    /// </summary>
    /// <param name="a">Info about the rename of the first object.</param>
    /// <param name="b">Info about the rename of the second object.</param>
    /// <returns>An integer indicating the position in the sorting order.</returns>
    public int Compare(IDbObjectRefactorItem a, IDbObjectRefactorItem b)
    {
      // Groups items by dependent object first, so all matches in one object sort together; the
      // name order ignores case under the current culture.
      int off = string.Compare(a.DependentObject.FullName, b.DependentObject.FullName, StringComparison.CurrentCultureIgnoreCase);
      if (off != 0)
      {
        return (off);
      }
      // Within one object, orders by text position: row (Top) first, then column (Left). Equal row
      // and column means the same match and returns 0.
      if (a.Address.TextSpan.Top < b.Address.TextSpan.Top)
      {
        return (-1);
      }
      if (a.Address.TextSpan.Top > b.Address.TextSpan.Top)
      {
        return (1);
      }
      if (a.Address.TextSpan.Left < b.Address.TextSpan.Left)
      {
        return (-1);
      }
      if (a.Address.TextSpan.Left > b.Address.TextSpan.Left)
      {
        return (1);
      }
      return (0);
    }

    #endregion
  }
}
