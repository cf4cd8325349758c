/*
 * Describes one named, typed property of a PgSqlRowView and reads and writes the value through the
 * view itself.
 */
using System;
using System.ComponentModel;

using Devart.Data.PostgreSql;

internal class RowViewPropertyDescriptor : PropertyDescriptor
{
  private Type propertyType;
  private string propertyName;

  public RowViewPropertyDescriptor(Type type, string name)
    : base(name, null)
  {
    this.propertyName = name;
    this.propertyType = type;
  }

  /// <summary>
  /// True only when a DefaultValueAttribute is present and the current value equals its value.
  /// </summary>
  public override bool CanResetValue(Object component)
  {
    DefaultValueAttribute att = (DefaultValueAttribute)this.Attributes[typeof(DefaultValueAttribute)];
    if (att == null)
      return false;

    return (att.Value.Equals(GetValue(component)));
  }

  /// <summary>
  /// Returns null for anything but a view.
  /// </summary>
  public override Object GetValue(Object component)
  {
    PgSqlRowView view = component as PgSqlRowView;
    if (view != null)
      return view.GetValue(this);
    else
      return null;
  }

  /// <summary>
  /// A non-view component throws InvalidCastException from the cast; a null one is ignored.
  /// </summary>
  public override void SetValue(object component, Object value)
  {
    PgSqlRowView view = (PgSqlRowView)component;
    if (view != null)
      view.SetValue(this, value);
  }

  public override void ResetValue(Object component)
  {
    DefaultValueAttribute att = (DefaultValueAttribute)this.Attributes[typeof(DefaultValueAttribute)];
    if (att != null)
      SetValue(component, att.Value);
  }

  /// <summary>
  /// Read-only only when the attributes hold ReadOnlyAttribute.Yes.
  /// </summary>
  public override bool IsReadOnly
  {
    get
    {
      return this.Attributes.Contains(ReadOnlyAttribute.Yes);
    }
  }

  public override Type PropertyType
  {
    get { return propertyType; }
  }

  public override Type ComponentType
  {
    get { return typeof(object); }
  }

  /// <summary>
  /// Designers therefore never persist these values.
  /// </summary>
  public override bool ShouldSerializeValue(object component)
  {
    return false;
  }

}
