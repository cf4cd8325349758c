/*
 * Wraps a property descriptor so that a PgSqlRow value is handed out as a PgSqlRowView, and a view
 * written back is unwrapped to its Value. Every other member passes straight through to the inner
 * descriptor.
 */
using System;
using System.ComponentModel;

using Devart.Data.PostgreSql;

internal class RowPropertyWrapper : PropertyDescriptor
{
  internal PropertyDescriptor innerDescriptor;

  public RowPropertyWrapper(PropertyDescriptor descriptor) : base(descriptor.Name, null)
  {
    this.innerDescriptor = descriptor;
  }

  public override bool CanResetValue(Object component)
  {
    return innerDescriptor.CanResetValue(component);
  }

  /// <summary>
  /// When the value is a PgSqlRow, the component must implement IEditableObject, since it is cast
  /// for the view. Other values return unchanged.
  /// </summary>
  public override Object GetValue(Object component)
  {
    Object o = innerDescriptor.GetValue(component);

    if (o is PgSqlRow)
      return new PgSqlRowView((PgSqlRow)o, (System.ComponentModel.IEditableObject)component, this);
    else
      return o;
  }

  public override void SetValue(object component, Object value)
  {
    PgSqlRowView view = value as PgSqlRowView;
    if (view != null)
      innerDescriptor.SetValue(component, view.Value);
    else
      innerDescriptor.SetValue(component, value);
  }

  public override void ResetValue(Object component)
  {
    innerDescriptor.ResetValue(component);
  }

  public override bool IsReadOnly
  {
    get
    {
      return innerDescriptor.IsReadOnly;
    }
  }

  /// <summary>
  /// Reports PgSqlRowView even when the current value is not a row.
  /// </summary>
  public override Type PropertyType
  {
    get { return typeof(PgSqlRowView); }
  }

  public override Type ComponentType
  {
    get { return innerDescriptor.ComponentType; }
  }

  public override bool ShouldSerializeValue(object component)
  {
    return innerDescriptor.ShouldSerializeValue(component);
  }
}
