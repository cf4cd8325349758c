using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Devart.Shell;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// Base of a dialect's data type helper. The dialect names its types in public constants
	/// marked with [DataType]; those make the map of the types it knows. A type name read from
	/// the server becomes a reference to a data type model with its size filled in.
	/// </summary>
	public abstract class DataTypeHelper : IDataTypeHelper
	{
		/// <summary>
		/// On a type name constant: the default value text, the format of a literal (null where
		/// none is given) and the categories of the type.
		/// </summary>
		[AttributeUsage(AttributeTargets.Field)]
		public sealed class DataTypeAttribute : Attribute
		{
			public DataTypeAttribute(string defaultValue, string format, string[] categories)
			{
				DefaultValue = defaultValue;
				Format = format;
				Categories = categories ?? new string[0];
			}

			public string DefaultValue { get; private set; }
			public string Format { get; private set; }
			public string[] Categories { get; private set; }
		}

		/// <summary>
		/// The known types by lower-case name.
		/// </summary>
		protected readonly Dictionary<string, DataTypeAttribute> typesMap = new Dictionary<string, DataTypeAttribute>();

		protected DataTypeHelper(IIocContainer container)
		{
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				DataTypeAttribute attribute = (DataTypeAttribute)Attribute.GetCustomAttribute(field, typeof(DataTypeAttribute));
				if (attribute != null && field.IsLiteral)
					typesMap[((string)field.GetRawConstantValue()).ToLowerInvariant()] = attribute;
			}
		}

		/// <summary>
		/// Whether quotes around a type name are dropped before it is looked up.
		/// </summary>
		protected virtual bool ShouldClearQuotesForType
		{
			get { return true; }
		}

		public IEnumerable<string> GetCategories(string typeName)
		{
			DataTypeAttribute attribute;
			if (typeName != null && typesMap.TryGetValue(PrepareName(typeName).ToLowerInvariant(), out attribute))
				return attribute.Categories;
			return new string[0];
		}

		/// <summary>
		/// A reference to the type named by fullName (qualified names have more than one part),
		/// sized by parameters. With no type given, a type the dialect does not know gives a
		/// reference without an Object, which the caller fills with a user-defined type.
		/// </summary>
		public IDataTypeReference CreateTypeReference(IList<string> fullName, IList<string> parameters, DbObjectType type)
		{
			IList<string> name = fullName.Select(PrepareName).ToList();
			DataTypeReference reference = new DataTypeReference();
			reference.Name = name.Last();
			bool isSystem = IsSystemType(name);
			reference.Type = type ?? (isSystem ? DbObjectType.DataType : DbObjectType.UserDataType);
			if (type == null && !isSystem)
				return reference;
			DataTypeModel model = CreateTypeInternal(name, reference.Type);
			model.IsSystemType = isSystem;
			SetTypeParameters(model, parameters ?? new string[0]);
			reference.Object = model;
			return reference;
		}

		protected abstract DataTypeModel CreateTypeInternal(IList<string> fullName, DbObjectType type);

		protected virtual bool IsSystemType(IList<string> fullName)
		{
			return typesMap.ContainsKey(fullName.Last().ToLowerInvariant());
		}

		/// <summary>
		/// For a type the dialect does not size itself: the first parameter is the length, or
		/// the precision when a second one, the scale, follows.
		/// </summary>
		protected virtual void SetTypeParameters(DataTypeModel dataType, IList<string> parameters)
		{
			if (parameters.Count > 1)
			{
				dataType.Precision = GetValue<int?>(null, parameters, 0);
				dataType.Scale = GetValue<int?>(null, parameters, 1);
			}
			else
			{
				dataType.Length = GetValue<int?>(null, parameters, 0);
			}
		}

		protected virtual TResult GetValue<TResult>(TResult defaultValue, IList<string> parameters, int index)
		{
			if (IsParametersInvalid(parameters, index))
				return defaultValue;
			Type type = Nullable.GetUnderlyingType(typeof(TResult)) ?? typeof(TResult);
			return (TResult)Convert.ChangeType(parameters[index], type, CultureInfo.InvariantCulture);
		}

		protected bool IsParametersInvalid(IList<string> parameters, int index)
		{
			return parameters == null || index < 0 || index >= parameters.Count || string.IsNullOrEmpty(parameters[index]);
		}

		private string PrepareName(string name)
		{
			name = name.Trim();
			if (ShouldClearQuotesForType && name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"')
				name = name.Substring(1, name.Length - 2);
			return name;
		}
	}
}
