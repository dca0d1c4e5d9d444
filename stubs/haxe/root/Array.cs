// Stand-in for the Haxe runtime (C# target): Haxe arrays, untyped (Array) and typed (Array<T>, which is an Array).
using System;
using System.Text;
using haxe.lang;

namespace haxe.root
{
	/// <summary>
	/// The elements sit in __a from 0 to length - 1; __a may be longer. An Array&lt;T&gt; is the same store seen
	/// with typed members, so an Array&lt;T&gt; passes wherever an Array is asked for.
	/// </summary>
	public class Array
	{
		/// <summary>
		/// This stub keeps the elements boxed in an object[] for every element type; on the Haxe C#
		/// target, Array&lt;T&gt; stores them in a T[].
		/// </summary>
		public object[] __a;

		public int length;

		public Array()
		{
			this.__a = new object[0];
		}

		public Array(object[] native)
		{
			this.__a = native ?? new object[0];
			this.length = this.__a.Length;
		}

		public object this[int index]
		{
			get { return this.__get(index); }
			set { this.__set(index, value); }
		}

		public object __get(int index)
		{
			return (uint) index < (uint) this.length ? this.__a[index] : null;
		}

		public object __unsafe_get(int index)
		{
			return this.__a[index];
		}

		public object __set(int index, object value)
		{
			if (index >= this.__a.Length)
			{
				this.grow(index + 1);
			}
			if (index >= this.length)
			{
				this.length = index + 1;
			}
			return this.__a[index] = value;
		}

		void grow(int size)
		{
			int n = this.__a.Length < 4 ? 4 : this.__a.Length * 2;
			System.Array.Resize(ref this.__a, n < size ? size : n);
		}

		/// <summary>
		/// The elements in a new CLR array of exactly length items.
		/// </summary>
		public object[] toNative()
		{
			object[] a = new object[this.length];
			System.Array.Copy(this.__a, a, this.length);
			return a;
		}

		public int push(object x)
		{
			if (this.length >= this.__a.Length)
			{
				this.grow(this.length + 1);
			}
			this.__a[this.length] = x;
			return ++this.length;
		}

		public object pop()
		{
			if (this.length == 0)
			{
				return null;
			}
			object x = this.__a[--this.length];
			this.__a[this.length] = null;
			return x;
		}

		public object shift()
		{
			if (this.length == 0)
			{
				return null;
			}
			object x = this.__a[0];
			System.Array.Copy(this.__a, 1, this.__a, 0, this.length - 1);
			this.__a[--this.length] = null;
			return x;
		}

		public void unshift(object x)
		{
			this.insert(0, x);
		}

		public void insert(int pos, object x)
		{
			if (pos < 0)
			{
				pos = Math.Max(0, this.length + pos + 1);
			}
			if (pos > this.length)
			{
				pos = this.length;
			}
			if (this.length >= this.__a.Length)
			{
				this.grow(this.length + 1);
			}
			System.Array.Copy(this.__a, pos, this.__a, pos + 1, this.length - pos);
			this.__a[pos] = x;
			this.length++;
		}

		public bool remove(object x)
		{
			int i = this.indexOf(x, null);
			if (i < 0)
			{
				return false;
			}
			System.Array.Copy(this.__a, i + 1, this.__a, i, this.length - i - 1);
			this.__a[--this.length] = null;
			return true;
		}

		public bool contains(object x)
		{
			return this.indexOf(x, null) >= 0;
		}

		public int indexOf(object x, object fromIndex)
		{
			int i = fromIndex is Null<int> ? (((Null<int>) fromIndex).hasValue ? ((Null<int>) fromIndex).value : 0) : Runtime.toInt(fromIndex);
			if (i < 0)
			{
				i = Math.Max(0, this.length + i);
			}
			for (; i < this.length; i++)
			{
				if (Runtime.eq(this.__a[i], x))
				{
					return i;
				}
			}
			return -1;
		}

		public int lastIndexOf(object x, object fromIndex)
		{
			int i = fromIndex == null || (fromIndex is Null<int> && !((Null<int>) fromIndex).hasValue) ? this.length - 1 : Runtime.toInt(fromIndex is Null<int> ? ((Null<int>) fromIndex).value : fromIndex);
			if (i < 0)
			{
				i += this.length;
			}
			for (i = Math.Min(i, this.length - 1); i >= 0; i--)
			{
				if (Runtime.eq(this.__a[i], x))
				{
					return i;
				}
			}
			return -1;
		}

		protected object[] range(int pos, int end)
		{
			if (pos < 0)
			{
				pos = Math.Max(0, this.length + pos);
			}
			if (end < 0)
			{
				end = this.length + end;
			}
			end = Math.Min(end, this.length);
			if (pos >= end)
			{
				return new object[0];
			}
			object[] a = new object[end - pos];
			System.Array.Copy(this.__a, pos, a, 0, end - pos);
			return a;
		}

		protected object[] cut(int pos, int len)
		{
			if (pos < 0)
			{
				pos = Math.Max(0, this.length + pos);
			}
			if (pos > this.length || len <= 0)
			{
				return new object[0];
			}
			len = Math.Min(len, this.length - pos);
			object[] a = new object[len];
			System.Array.Copy(this.__a, pos, a, 0, len);
			System.Array.Copy(this.__a, pos + len, this.__a, pos, this.length - pos - len);
			for (int i = this.length - len; i < this.length; i++)
			{
				this.__a[i] = null;
			}
			this.length -= len;
			return a;
		}

		protected object[] joined(Array other)
		{
			object[] a = new object[this.length + other.length];
			System.Array.Copy(this.__a, a, this.length);
			System.Array.Copy(other.__a, 0, a, this.length, other.length);
			return a;
		}

		public Array slice(int pos, object end)
		{
			return new Array<object>(this.range(pos, end == null ? this.length : Runtime.toInt(end)));
		}

		public Array splice(int pos, int len)
		{
			return new Array<object>(this.cut(pos, len));
		}

		public Array concat(Array a)
		{
			return new Array<object>(this.joined(a));
		}

		public Array copy()
		{
			return new Array<object>(this.toNative());
		}

		public void reverse()
		{
			System.Array.Reverse(this.__a, 0, this.length);
		}

		/// <summary>
		/// A stable sort by the function's answer (negative, zero or positive) for two elements.
		/// </summary>
		public void sort(Function f)
		{
			// The sort is handed to haxe.ds.ArraySort, a stable merge sort. Haxe does not promise
			// that Array.sort is stable, and the C# target's own Array.sort uses a quicksort.
			haxe.ds.ArraySort.sort(this, f);
		}

		public Array<object> filter(Function f)
		{
			Array<object> result = new Array<object>();
			for (int i = 0; i < this.length; i++)
			{
				if (Runtime.toBool(f.__hx_invoke1_o(0.0, this.__a[i])))
				{
					result.push(this.__a[i]);
				}
			}
			return result;
		}

		public Array<object> map(Function f)
		{
			object[] a = new object[this.length];
			for (int i = 0; i < this.length; i++)
			{
				a[i] = f.__hx_invoke1_o(0.0, this.__a[i]);
			}
			return new Array<object>(a);
		}

		public string join(string sep)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < this.length; i++)
			{
				if (i > 0)
				{
					b.Append(sep);
				}
				b.Append(Std.@string(this.__a[i]));
			}
			return b.ToString();
		}

		public object iterator()
		{
			return new _Array.ArrayIterator<object>(this);
		}

		public string toString()
		{
			return "[" + this.join(",") + "]";
		}

		public override string ToString()
		{
			return this.toString();
		}
	}

	public class Array<T> : Array
	{
		public Array()
		{
		}

		public Array(T[] native) : base(box(native))
		{
		}

		/// <summary>
		/// An empty array with room for capacity elements.
		/// </summary>
		public Array(int capacity)
		{
			this.__a = new object[capacity];
		}

		Array(object[] native, bool boxed) : base(native)
		{
		}

		/// <summary>
		/// An untyped array's elements in a new typed array (Reflect.fields gives Array&lt;object&gt; where the
		/// code asks for Array&lt;string&gt;).
		/// </summary>
		public static implicit operator Array<T>(Array<object> a)
		{
			return a == null ? null : new Array<T>(a.toNative(), true);
		}

		static object[] box(T[] native)
		{
			object[] a = native as object[];
			if (a != null && typeof(T) == typeof(object))
			{
				return a;
			}
			a = new object[native.Length];
			for (int i = 0; i < native.Length; i++)
			{
				a[i] = native[i];
			}
			return a;
		}

		static T cast(object x)
		{
			return x is T ? (T) x : Runtime.genericCast<T>(x);
		}

		public new T this[int index]
		{
			get { return cast(this.__get(index)); }
			set { base.__set(index, value); }
		}

		public new T __get(int index)
		{
			return cast(base.__get(index));
		}

		public new T __unsafe_get(int index)
		{
			return cast(this.__a[index]);
		}

		public T __set(int index, T value)
		{
			base.__set(index, value);
			return value;
		}

		public int push(T x)
		{
			return base.push(x);
		}

		public new T pop()
		{
			return cast(base.pop());
		}

		public new T shift()
		{
			return cast(base.shift());
		}

		public void unshift(T x)
		{
			base.unshift(x);
		}

		public void insert(int pos, T x)
		{
			base.insert(pos, x);
		}

		public bool remove(T x)
		{
			return base.remove(x);
		}

		public bool contains(T x)
		{
			return base.contains(x);
		}

		public int indexOf(T x, object fromIndex)
		{
			return base.indexOf(x, fromIndex);
		}

		public int lastIndexOf(T x, object fromIndex)
		{
			return base.lastIndexOf(x, fromIndex);
		}

		public new Array<T> slice(int pos, object end)
		{
			return new Array<T>(this.range(pos, end == null ? this.length : Runtime.toInt(end)), true);
		}

		public new Array<T> splice(int pos, int len)
		{
			return new Array<T>(this.cut(pos, len), true);
		}

		public Array<T> concat(Array<T> a)
		{
			return new Array<T>(this.joined(a), true);
		}

		public new Array<T> copy()
		{
			return new Array<T>(this.toNative(), true);
		}

		public new Array<T> filter(Function f)
		{
			Array<T> result = new Array<T>();
			for (int i = 0; i < this.length; i++)
			{
				if (Runtime.toBool(f.__hx_invoke1_o(0.0, this.__a[i])))
				{
					result.push(this.__a[i]);
				}
			}
			return result;
		}

		public new object iterator()
		{
			return new _Array.ArrayIterator<T>(this);
		}
	}
}

namespace haxe.root._Array
{
	public class ArrayIterator<T> : HxObject
	{
		readonly Array array;

		int current;

		public ArrayIterator(Array array)
		{
			this.array = array;
		}

		public bool hasNext()
		{
			return this.current < this.array.length;
		}

		public T next()
		{
			return Runtime.genericCast<T>(this.array.__get(this.current++));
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
