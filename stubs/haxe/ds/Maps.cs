// Stand-in for the Haxe runtime (C# target): Haxe's StringMap, IntMap and ObjectMap, kept in insertion order.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using haxe.lang;

namespace haxe.ds
{
	/// <summary>
	/// The store behind the maps; its keys and values are walked in insertion order (a removed key's place is
	/// taken by the next new key), the same on every run.
	/// </summary>
	public abstract class MapBase<K> : IMap
	{
		/// <summary>
		/// Haxe leaves the key order of its maps unspecified, but here it is the Dictionary's
		/// order. None of these maps has the keyValueIterator that haxe.ds maps have.
		/// </summary>
		protected readonly Dictionary<K, object> h;

		protected MapBase(IEqualityComparer<K> comparer)
		{
			this.h = new Dictionary<K, object>(comparer);
		}

		protected abstract K key(object k);

		protected abstract string keyString(K k);

		public object get(K key)
		{
			object v;
			return this.h.TryGetValue(key, out v) ? v : null;
		}

		public void set(K key, object value)
		{
			this.h[key] = value;
		}

		public bool exists(K key)
		{
			return this.h.ContainsKey(key);
		}

		public bool remove(K key)
		{
			return this.h.Remove(key);
		}

		public void clear()
		{
			this.h.Clear();
		}

		public object[] keyArray()
		{
			object[] a = new object[this.h.Count];
			int i = 0;
			foreach (K k in this.h.Keys)
			{
				a[i++] = k;
			}
			return a;
		}

		public object[] valueArray()
		{
			object[] a = new object[this.h.Count];
			this.h.Values.CopyTo(a, 0);
			return a;
		}

		public virtual object keys()
		{
			return new _Map.SnapshotIterator(this.keyArray());
		}

		public virtual object iterator()
		{
			return new _Map.SnapshotIterator(this.valueArray());
		}

		object IMap.get(object k)
		{
			return this.get(this.key(k));
		}

		void IMap.set(object k, object v)
		{
			this.set(this.key(k), v);
		}

		bool IMap.exists(object k)
		{
			return this.exists(this.key(k));
		}

		bool IMap.remove(object k)
		{
			return this.remove(this.key(k));
		}

		public string toString()
		{
			StringBuilder b = new StringBuilder("{");
			bool first = true;
			foreach (KeyValuePair<K, object> e in this.h)
			{
				b.Append(first ? "" : ", ").Append(this.keyString(e.Key)).Append(" => ").Append(haxe.root.Std.@string(e.Value));
				first = false;
			}
			return b.Append("}").ToString();
		}

		public override string ToString()
		{
			return this.toString();
		}
	}

	public class StringMap : MapBase<string>
	{
		public StringMap() : base(System.StringComparer.Ordinal)
		{
		}

		protected override string key(object k)
		{
			return (string) k;
		}

		protected override string keyString(string k)
		{
			return k;
		}

		public override object keys()
		{
			return new _StringMap.StringMapKeyIterator(this);
		}

		public override object iterator()
		{
			return new _StringMap.StringMapValueIterator(this);
		}

		public StringMap copy()
		{
			StringMap m = new StringMap();
			foreach (KeyValuePair<string, object> e in this.h)
			{
				m.h[e.Key] = e.Value;
			}
			return m;
		}
	}

	public class StringMap<T> : StringMap
	{
		public new T get(string key)
		{
			return Runtime.genericCast<T>(base.get(key));
		}

		public void set(string key, T value)
		{
			base.set(key, value);
		}
	}

	/// <summary>
	/// Unlike haxe.ds.IntMap, this one has no copy.
	/// </summary>
	public class IntMap : MapBase<int>
	{
		public IntMap() : base(EqualityComparer<int>.Default)
		{
		}

		protected override int key(object k)
		{
			return Runtime.toInt(k);
		}

		protected override string keyString(int k)
		{
			return k.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public override object keys()
		{
			return new _IntMap.IntMapKeyIterator(this);
		}

		public override object iterator()
		{
			return new _IntMap.IntMapValueIterator(this);
		}
	}

	/// <summary>
	/// Keys are objects, told apart by reference.
	/// </summary>
	public class ObjectMap : MapBase<object>
	{
		sealed class ByReference : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b)
			{
				return ReferenceEquals(a, b);
			}

			public int GetHashCode(object o)
			{
				return RuntimeHelpers.GetHashCode(o);
			}
		}

		/// <summary>
		/// Unlike haxe.ds.ObjectMap, this one has no copy.
		/// </summary>
		public ObjectMap() : base(new ByReference())
		{
		}

		protected override object key(object k)
		{
			return k;
		}

		protected override string keyString(object k)
		{
			return haxe.root.Std.@string(k);
		}
	}
}

namespace haxe.ds._Map
{
	/// <summary>
	/// Walks the keys or values a map held when the walk began.
	/// </summary>
	public class SnapshotIterator : HxObject
	{
		readonly object[] items;

		int current;

		public SnapshotIterator(object[] items)
		{
			this.items = items;
		}

		public bool hasNext()
		{
			return this.current < this.items.Length;
		}

		public object next()
		{
			return this.current < this.items.Length ? this.items[this.current++] : null;
		}

		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 407283053:
					return this.hasNext();
				case 1224901875:
					return this.next();
				default:
					return base.__hx_invokeField(field, hash, dynargs);
			}
		}
	}
}

namespace haxe.ds._StringMap
{
	public class StringMapKeyIterator : haxe.ds._Map.SnapshotIterator
	{
		public StringMapKeyIterator(haxe.ds.StringMap m) : base(m.keyArray())
		{
		}

		public new string next()
		{
			return (string)base.next();
		}
	}

	public class StringMapValueIterator : haxe.ds._Map.SnapshotIterator
	{
		public StringMapValueIterator(haxe.ds.StringMap m) : base(m.valueArray())
		{
		}
	}
}

namespace haxe.ds._IntMap
{
	public class IntMapKeyIterator : haxe.ds._Map.SnapshotIterator
	{
		public IntMapKeyIterator(haxe.ds.IntMap m) : base(m.keyArray())
		{
		}

		public new int next()
		{
			return (int)base.next();
		}
	}

	public class IntMapValueIterator : haxe.ds._Map.SnapshotIterator
	{
		public IntMapValueIterator(haxe.ds.IntMap m) : base(m.valueArray())
		{
		}
	}
}
