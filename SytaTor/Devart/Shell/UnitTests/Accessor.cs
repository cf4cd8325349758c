/*
 * Lets unit tests reach the non-public parts of other types through reflection: create objects,
 * call methods, and read or write fields and properties by name. The public overloads take an
 * instance, a Type, or an assembly plus a type name, and all pass into the private Invoke, Get and
 * Set helpers. Those helpers walk the base-type chain up to, but not including, Object.
 * ChangeObjectFieldValues and ChangeObjectPropertyValues overwrite each supported member with a
 * value from CreateValueForType that differs from its current one. When the target member throws,
 * the reflection wrapper is dropped and the inner exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Devart.Shell.UnitTests
{
	public static class Accessor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T CreateInstance<T>(string assemblyName, string typeName, params object[] parameters)
		{
			return CreateInstance<T>(Assembly.Load(assemblyName), typeName, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T CreateInstance<T>(Assembly assembly, string typeName, params object[] parameters)
		{
			// GetType is called with throwOnError true and ignoreCase false, so a misspelled or
			// wrongly cased type name throws TypeLoadException instead of yielding null.
			return CreateInstance<T>(assembly.GetType(typeName, true, false), parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T CreateInstance<T>(Type type, params object[] parameters)
		{
			// The constructor is looked up by the runtime types of the arguments. A null argument
			// is looked up as object, so passing ("x", null) searches for (string, object), and a
			// constructor whose second parameter is narrower than object is not matched.
			Type[] types = Type.EmptyTypes;

			if (parameters != null && parameters.Length != 0)
			{
				types = new Type[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					types[i] = parameters[i] == null ? typeof(object) : parameters[i].GetType();
				}
			}

			// Both public and non-public instance constructors are candidates, so private
			// constructors can be called from tests.
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);

			if (constructor == null)
			{
				throw new MissingMethodException("The constructor could not be found.");
			}

			try
			{
				return (T)constructor.Invoke(parameters);
			}
			catch (TargetInvocationException e)
			{
				// The TargetInvocationException is unwrapped so the test sees the exception the
				// constructor itself threw.
				throw e.InnerException;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Invoke<T>(object instance, string methodName, params object[] parameters)
		{
			// A null type makes the helper use the instance's runtime type, and null generic types
			// leave generic methods open.
			return Invoke<T>(instance, null, methodName, null, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Invoke<T>(Type type, string methodName, params object[] parameters)
		{
			return Invoke<T>(null, type, methodName, null, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Invoke<T>(Assembly assembly, string typeName, string methodName, params object[] parameters)
		{
			// Without an instance only static methods can be invoked successfully here.
			Type type = assembly.GetType(typeName, true, false);
			return Invoke<T>(null, type, methodName, null, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InvokeVoid(object instance, string methodName, params object[] parameters)
		{
			Invoke<object>(instance, null, methodName, null, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InvokeVoid(Type type, string methodName, params object[] parameters)
		{
			Invoke<object>(null, type, methodName, null, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T InvokeGeneric<T>(object instance, string methodName, Type[] types, params object[] parameters)
		{
			return Invoke<T>(instance, null, methodName, types, parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Get<T>(object instance, string memberName)
		{
			return Get<T>(instance, null, memberName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Get<T>(Type type, string memberName)
		{
			return Get<T>(null, type, memberName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Get<T>(Assembly assembly, string typeName, string memberName)
		{
			Type type = assembly.GetType(typeName, true, false);
			return Get<T>(null, type, memberName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Set(object instance, string memberName, object value)
		{
			Set(instance, null, memberName, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Set(Type type, string memberName, object value)
		{
			Set(null, type, memberName, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Set(Assembly assembly, string typeName, string memberName, object value)
		{
			Type type = assembly.GetType(typeName, true, false);
			Set(null, type, memberName, value);
		}

		/// <summary>
		/// The callback receives members that CreateValueForType has no value for, letting the
		/// caller handle those types itself.
		/// </summary>
		public delegate void SpecificTypeChecking(FieldInfo field);
		public delegate void SpecificTypeCheckingProperty(PropertyInfo field);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ChangeObjectFieldValues<T>(T obj)
		{
			ChangeObjectFieldValues<T>(obj, null, new string[] { });
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ChangeObjectFieldValues<T>(T obj, SpecificTypeChecking specificTypeCheckingMethod, params string[] excepts)
		{
			FieldInfo[] fields = GetFields<T>(obj);

			foreach (FieldInfo field in fields)
			{
				// Any field named in excepts is left untouched; a null excepts array excludes
				// nothing.
				if (excepts == null || Array.IndexOf(excepts, field.Name) == -1)
				{
					object value = field.GetValue(obj);

					Type fieldType = field.FieldType;
					// Nullable<T> reports its Name as "Nullable`1", so int? is unwrapped to Int32
					// and then receives a numeric value.
					if (fieldType.Name.StartsWith("Nullable"))
					{
						fieldType = Nullable.GetUnderlyingType(field.FieldType);
					}
					object newValue = CreateValueForType(fieldType, value);

					// A field of an unsupported type is left unchanged when there is no callback.
					if (newValue == null && specificTypeCheckingMethod != null)
					{
						specificTypeCheckingMethod(field);
					}
					else if (newValue != null)
					{
						field.SetValue(obj, newValue);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ChangeObjectPropertyValues<T>(T obj, SpecificTypeCheckingProperty specificTypeCheckingMethod, params string[] excepts)
		{
			// Only public instance properties are considered, and only non-indexed ones with a
			// public getter and a public setter. Inherited public properties are included.
			foreach (PropertyInfo field in obj.GetType().GetProperties(BindingFlags.Public
				| BindingFlags.Instance)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) // include only those non-indexed properties that are read&write
				.Where(p => p.GetGetMethod(true).IsPublic) // include only those properties that getter is public
				.Where(p => p.GetSetMethod(true).IsPublic)) // include only those properties that setter is public
			{
				if (excepts == null || Array.IndexOf(excepts, field.Name) == -1)
				{
					object value = field.GetValue(obj, null);

					Type fieldType = field.PropertyType;
					if (fieldType.Name.StartsWith("Nullable"))
					{
						fieldType = Nullable.GetUnderlyingType(field.PropertyType);
					}
					object newValue = CreateValueForType(fieldType, value);
					if (newValue == null && specificTypeCheckingMethod != null)
					{
						specificTypeCheckingMethod(field);
					}
					else
					{
						// Unlike the field version, an unsupported property with no callback is
						// assigned null here.
						field.SetValue(obj, newValue, null);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static object CreateValueForType(Type t, object value)
		{
			// Types are matched by short name only. Each case picks a value based on the current
			// one so the member changes: a null current value is treated like the type's zero or
			// empty value.
			switch (t.Name)
			{
				case "Byte":
				case "Int16":
				case "Int32":
				case "Int64":
				case "SByte":
				case "UInt16":
				case "UInt32":
				case "UInt64":
					{
						// Boxed Equals needs both sides to have the same type, so zero is
						// converted to t before comparing. An Int32 holding 0 or null becomes 1,
						// and one holding 5 becomes 0.
						int newValue = (value == null || value.Equals(Convert.ChangeType(0, t))) ? 1 : 0;
						return Convert.ChangeType(newValue, t);
					}
				case "Boolean":
					return value == null || !((bool)value);
				case "Char":
					// A char holding 'a' becomes 'b', and any other char becomes 'a'.
					return (value == null || (char)value == 'a') ? 'b' : 'a';
				case "Decimal":
					return (value == null || value.Equals((decimal)0)) ? (decimal)0.1 : (decimal)0;
				case "DateTime":
					// Every call returns the same fixed value, so a member already holding it is
					// not changed.
					return new DateTime(2009, 8, 27);
				case "Double":
				case "Single":
					return Convert.ChangeType((value == null || value.Equals(Convert.ChangeType(0, t))) ? 0.1 : 0.0, t);
				case "Guid":
					// A fresh Guid is generated each call, so it almost surely differs from the
					// current value.
					return Guid.NewGuid();
				case "String":
				case "Object":
					return (value == null || ((string)value == "clone test")) ? "hello world" : "clone test";
				default:
					return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FieldInfo GetField(object obj, string name, bool namePart)
		{
			// The first match wins, with the object's own class searched before its bases. When
			// namePart is true, any field whose name contains name also matches. Null is returned
			// when nothing matches.
			FieldInfo[] fields = GetFields(obj);
			if (fields != null)
			{
				foreach (FieldInfo field in fields)
				{
					// searching field using full name or any name containing the namePart
					if (field.Name == name || (namePart && field.Name.Contains(name)))
					{
						return field;
					}
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FieldInfo[] GetFields<T>(T obj)
		{
			// Each class from the runtime type up to Object contributes only its own declared
			// instance fields. As a result, private fields of base classes are included, with
			// derived-class fields first. If obj is a plain object, the loop never runs and null
			// is returned.
			Type baseType = obj.GetType();
			FieldInfo[] fields = null;

			while (baseType != typeof(object))
			{
				FieldInfo[] fields2 = baseType.GetFields(BindingFlags.DeclaredOnly
					| BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

				if (fields == null)
				{
					fields = fields2;
				}
				else
				{
					int oldLength = fields.Length;
					Array.Resize(ref fields, oldLength + fields2.Length);

					fields2.CopyTo(fields, oldLength);
				}

				baseType = baseType.BaseType;
			}

			return fields;
		}
		#region Reflection helpers

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static T Invoke<T>(object instance, Type type, string methodName, Type[] types, params object[] parameters)
		{
			// A method is chosen by name, then by parameter count, then by argument compatibility,
			// and the first fit is invoked. The search goes one class at a time toward Object.
			if (type == null) type = instance.GetType();

			while (type != typeof(object))
			{
				try
				{
					foreach (MethodInfo method in type.GetMethods(
						BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (method.Name != methodName) continue;

						MethodInfo mi = method;
						if (method.IsGenericMethod && types != null)
						{
							// The given types are applied to every generic overload with this
							// name. An arity or constraint mismatch throws ArgumentException out
							// of the search, since only TargetInvocationException is caught.
							mi = method.MakeGenericMethod(types);
						}

						ParameterInfo[] methodParams = mi.GetParameters();
						int methodParamsLength = methodParams == null ? 0 : methodParams.Length;
						int paramsLength = parameters == null ? 0 : parameters.Length;

						if (methodParamsLength != paramsLength) continue;

						// checking arguments types
						bool ok = true;
						for (int i = 0; i < methodParamsLength; i++)
						{
							object value = parameters[i];

							// A null argument is accepted for any parameter type.
							if (value != null)
							{
								// the real value

								Type pt = methodParams[i].ParameterType;
								Type vt = value.GetType();

								if (pt != vt && !pt.IsAssignableFrom(vt))
								{
									// For a ref or out parameter, the type name loses its trailing
									// '&' before comparison, so Int32& accepts a boxed int.
									if (!pt.IsByRef || pt.FullName.TrimEnd('&') != vt.FullName)
									{
										ok = false;
										break;
									}
								}
							}
						}

						if (ok)
						{
							// For ref or out parameters, the values written by the method end up
							// in the parameters array.
							return (T)mi.Invoke(instance, parameters);
						}
					}
				}
				catch (TargetInvocationException e)
				{
					throw e.InnerException;
				}

				type = type.BaseType;
			}

			// This is reached when no class below Object has a matching method.
			throw new MissingMethodException((String.Format("The method '{0}' could not be found.", methodName)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static T Get<T>(object instance, Type type, string memberName)
		{
			// The member comes from GetDynamicMember, so a field wins over a same-named property
			// in the same class, and the nearest class wins overall.
			if (type == null) type = instance.GetType();

			MemberInfo memberInfo = GetDynamicMember(type, memberName);

			FieldInfo fi = memberInfo as FieldInfo;
			try
			{
				if (fi != null) return (T)fi.GetValue(instance);

				PropertyInfo pi = memberInfo as PropertyInfo;
				if (pi != null) return (T)pi.GetValue(instance, null);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}

			throw new InvalidOperationException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Set(object instance, Type type, string memberName, object value)
		{
			if (type == null) type = instance.GetType();

			MemberInfo memberInfo = GetDynamicMember(type, memberName);

			try
			{
				FieldInfo fi = memberInfo as FieldInfo;
				if (fi != null)
				{
					fi.SetValue(instance, value);
					return;
				}

				PropertyInfo pi = memberInfo as PropertyInfo;
				if (pi != null)
				{
					pi.SetValue(instance, value, null);
					return;
				}
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}

			throw new InvalidOperationException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static MemberInfo GetDynamicMember(Type type, string memberName)
		{
			while (type != typeof(object))
			{
				// Without FlattenHierarchy, GetField and GetProperty return no private members of
				// base classes. That is why the loop climbs the hierarchy itself.
				FieldInfo fieldInfo = type.GetField(memberName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

				if (fieldInfo != null)
				{
					return fieldInfo;
				}
				else
				{
					PropertyInfo propertyInfo = type.GetProperty(memberName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

					if (propertyInfo != null)
					{
						return propertyInfo;
					}
				}

				type = type.BaseType;
			}

			// Members declared on Object are never searched, so asking for one ends here.
			throw new MissingMemberException(string.Format("The member '{0}' could not be found.", memberName));
		}

		#endregion
	}
}
