// Stand-in for the Haxe runtime (C# target): haxe.Serializer, values to Haxe's serialization format.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Text;
using haxe.lang;
using haxe.root;
using Array = haxe.root.Array;
using Type = haxe.root.Type;

namespace haxe
{
	/// <summary>
	/// Writes Haxe's format: n z i d k m p t f y R r a u h o g l b q M v c C w j A B. Whole floats are written as
	/// ints. A class with hxSerialize writes its own fields (C...g); another class and anonymous objects
	/// their fields (c...g, o...g). Classes and enums go by their Haxe name (Type.getClassName).
	/// </summary>
	public class Serializer
	{
		public static bool USE_CACHE = false;

		public static bool USE_ENUM_INDEX = false;

		public StringBuf buf;

		public Array<object> cache;

		public haxe.ds.StringMap shash;

		public int scount;

		public bool useCache;

		public bool useEnumIndex;

		public Serializer()
		{
			this.buf = new StringBuf();
			this.cache = new Array<object>();
			this.shash = new haxe.ds.StringMap();
			this.useCache = USE_CACHE;
			this.useEnumIndex = USE_ENUM_INDEX;
		}

		public static string run(object v)
		{
			Serializer s = new Serializer();
			s.serialize(v);
			return s.toString();
		}

		public virtual string toString()
		{
			return this.buf.b.ToString();
		}

		public override string ToString()
		{
			return this.toString();
		}

		/// <summary>
		/// The encodeURIComponent form: all but letters, digits and - _ . ! ~ * ' ( ) as %XX of the UTF-8 bytes.
		/// </summary>
		public static string urlEncode(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			foreach (byte x in Encoding.UTF8.GetBytes(s))
			{
				char c = (char) x;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!~*'()".IndexOf(c) >= 0)
				{
					b.Append(c);
				}
				else
				{
					b.Append('%').Append(x.ToString("X2", CultureInfo.InvariantCulture));
				}
			}
			return b.ToString();
		}

		public virtual void serializeString(string s)
		{
			object x = this.shash.get(s);
			if (x != null)
			{
				this.buf.b.Append('R').Append(Runtime.toInt(x).ToString(CultureInfo.InvariantCulture));
				return;
			}
			this.shash.set(s, this.scount++);
			string encoded = urlEncode(s);
			this.buf.b.Append('y').Append(encoded.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(encoded);
		}

		public virtual bool serializeRef(object v)
		{
			for (int i = 0; i < this.cache.length; i++)
			{
				if (ReferenceEquals(this.cache.__a[i], v))
				{
					this.buf.b.Append('r').Append(i.ToString(CultureInfo.InvariantCulture));
					return true;
				}
			}
			this.cache.push(v);
			return false;
		}

		public virtual void serializeFields(object v)
		{
			Array<object> fields = Reflect.fields(v);
			for (int i = 0; i < fields.length; i++)
			{
				string f = (string) fields.__get(i);
				this.serializeString(f);
				this.serialize(Reflect.field(v, f));
			}
			this.buf.b.Append('g');
		}

		static readonly ConcurrentDictionary<System.Type, MethodInfo> custom = new ConcurrentDictionary<System.Type, MethodInfo>();

		static MethodInfo hxSerialize(System.Type t)
		{
			return custom.GetOrAdd(t, type => type.GetMethod("hxSerialize", BindingFlags.Public | BindingFlags.Instance, null, new System.Type[]{typeof(Serializer)}, null));
		}

		public virtual void serialize(object v)
		{
			StringBuilder b = this.buf.b;
			if (v == null)
			{
				b.Append('n');
			}
			else if (v is int)
			{
				int i = (int) v;
				if (i == 0)
				{
					b.Append('z');
				}
				else
				{
					b.Append('i').Append(i.ToString(CultureInfo.InvariantCulture));
				}
			}
			else if (v is double || v is float)
			{
				double d = Runtime.toDouble(v);
				if (double.IsNaN(d))
				{
					b.Append('k');
				}
				else if (double.IsInfinity(d))
				{
					b.Append(d < 0 ? 'm' : 'p');
				}
				else if (d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue)
				{
					this.serialize((int) d);
				}
				else
				{
					b.Append('d').Append(Runtime.formatDouble(d));
				}
			}
			else if (v is bool)
			{
				b.Append((bool) v ? 't' : 'f');
			}
			else if (v is string)
			{
				this.serializeString((string) v);
			}
			else if (v is Array)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				Array a = (Array) v;
				int nulls = 0;
				b.Append('a');
				for (int i = 0; i < a.length; i++)
				{
					object x = a.__get(i);
					if (x == null)
					{
						nulls++;
						continue;
					}
					this.writeNulls(nulls);
					nulls = 0;
					this.serialize(x);
				}
				this.writeNulls(nulls);
				b.Append('h');
			}
			else if (v is haxe.ds.List)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				b.Append('l');
				for (haxe.ds._List.ListNode n = ((haxe.ds.List) v).h; n != null; n = n.next)
				{
					this.serialize(n.item);
				}
				b.Append('h');
			}
			else if (v is Date)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				b.Append('v').Append(Runtime.formatDouble(((Date) v).getTime()));
			}
			else if (v is haxe.ds.StringMap)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				haxe.ds.StringMap m = (haxe.ds.StringMap) v;
				b.Append('b');
				foreach (object k in m.keyArray())
				{
					this.serializeString((string) k);
					this.serialize(m.get((string) k));
				}
				b.Append('h');
			}
			else if (v is haxe.ds.IntMap)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				haxe.ds.IntMap m = (haxe.ds.IntMap) v;
				b.Append('q');
				foreach (object k in m.keyArray())
				{
					b.Append(':').Append(((int) k).ToString(CultureInfo.InvariantCulture));
					this.serialize(m.get((int) k));
				}
				b.Append('h');
			}
			else if (v is haxe.ds.ObjectMap)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				haxe.ds.ObjectMap m = (haxe.ds.ObjectMap) v;
				b.Append('M');
				foreach (object k in m.keyArray())
				{
					this.serialize(k);
					this.serialize(m.get(k));
				}
				b.Append('h');
			}
			else if (v is haxe.lang.Enum)
			{
				if (this.useCache)
				{
					if (this.serializeRef(v))
					{
						return;
					}
					this.cache.pop();
				}
				haxe.lang.Enum e = (haxe.lang.Enum) v;
				b.Append(this.useEnumIndex ? 'j' : 'w');
				this.serializeString(Type.getEnumName(Type.getEnum(e)));
				if (this.useEnumIndex)
				{
					b.Append(':').Append(e._hx_index.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					this.serializeString(e.getTag());
				}
				object[] ps = e.getParams().toNative();
				b.Append(':').Append(ps.Length.ToString(CultureInfo.InvariantCulture));
				foreach (object p in ps)
				{
					this.serialize(p);
				}
				if (this.useCache)
				{
					this.cache.push(v);
				}
			}
			else if (v is System.Type)
			{
				System.Type t = (System.Type) v;
				b.Append(typeof(haxe.lang.Enum).IsAssignableFrom(t) ? 'B' : 'A');
				this.serializeString(Type.getClassName(t));
			}
			else if (v is Function)
			{
				throw HaxeException.wrap("Cannot serialize function");
			}
			else if (v is DynamicObject)
			{
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				b.Append('o');
				this.serializeFields(v);
			}
			else
			{
				// haxe.Serializer writes haxe.io.Bytes in its own 's' base64 form, but this stub
				// has no Bytes case, so bytes reach this class branch like any other object.
				if (this.useCache && this.serializeRef(v))
				{
					return;
				}
				MethodInfo own = hxSerialize(v.GetType());
				if (own != null)
				{
					b.Append('C');
					this.serializeString(Type.getClassName(v.GetType()));
					try
					{
						own.Invoke(v, new object[]{this});
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					this.buf.b.Append('g');
				}
				else
				{
					b.Append('c');
					this.serializeString(Type.getClassName(v.GetType()));
					this.serializeFields(v);
				}
			}
		}

		void writeNulls(int nulls)
		{
			if (nulls == 1)
			{
				this.buf.b.Append('n');
			}
			else if (nulls > 1)
			{
				this.buf.b.Append('u').Append(nulls.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
