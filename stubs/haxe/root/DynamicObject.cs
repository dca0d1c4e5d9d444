// Stand-in for the Haxe runtime (C# target): the root DynamicObject abstract over anonymous objects (keys in order, make).
using System.Collections.Generic;
using haxe.lang;

namespace haxe.root
{
	/// <summary>
	/// A class holding the abstract's implementation, so that both haxe.root._DynamicObject.DynamicObject_Impl_ and,
	/// under using haxe.root, _DynamicObject.DynamicObject_Impl_ name it.
	/// </summary>
	public static class _DynamicObject
	{
		public static class DynamicObject_Impl_
		{
			/// <summary>
			/// The field names in a fixed order: number keys by value, before the other keys in ordinal order.
			/// </summary>
			public static Array<object> orderedKeys(object this1)
			{
				Array<object> keys = Reflect.fields(this1);
				object[] a = keys.toNative();
				System.Array.Sort(a, Comparer<object>.Create(compareKeys));
				return new Array<object>(a);
			}

			static int compareKeys(object a, object b)
			{
				string x = (string) a;
				string y = (string) b;
				long nx;
				long ny;
				bool isNx = long.TryParse(x, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out nx);
				bool isNy = long.TryParse(y, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out ny);
				if (isNx && isNy && nx != ny)
				{
					return nx < ny ? -1 : 1;
				}
				if (isNx != isNy)
				{
					return isNx ? -1 : 1;
				}
				return string.CompareOrdinal(x, y);
			}

			/// <summary>
			/// An object with the one field key set to value.
			/// </summary>
			public static object make(string key, object value)
			{
				DynamicObject o = new DynamicObject();
				o.__hx_setField(key, FieldLookup.hash(key), value, false);
				return o;
			}
		}
	}
}
