// Stand-in for the Haxe runtime (C# target): Haxe's Reflect, fields of any value by name.
using System.Collections.Generic;
using haxe.lang;

namespace haxe.root
{
	public static class Reflect
	{
		public static bool hasField(object o, string field)
		{
			return Runtime.slowHasField(o, field);
		}

		public static object field(object o, string field)
		{
			return Runtime.slowGetField(o, field, false);
		}

		public static void setField(object o, string field, object value)
		{
			Runtime.slowSetField(o, field, value);
		}

		public static bool deleteField(object o, string field)
		{
			DynamicObject d = o as DynamicObject;
			return d != null && d.__hx_deleteField(field, FieldLookup.hash(field));
		}

		/// <summary>
		/// The names of an object's fields, each once; a plain CLR object gives its public fields.
		/// </summary>
		public static Array<object> fields(object o)
		{
			Array<object> names = new Array<object>();
			IHxObject hx = o as IHxObject;
			if (hx != null)
			{
				hx.__hx_getFields(names);
				if (!(o is DynamicObject))
				{
					HashSet<object> seen = new HashSet<object>();
					Array<object> once = new Array<object>();
					for (int i = 0; i < names.length; i++)
					{
						if (seen.Add(names.__a[i]))
						{
							once.push(names.__a[i]);
						}
					}
					names = once;
				}
			}
			else if (o != null && !(o is string) && !(o is Array))
			{
				foreach (string name in Runtime.clrFieldNames(o.GetType()))
				{
					names.push(name);
				}
			}
			return names;
		}

		public static int compare(object a, object b)
		{
			return Runtime.compare(a, b);
		}

		public static object callMethod(object o, object func, Array args)
		{
			return ((Function) func).__hx_invokeDynamic(args == null ? new object[0] : args.toNative());
		}
	}
}
