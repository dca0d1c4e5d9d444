// Stand-in for the Haxe runtime (C# target): dynamic field access, calls, conversions and comparisons.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using haxe.root;
using Array = haxe.root.Array;
using Type = System.Type;

namespace haxe.lang
{
	public static class Runtime
	{
		/// <summary>
		/// The object slot of a function argument that travels in the double slot; also what a field check
		/// (isCheck) returns for a missing field.
		/// </summary>
		public static readonly object undefined = new object();

		// Field access ------------------------------------------------------------------------------------------

		public static object getField(object obj, string field, int fieldHash, bool throwErrors)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField(field, fieldHash, throwErrors, false, false);
			}
			return slowGetField(obj, field, throwErrors);
		}

		public static double getField_f(object obj, string field, int fieldHash, bool throwErrors)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField_f(field, fieldHash, throwErrors, false);
			}
			return toDouble(slowGetField(obj, field, throwErrors));
		}

		public static object setField(object obj, string field, int fieldHash, object value)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_setField(field, fieldHash, value, false);
			}
			return slowSetField(obj, field, value);
		}

		public static double setField_f(object obj, string field, int fieldHash, double value)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_setField_f(field, fieldHash, value, false);
			}
			slowSetField(obj, field, value);
			return value;
		}

		public static object callField(object obj, string field, int fieldHash, object[] args)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_invokeField(field, fieldHash, args ?? new object[0]);
			}
			return slowCallField(obj, field, args);
		}

		public static object slowGetField(object obj, string field, bool throwErrors)
		{
			if (obj == null)
			{
				if (throwErrors)
				{
					throw new NullReferenceException("Cannot access field '" + field + "' of null");
				}
				return null;
			}
			string s = obj as string;
			if (s != null && field == "length")
			{
				return s.Length;
			}
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField(field, FieldLookup.hash(field), throwErrors, false, false);
			}
			object value;
			if (clrGetField(obj, field, out value))
			{
				return value;
			}
			if (throwErrors)
			{
				throw HaxeException.wrap("Field not found: " + field);
			}
			return null;
		}

		public static bool slowHasField(object obj, string field)
		{
			if (obj == null)
			{
				return false;
			}
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField(field, FieldLookup.hash(field), false, true, false) != undefined;
			}
			return clrGetField(obj, field, out _);
		}

		public static object slowSetField(object obj, string field, object value)
		{
			if (obj == null)
			{
				throw new NullReferenceException("Cannot set field '" + field + "' of null");
			}
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_setField(field, FieldLookup.hash(field), value, false);
			}
			if (!clrSetField(obj, field, value))
			{
				throw HaxeException.wrap("Cannot set field " + field);
			}
			return value;
		}

		/// <summary>
		/// Calls the CLR method of that name on the object (a static one when the object is a System.Type), or the
		/// function a field of that name holds.
		/// </summary>
		public static object slowCallField(object obj, string field, object[] args)
		{
			if (obj == null)
			{
				throw new NullReferenceException("Cannot call field '" + field + "' of null");
			}
			return clrCallField(obj, field, args ?? new object[0]);
		}

		public static object slowCallField(object obj, string field, Array args)
		{
			return slowCallField(obj, field, args == null ? null : args.toNative());
		}

		// CLR members ----------------------------------------------------------------------------------------------

		static readonly ConcurrentDictionary<KeyValuePair<Type, string>, MemberInfo[]> members = new ConcurrentDictionary<KeyValuePair<Type, string>, MemberInfo[]>();

		static readonly ConcurrentDictionary<Type, string[]> fieldNames = new ConcurrentDictionary<Type, string[]>();

		/// <summary>
		/// The public members of that name, nearest class first: the fields and properties of the nearest class
		/// that has one, or all methods.
		/// </summary>
		static MemberInfo[] findMembers(Type type, string name, bool isStatic)
		{
			return members.GetOrAdd(new KeyValuePair<Type, string>(type, (isStatic ? "static " : "") + name), key =>
			{
				BindingFlags flags = BindingFlags.Public | BindingFlags.DeclaredOnly | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
				List<MemberInfo> methods = new List<MemberInfo>();
				for (Type t = type; t != null; t = t.BaseType)
				{
					foreach (MemberInfo m in t.GetMember(name, MemberTypes.Field | MemberTypes.Property | MemberTypes.Method, flags))
					{
						if (m is MethodInfo)
						{
							methods.Add(m);
						}
						else if (methods.Count == 0 && !(m is PropertyInfo && ((PropertyInfo) m).GetIndexParameters().Length > 0))
						{
							return new MemberInfo[]{m};
						}
					}
				}
				return methods.ToArray();
			});
		}

		public static bool clrGetField(object obj, string field, out object value)
		{
			Type type = obj as Type;
			bool isStatic = type != null;
			MemberInfo[] found = findMembers(isStatic ? type : obj.GetType(), field, isStatic);
			value = null;
			if (found.Length == 0)
			{
				return false;
			}
			FieldInfo fi = found[0] as FieldInfo;
			if (fi != null)
			{
				value = fi.GetValue(isStatic ? null : obj);
				return true;
			}
			PropertyInfo pi = found[0] as PropertyInfo;
			if (pi != null)
			{
				value = pi.GetValue(isStatic ? null : obj, null);
				return true;
			}
			value = new Closure(obj, field, FieldLookup.hash(field));
			return true;
		}

		public static bool clrSetField(object obj, string field, object value)
		{
			Type type = obj as Type;
			bool isStatic = type != null;
			MemberInfo[] found = findMembers(isStatic ? type : obj.GetType(), field, isStatic);
			if (found.Length == 0)
			{
				return false;
			}
			FieldInfo fi = found[0] as FieldInfo;
			if (fi != null && !fi.IsInitOnly)
			{
				fi.SetValue(isStatic ? null : obj, convert(value, fi.FieldType));
				return true;
			}
			PropertyInfo pi = found[0] as PropertyInfo;
			if (pi != null && pi.CanWrite)
			{
				pi.SetValue(isStatic ? null : obj, convert(value, pi.PropertyType), null);
				return true;
			}
			return false;
		}

		public static object clrCallField(object obj, string field, object[] args)
		{
			Type type = obj as Type;
			bool isStatic = type != null;
			MemberInfo[] found = findMembers(isStatic ? type : obj.GetType(), field, isStatic);
			foreach (MemberInfo m in found)
			{
				MethodInfo method = m as MethodInfo;
				if (method == null || method.IsGenericMethodDefinition)
				{
					continue;
				}
				ParameterInfo[] ps = method.GetParameters();
				if (ps.Length < args.Length)
				{
					continue;
				}
				object[] call = new object[ps.Length];
				bool fits = true;
				for (int i = 0; i < ps.Length; i++)
				{
					if (i < args.Length)
					{
						call[i] = convert(args[i], ps[i].ParameterType);
					}
					else if (ps[i].IsOptional)
					{
						call[i] = ps[i].DefaultValue;
					}
					else
					{
						fits = false;
						break;
					}
				}
				if (!fits)
				{
					continue;
				}
				try
				{
					return method.Invoke(isStatic ? null : obj, call);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}
			object value;
			if (clrGetField(obj, field, out value) && value is Function && !(value is Closure && ((Closure) value).obj == obj))
			{
				return ((Function) value).__hx_invokeDynamic(args);
			}
			throw HaxeException.wrap("Method not found: " + field);
		}

		/// <summary>
		/// The public instance fields of a class, as Haxe sees its variables.
		/// </summary>
		public static string[] clrFieldNames(Type type)
		{
			return fieldNames.GetOrAdd(type, t =>
			{
				List<string> names = new List<string>();
				for (Type c = t; c != null && c != typeof(HxObject); c = c.BaseType)
				{
					foreach (FieldInfo fi in c.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						if (!names.Contains(fi.Name))
						{
							names.Add(fi.Name);
						}
					}
				}
				return names.ToArray();
			});
		}

		/// <summary>
		/// A dynamic value as a value of the given CLR type: numbers and strings converted as Haxe converts them.
		/// </summary>
		public static object convert(object value, Type type)
		{
			if (value == null)
			{
				return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			}
			if (type.IsInstanceOfType(value) || type == typeof(object))
			{
				return value;
			}
			Type under = Nullable.GetUnderlyingType(type) ?? type;
			if (under == typeof(int))
			{
				return toInt(value);
			}
			if (under == typeof(double))
			{
				return toDouble(value);
			}
			if (under == typeof(bool))
			{
				return toBool(value);
			}
			if (under == typeof(string))
			{
				return toString(value);
			}
			if (under.IsPrimitive && value is IConvertible)
			{
				return Convert.ChangeType(value, under, CultureInfo.InvariantCulture);
			}
			return value;
		}

		public static T genericCast<T>(object obj)
		{
			if (obj is T)
			{
				return (T) obj;
			}
			return (T) convert(obj, typeof(T));
		}

		// Conversions ----------------------------------------------------------------------------------------------

		public static bool isNumber(object obj)
		{
			return obj is int || obj is double || obj is long || obj is float || obj is short || obj is byte || obj is uint || obj is sbyte || obj is ushort || obj is ulong || obj is decimal;
		}

		public static int toInt(object obj)
		{
			if (obj == null)
			{
				return 0;
			}
			if (obj is int)
			{
				return (int) obj;
			}
			if (obj is double)
			{
				return unchecked((int) (double) obj);
			}
			if (obj is long)
			{
				return unchecked((int) (long) obj);
			}
			if (obj is float)
			{
				return unchecked((int) (float) obj);
			}
			return Convert.ToInt32(obj, CultureInfo.InvariantCulture);
		}

		public static double toDouble(object obj)
		{
			if (obj == null)
			{
				return 0.0;
			}
			if (obj is double)
			{
				return (double) obj;
			}
			if (obj is int)
			{
				return (int) obj;
			}
			return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
		}

		public static bool toBool(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is bool)
			{
				return (bool) obj;
			}
			return Convert.ToBoolean(obj, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A value as Haxe prints it: null stays null, whole floats print without a fraction, objects, arrays and
		/// enums in Haxe's form.
		/// </summary>
		public static string toString(object obj)
		{
			if (obj == null)
			{
				return null;
			}
			string s = obj as string;
			if (s != null)
			{
				return s;
			}
			if (obj is bool)
			{
				return (bool) obj ? "true" : "false";
			}
			if (obj is int)
			{
				return ((int) obj).ToString(CultureInfo.InvariantCulture);
			}
			if (obj is double)
			{
				return formatDouble((double) obj);
			}
			if (obj is float)
			{
				return formatDouble((float) obj);
			}
			Enum e = obj as Enum;
			if (e != null)
			{
				return e.toString();
			}
			Array a = obj as Array;
			if (a != null)
			{
				return a.toString();
			}
			DynamicObject d = obj as DynamicObject;
			if (d != null)
			{
				Array<object> fields = new Array<object>();
				d.__hx_getFields(fields);
				if (fields.length == 0)
				{
					return "{}";
				}
				StringBuilder b = new StringBuilder("{ ");
				for (int i = 0; i < fields.length; i++)
				{
					string f = (string) fields.__get(i);
					b.Append(i > 0 ? ", " : "").Append(f).Append(" : ").Append(Std.@string(d.__hx_getField(f, FieldLookup.hash(f), false, false, false)));
				}
				return b.Append(" }").ToString();
			}
			if (obj is IHxObject)
			{
				MemberInfo[] found = findMembers(obj.GetType(), "toString", false);
				foreach (MemberInfo m in found)
				{
					MethodInfo method = m as MethodInfo;
					if (method != null && method.GetParameters().Length == 0 && method.ReturnType == typeof(string))
					{
						return (string) method.Invoke(obj, null);
					}
				}
			}
			return obj.ToString();
		}

		public static string formatDouble(double d)
		{
			if (double.IsNaN(d))
			{
				return "NaN";
			}
			if (double.IsPositiveInfinity(d))
			{
				return "Infinity";
			}
			if (double.IsNegativeInfinity(d))
			{
				return "-Infinity";
			}
			if (d == 0)
			{
				return "0";
			}
			if (d == Math.Floor(d) && Math.Abs(d) < 1e21)
			{
				return d.ToString("F0", CultureInfo.InvariantCulture);
			}
			string s = d.ToString("R", CultureInfo.InvariantCulture);
			int e = s.IndexOf('E');
			if (e < 0)
			{
				return s;
			}
			string mantissa = s.Substring(0, e);
			int exp = int.Parse(s.Substring(e + 1), CultureInfo.InvariantCulture);
			if (exp >= 21 || exp <= -7)
			{
				return mantissa + "e" + (exp > 0 ? "+" : "-") + Math.Abs(exp).ToString(CultureInfo.InvariantCulture);
			}
			bool negative = mantissa.StartsWith("-", StringComparison.Ordinal);
			string digits = mantissa.Replace("-", "").Replace(".", "");
			int point = 1 + exp;
			string plain = point <= 0 ? "0." + new string('0', -point) + digits : point >= digits.Length ? digits + new string('0', point - digits.Length) : digits.Substring(0, point) + "." + digits.Substring(point);
			return (negative ? "-" : "") + plain;
		}

		public static string concat(string s1, string s2)
		{
			return (s1 ?? "null") + (s2 ?? "null");
		}

		// Comparisons ----------------------------------------------------------------------------------------------

		/// <summary>
		/// Haxe ==: numbers by value whatever their CLR type, strings by content, the rest as their Equals says
		/// (by reference, or by constructor and parameters for enums).
		/// </summary>
		public static bool eq(object v1, object v2)
		{
			if (ReferenceEquals(v1, v2))
			{
				return true;
			}
			if (v1 == null || v2 == null)
			{
				return false;
			}
			if (isNumber(v1) && isNumber(v2))
			{
				return toDouble(v1) == toDouble(v2);
			}
			return v1.Equals(v2);
		}

		public static bool valEq(object v1, object v2)
		{
			return eq(v1, v2);
		}

		public static bool refEq(object v1, object v2)
		{
			if (v1 is Type || v2 is Type)
			{
				return typeEq(v1, v2);
			}
			return ReferenceEquals(v1, v2);
		}

		public static bool typeEq(object t1, object t2)
		{
			if (t1 == null || t2 == null)
			{
				return t1 == t2;
			}
			return t1.Equals(t2);
		}

		public static int compare(object v1, object v2)
		{
			if (v1 == v2)
			{
				return 0;
			}
			string s1 = v1 as string;
			string s2 = v2 as string;
			if (s1 != null && s2 != null)
			{
				int c = string.CompareOrdinal(s1, s2);
				return c < 0 ? -1 : c > 0 ? 1 : 0;
			}
			if (isNumber(v1) && isNumber(v2))
			{
				double d1 = toDouble(v1);
				double d2 = toDouble(v2);
				return d1 < d2 ? -1 : d1 > d2 ? 1 : 0;
			}
			if (v1 == null || v2 == null)
			{
				return v1 == null ? -1 : 1;
			}
			IComparable c1 = v1 as IComparable;
			if (c1 != null)
			{
				return c1.CompareTo(v2);
			}
			throw new ArgumentException("Cannot compare " + v1.GetType() + " and " + v2.GetType());
		}

		public static bool gt(object v1, object v2)
		{
			return isNumber(v1) && isNumber(v2) ? toDouble(v1) > toDouble(v2) : compare(v1, v2) > 0;
		}

		public static bool gte(object v1, object v2)
		{
			return isNumber(v1) && isNumber(v2) ? toDouble(v1) >= toDouble(v2) : compare(v1, v2) >= 0;
		}

		public static bool lt(object v1, object v2)
		{
			return isNumber(v1) && isNumber(v2) ? toDouble(v1) < toDouble(v2) : compare(v1, v2) < 0;
		}

		public static bool lte(object v1, object v2)
		{
			return isNumber(v1) && isNumber(v2) ? toDouble(v1) <= toDouble(v2) : compare(v1, v2) <= 0;
		}

		/// <summary>
		/// Haxe +: strings concatenate, two ints stay an int, other numbers add as doubles.
		/// </summary>
		public static object plus(object v1, object v2)
		{
			if (v1 is string || v2 is string)
			{
				return Std.@string(v1) + Std.@string(v2);
			}
			if ((v1 == null || v1 is int) && (v2 == null || v2 is int))
			{
				return unchecked(toInt(v1) + toInt(v2));
			}
			return toDouble(v1) + toDouble(v2);
		}
	}
}
