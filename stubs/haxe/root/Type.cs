// Stand-in for the Haxe runtime (C# target): Haxe's Type, enums and classes by value and by name.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using haxe.lang;

namespace haxe.root
{
	public static class Type
	{
		/// <summary>
		/// Two enum values are equal when they have the same constructor and equal parameters; other values as ==.
		/// </summary>
		public static bool enumEq<T>(T a, T b)
		{
			object x = a;
			object y = b;
			if (ReferenceEquals(x, y))
			{
				return true;
			}
			haxe.lang.Enum ex = x as haxe.lang.Enum;
			haxe.lang.Enum ey = y as haxe.lang.Enum;
			if (ex == null || ey == null)
			{
				return Runtime.eq(x, y);
			}
			if (ex._hx_index != ey._hx_index || getEnum(ex) != getEnum(ey))
			{
				return false;
			}
			object[] px = ex.getParams().toNative();
			object[] py = ey.getParams().toNative();
			if (px.Length != py.Length)
			{
				return false;
			}
			for (int i = 0; i < px.Length; i++)
			{
				if (!enumEq(px[i], py[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An enum without parameters is a C# enum: its index is its place among the enum's values.
		/// </summary>
		public static int enumIndex(object e)
		{
			if (e is System.Enum)
			{
				return global::System.Array.IndexOf(System.Enum.GetValues(e.GetType()), e);
			}
			return ((haxe.lang.Enum) e)._hx_index;
		}

		public static string enumConstructor(object e)
		{
			return ((haxe.lang.Enum) e).getTag();
		}

		public static Array enumParameters(object e)
		{
			return ((haxe.lang.Enum) e).getParams();
		}

		/// <summary>
		/// The enum of a value: the class right below haxe.lang.Enum.
		/// </summary>
		public static System.Type getEnum(object e)
		{
			System.Type t = e.GetType();
			while (t.BaseType != null && t.BaseType != typeof(haxe.lang.Enum))
			{
				t = t.BaseType;
			}
			return t;
		}

		public static System.Type getClass(object o)
		{
			return o == null || o is haxe.lang.Enum ? null : o.GetType();
		}

		// Names ----------------------------------------------------------------------------------------------------

		const string csPackage = "evtedor.";

		const string haxePackage = "rambo.";

		/// <summary>
		/// The Haxe name of a class or enum: the C# name, with classes of the root package unprefixed and the
		/// evtedor package under its Haxe name rambo.
		/// </summary>
		public static string getClassName(System.Type c)
		{
			string name = c.FullName;
			if (name.StartsWith("haxe.root.", StringComparison.Ordinal))
			{
				return name.Substring("haxe.root.".Length);
			}
			if (name.StartsWith(csPackage, StringComparison.Ordinal))
			{
				return haxePackage + name.Substring(csPackage.Length);
			}
			return name;
		}

		public static string getEnumName(System.Type e)
		{
			return getClassName(e);
		}

		static readonly ConcurrentDictionary<string, System.Type> resolved = new ConcurrentDictionary<string, System.Type>();

		/// <summary>
		/// The class of a Haxe name, looked up in the loaded assemblies; null when none has it.
		/// </summary>
		public static System.Type resolveClass(string name)
		{
			System.Type t;
			if (resolved.TryGetValue(name, out t))
			{
				return t;
			}
			string[] candidates = {name, name.StartsWith(haxePackage, StringComparison.Ordinal) ? csPackage + name.Substring(haxePackage.Length) : null, "haxe.root." + name};
			foreach (string candidate in candidates)
			{
				if (candidate == null)
				{
					continue;
				}
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = assembly.GetType(candidate, false);
					if (t != null)
					{
						resolved[name] = t;
						return t;
					}
				}
			}
			return null;
		}

		public static System.Type resolveEnum(string name)
		{
			System.Type t = resolveClass(name);
			return t != null && typeof(haxe.lang.Enum).IsAssignableFrom(t) ? t : null;
		}

		/// <summary>
		/// An instance made without running its Haxe constructor (through the EmptyObject constructor).
		/// </summary>
		public static object createEmptyInstance(System.Type cl)
		{
			ConstructorInfo ctor = cl.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new System.Type[]{typeof(EmptyObject)}, null);
			if (ctor != null)
			{
				return ctor.Invoke(new object[]{EmptyObject.EMPTY});
			}
			ctor = cl.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
			if (ctor != null)
			{
				return ctor.Invoke(null);
			}
			return System.Runtime.Serialization.FormatterServices.GetUninitializedObject(cl);
		}

		/// <summary>
		/// The constructor names of an enum, in index order.
		/// </summary>
		public static Array<object> getEnumConstructs(System.Type e)
		{
			FieldInfo f = e.GetField("__hx_constructs", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			return new Array<object>(f == null ? new string[0] : (string[]) f.GetValue(null));
		}

		/// <summary>
		/// The enum value of that constructor: its static factory called with the parameters, or its static value.
		/// </summary>
		public static object createEnum(System.Type e, string constr, Array @params)
		{
			object[] args = @params == null ? new object[0] : @params.toNative();
			MemberInfo[] found = e.GetMember(constr, MemberTypes.Field | MemberTypes.Property | MemberTypes.Method, BindingFlags.Public | BindingFlags.Static);
			if (found.Length == 0)
			{
				throw HaxeException.wrap("No such constructor " + constr);
			}
			if (found[0] is MethodInfo)
			{
				return Runtime.slowCallField(e, constr, args);
			}
			object value;
			Runtime.clrGetField(e, constr, out value);
			return value;
		}

		public static object createEnumIndex(System.Type e, int index, Array @params)
		{
			Array<object> names = getEnumConstructs(e);
			if (index < 0 || index >= names.length)
			{
				throw HaxeException.wrap(index + " is not a valid enum constructor index");
			}
			return createEnum(e, (string) names.__get(index), @params);
		}
	}
}
