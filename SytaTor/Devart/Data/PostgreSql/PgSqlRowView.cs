using System;
using System.ComponentModel;

namespace Devart.Data.PostgreSql
{
	/// <summary>
	/// A composite value as bound controls see it: its attributes are properties (nested
	/// composites as nested views), and an edit goes through the owning row's edit.
	/// </summary>
	public sealed class PgSqlRowView
	{
		private readonly PgSqlRow row;
		private readonly IEditableObject owner;
		private readonly PropertyDescriptor property;

		internal PgSqlRowView(PgSqlRow row, IEditableObject owner, PropertyDescriptor property)
		{
			this.row = row;
			this.owner = owner;
			this.property = property;
		}

		public PgSqlRow Value { get { return row; } }

		/// <summary>
		/// The value of the attribute the descriptor names (its last dotted part).
		/// </summary>
		internal object GetValue(PropertyDescriptor descriptor)
		{
			object value = row[AttributeName(descriptor)];
			PgSqlRow nested = value as PgSqlRow;
			return nested != null ? new PgSqlRowView(nested, owner, descriptor) : value;
		}

		internal void SetValue(PropertyDescriptor descriptor, object value)
		{
			if (owner != null)
				owner.BeginEdit();
			PgSqlRowView view = value as PgSqlRowView;
			row[AttributeName(descriptor)] = view != null ? view.row : value;
		}

		private static string AttributeName(PropertyDescriptor descriptor)
		{
			string name = descriptor.Name;
			return name.Substring(name.LastIndexOf('.') + 1);
		}

		/// <summary>
		/// Adds a descriptor per attribute of the type at the depth the list accessors reach.
		/// </summary>
		internal static void GetProperties(PropertyDescriptorCollection properties, PgSqlRowType rowType, PropertyDescriptor[] listAccessors, int level)
		{
			if (listAccessors != null && level < listAccessors.Length)
			{
				int index = rowType.Attributes.IndexOf(listAccessors[level].Name.Substring(listAccessors[level].Name.LastIndexOf('.') + 1));
				if (index >= 0 && rowType.Attributes[index].RowType != null)
					GetProperties(properties, rowType.Attributes[index].RowType, listAccessors, level + 1);
				return;
			}
			for (int i = 0; i < rowType.Attributes.Count; i++)
			{
				PgSqlAttribute attribute = rowType.Attributes[i];
				Type type = attribute.RowType != null ? typeof(PgSqlRowView) : PgSqlUtils.PgSqlTypeToType(attribute.Oid, attribute.AllowDateTimeOffset);
				properties.Add(new RowViewPropertyDescriptor(type, attribute.Name));
			}
		}

		public override string ToString()
		{
			return row.ToString();
		}
	}
}
