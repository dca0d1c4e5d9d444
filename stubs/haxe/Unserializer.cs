// Stand-in for the Haxe runtime (C# target): haxe.Unserializer, Haxe's serialization format back to values.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using haxe.lang;
using haxe.root;
using Array = haxe.root.Array;
using Type = haxe.root.Type;

namespace haxe
{
	/// <summary>
	/// Reads what Serializer writes (and what Haxe writes on other targets). Class and enum names resolve through
	/// Type.resolveClass/resolveEnum, so Haxe names (rambo.battle.Defs) find their C# types (evtedor.battle.Defs).
	/// </summary>
	public class Unserializer
	{
		readonly string buf;

		int pos;

		readonly int length;

		readonly Array<object> cache = new Array<object>();

		readonly Array<object> scache = new Array<object>();

		public Unserializer(string buf)
		{
			this.buf = buf;
			this.length = buf.Length;
		}

		public static object run(string v)
		{
			return new Unserializer(v).unserialize();
		}

		public static string urlDecode(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		char get(int p)
		{
			return p < this.length ? this.buf[p] : '\0';
		}

		int readDigits()
		{
			int k = 0;
			bool negative = false;
			int start = this.pos;
			while (true)
			{
				char c = this.get(this.pos);
				if (c == '-' && this.pos == start)
				{
					negative = true;
				}
				else if (c >= '0' && c <= '9')
				{
					k = unchecked(k * 10 + (c - '0'));
				}
				else
				{
					break;
				}
				this.pos++;
			}
			return negative ? -k : k;
		}

		double readFloat()
		{
			int start = this.pos;
			while (true)
			{
				char c = this.get(this.pos);
				if ((c >= '0' && c <= '9') || c == '.' || c == '-' || c == '+' || c == 'e' || c == 'E')
				{
					this.pos++;
				}
				else
				{
					break;
				}
			}
			return double.Parse(this.buf.Substring(start, this.pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		Exception invalid()
		{
			return HaxeException.wrap("Invalid char " + this.get(this.pos) + " at position " + this.pos);
		}

		void unserializeObject(object o)
		{
			while (true)
			{
				if (this.pos >= this.length)
				{
					throw HaxeException.wrap("Invalid object");
				}
				if (this.get(this.pos) == 'g')
				{
					break;
				}
				object k = this.unserialize();
				string name = k as string;
				if (name == null)
				{
					throw HaxeException.wrap("Invalid object key");
				}
				Reflect.setField(o, name, this.unserialize());
			}
			this.pos++;
		}

		object unserializeEnum(System.Type edecl, string tag)
		{
			if (this.get(this.pos++) != ':')
			{
				throw HaxeException.wrap("Invalid enum format");
			}
			int nargs = this.readDigits();
			Array<object> args = new Array<object>();
			for (int i = 0; i < nargs; i++)
			{
				args.push(this.unserialize());
			}
			return Type.createEnum(edecl, tag, args);
		}

		/// <summary>
		/// haxe.Unserializer looks names up through a resolver that setResolver and
		/// DEFAULT_RESOLVER can change; this stub has neither and always uses Type.resolveClass or
		/// Type.resolveEnum.
		/// </summary>
		System.Type resolve(string name, bool isEnum)
		{
			System.Type t = isEnum ? Type.resolveEnum(name) : Type.resolveClass(name);
			if (t == null)
			{
				throw HaxeException.wrap((isEnum ? "Enum not found " : "Class not found ") + name);
			}
			return t;
		}

		static readonly ConcurrentDictionary<System.Type, MethodInfo> custom = new ConcurrentDictionary<System.Type, MethodInfo>();

		public object unserialize()
		{
			char c = this.get(this.pos++);
			switch (c)
			{
				case 'n':
					return null;
				case 't':
					return true;
				case 'f':
					return false;
				case 'z':
					return 0;
				case 'i':
					return this.readDigits();
				case 'd':
					return this.readFloat();
				case 'k':
					return double.NaN;
				case 'm':
					return double.NegativeInfinity;
				case 'p':
					return double.PositiveInfinity;
				case 'y':
				{
					int len = this.readDigits();
					if (this.get(this.pos++) != ':' || this.length - this.pos < len)
					{
						throw HaxeException.wrap("Invalid string length");
					}
					string s = urlDecode(this.buf.Substring(this.pos, len));
					this.pos += len;
					this.scache.push(s);
					return s;
				}
				case 'R':
				{
					int n = this.readDigits();
					if (n < 0 || n >= this.scache.length)
					{
						throw HaxeException.wrap("Invalid string reference");
					}
					return this.scache.__get(n);
				}
				case 'r':
				{
					int n = this.readDigits();
					if (n < 0 || n >= this.cache.length)
					{
						throw HaxeException.wrap("Invalid reference");
					}
					return this.cache.__get(n);
				}
				case 'a':
				{
					Array<object> a = new Array<object>();
					this.cache.push(a);
					while (true)
					{
						char x = this.get(this.pos);
						if (x == 'h')
						{
							this.pos++;
							break;
						}
						if (x == 'u')
						{
							this.pos++;
							int n = this.readDigits();
							a.__set(a.length + n - 1, null);
						}
						else
						{
							a.push(this.unserialize());
						}
					}
					return a;
				}
				case 'o':
				{
					DynamicObject o = new DynamicObject();
					this.cache.push(o);
					this.unserializeObject(o);
					return o;
				}
				case 'c':
				{
					string name = (string) this.unserialize();
					object o = Type.createEmptyInstance(this.resolve(name, false));
					this.cache.push(o);
					this.unserializeObject(o);
					return o;
				}
				case 'C':
				{
					string name = (string) this.unserialize();
					System.Type cl = this.resolve(name, false);
					object o = Type.createEmptyInstance(cl);
					this.cache.push(o);
					MethodInfo own = custom.GetOrAdd(cl, t => t.GetMethod("hxUnserialize", BindingFlags.Public | BindingFlags.Instance, null, new System.Type[]{typeof(Unserializer)}, null));
					if (own == null)
					{
						throw HaxeException.wrap("Class " + name + " has no hxUnserialize");
					}
					try
					{
						own.Invoke(o, new object[]{this});
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					if (this.get(this.pos++) != 'g')
					{
						throw HaxeException.wrap("Invalid custom data");
					}
					return o;
				}
				case 'w':
				{
					string name = (string) this.unserialize();
					System.Type edecl = this.resolve(name, true);
					object e = this.unserializeEnum(edecl, (string) this.unserialize());
					this.cache.push(e);
					return e;
				}
				case 'j':
				{
					string name = (string) this.unserialize();
					System.Type edecl = this.resolve(name, true);
					this.pos++;
					int index = this.readDigits();
					Array<object> tags = Type.getEnumConstructs(edecl);
					if (index < 0 || index >= tags.length)
					{
						throw HaxeException.wrap("Unknown enum index " + name + "@" + index);
					}
					object e = this.unserializeEnum(edecl, (string) tags.__get(index));
					this.cache.push(e);
					return e;
				}
				case 'l':
				{
					haxe.ds.List l = new haxe.ds.List();
					this.cache.push(l);
					while (this.get(this.pos) != 'h')
					{
						l.add(this.unserialize());
					}
					this.pos++;
					return l;
				}
				case 'b':
				{
					haxe.ds.StringMap h = new haxe.ds.StringMap();
					this.cache.push(h);
					while (this.get(this.pos) != 'h')
					{
						string s = (string) this.unserialize();
						h.set(s, this.unserialize());
					}
					this.pos++;
					return h;
				}
				case 'q':
				{
					haxe.ds.IntMap h = new haxe.ds.IntMap();
					this.cache.push(h);
					char x = this.get(this.pos++);
					while (x == ':')
					{
						int i = this.readDigits();
						h.set(i, this.unserialize());
						x = this.get(this.pos++);
					}
					if (x != 'h')
					{
						throw HaxeException.wrap("Invalid IntMap format");
					}
					return h;
				}
				case 'M':
				{
					haxe.ds.ObjectMap h = new haxe.ds.ObjectMap();
					this.cache.push(h);
					while (this.get(this.pos) != 'h')
					{
						object k = this.unserialize();
						h.set(k, this.unserialize());
					}
					this.pos++;
					return h;
				}
				case 'v':
				{
					Date date;
					if (this.get(this.pos + 4) == '-')
					{
						DateTime d;
						string s = this.buf.Substring(this.pos, Math.Min(19, this.length - this.pos));
						if (!DateTime.TryParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
						{
							throw HaxeException.wrap("Invalid date " + s);
						}
						this.pos += 19;
						date = new Date(d);
					}
					else
					{
						date = Date.fromTime(this.readFloat());
					}
					this.cache.push(date);
					return date;
				}
				case 'x':
					throw HaxeException.wrap(this.unserialize());
				case 'A':
					return this.resolve((string) this.unserialize(), false);
				case 'B':
					return this.resolve((string) this.unserialize(), true);
				// haxe.Unserializer decodes 's' (base64 haxe.io.Bytes), but this stub has no such
				// case, so that tag ends here as an invalid char.
				default:
					this.pos--;
					throw this.invalid();
			}
		}
	}
}
