/*
 * Supplies the four default connection categories for the PostgreSQL provider: development,
 * production, sandbox and test. Each has a fixed id, a localized name, a shape and a colour. The
 * base class is constructed with the PostgreSQL provider id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Devart.SytaTor;
using Devart.Shell;
using Devart.Shell.Common.Category;

namespace Devart.SytaTor.PostgreSql
{
  internal class PgSqlCategoryProvider : SytaTorCategoryProvider
  {
    /// <summary>
    /// Hard-coded GUIDs give each category the same id every time. The four differ only in their
    /// last digit.
    /// </summary>
    private Guid idDevelopment = new Guid("{02F94B89-0B27-4FEF-8284-E4C5DD9AF3B1}");
    private Guid idProduction = new Guid("{02F94B89-0B27-4FEF-8284-E4C5DD9AF3B2}");
    private Guid idSandbox = new Guid("{02F94B89-0B27-4FEF-8284-E4C5DD9AF3B3}");
    private Guid idTest = new Guid("{02F94B89-0B27-4FEF-8284-E4C5DD9AF3B4}");

    public PgSqlCategoryProvider()
      : base(Constants.PgSqlProviderId)
    {
    }

    /// <summary>
    /// Builds a new list on each call, in the order development, production, sandbox, test.
    /// </summary>
    protected override IList<ICategory> CreateDefaultCategories()
    {
      List<ICategory> categories = new List<ICategory>();
      categories.Add(new Category(idDevelopment, ProviderSR.CategoryDevelopment, CategoryShape.OctagonShape, Color.LimeGreen));
      categories.Add(new Category(idProduction, ProviderSR.CategoryProduction, CategoryShape.StarShape, Color.Tomato));
      categories.Add(new Category(idSandbox, ProviderSR.CategorySandbox, CategoryShape.SquareShape, Color.DodgerBlue));
      categories.Add(new Category(idTest, ProviderSR.CategoryTest, CategoryShape.TriangleShape, Color.Orange));
      return categories;
    }
  }
}
