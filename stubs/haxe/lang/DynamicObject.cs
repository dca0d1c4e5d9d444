// Stand-in for the Haxe runtime (C# target): anonymous objects, their fields kept by hash, object and double fields apart.
using System;
using haxe.root;
using Array = haxe.root.Array;

namespace haxe.lang
{
	public class DynamicObject : HxObject
	{
		int[] hashes;

		object[] values;

		int length;

		int[] fhashes;

		double[] fvalues;

		int flength;

		public DynamicObject() : this(new int[0], new object[0], new int[0], new double[0])
		{
		}

		/// <summary>
		/// The generated object literals: hashes with their values, and apart the hashes of the double fields with
		/// theirs. Each pair of arrays is kept sorted by hash.
		/// </summary>
		public DynamicObject(int[] hashes, object[] values, int[] fhashes, double[] fvalues)
		{
			this.hashes = hashes;
			this.values = values;
			this.length = hashes.Length;
			this.fhashes = fhashes;
			this.fvalues = fvalues;
			this.flength = fhashes.Length;
			if (!sorted(hashes))
			{
				System.Array.Sort(this.hashes, this.values);
			}
			if (!sorted(fhashes))
			{
				System.Array.Sort(this.fhashes, this.fvalues);
			}
		}

		static bool sorted(int[] keys)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				if (keys[i - 1] > keys[i])
				{
					return false;
				}
			}
			return true;
		}

		static int find(int[] keys, int count, int hash)
		{
			int lo = 0;
			int hi = count - 1;
			while (lo <= hi)
			{
				int mid = (lo + hi) >> 1;
				int k = keys[mid];
				if (k == hash)
				{
					return mid;
				}
				if (k < hash)
				{
					lo = mid + 1;
				}
				else
				{
					hi = mid - 1;
				}
			}
			return ~lo;
		}

		static void insert<T>(ref int[] keys, ref T[] vals, ref int count, int at, int hash, T value)
		{
			if (count == keys.Length)
			{
				int size = count < 4 ? 4 : count * 2;
				System.Array.Resize(ref keys, size);
				System.Array.Resize(ref vals, size);
			}
			System.Array.Copy(keys, at, keys, at + 1, count - at);
			System.Array.Copy(vals, at, vals, at + 1, count - at);
			keys[at] = hash;
			vals[at] = value;
			count++;
		}

		static void removeAt<T>(int[] keys, T[] vals, ref int count, int at)
		{
			System.Array.Copy(keys, at + 1, keys, at, count - at - 1);
			System.Array.Copy(vals, at + 1, vals, at, count - at - 1);
			count--;
			vals[count] = default(T);
		}

		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			int i = find(this.hashes, this.length, hash);
			if (i >= 0)
			{
				return this.values[i];
			}
			i = find(this.fhashes, this.flength, hash);
			if (i >= 0)
			{
				return this.fvalues[i];
			}
			return isCheck ? Runtime.undefined : null;
		}

		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			int i = find(this.fhashes, this.flength, hash);
			if (i >= 0)
			{
				return this.fvalues[i];
			}
			i = find(this.hashes, this.length, hash);
			return i >= 0 ? Runtime.toDouble(this.values[i]) : 0.0;
		}

		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			if (field != null)
			{
				FieldLookup.register(hash, field);
			}
			int i = find(this.fhashes, this.flength, hash);
			if (i >= 0)
			{
				removeAt(this.fhashes, this.fvalues, ref this.flength, i);
			}
			i = find(this.hashes, this.length, hash);
			if (i >= 0)
			{
				this.values[i] = value;
			}
			else
			{
				insert(ref this.hashes, ref this.values, ref this.length, ~i, hash, value);
			}
			return value;
		}

		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			if (field != null)
			{
				FieldLookup.register(hash, field);
			}
			int i = find(this.hashes, this.length, hash);
			if (i >= 0)
			{
				removeAt(this.hashes, this.values, ref this.length, i);
			}
			i = find(this.fhashes, this.flength, hash);
			if (i >= 0)
			{
				this.fvalues[i] = value;
			}
			else
			{
				insert(ref this.fhashes, ref this.fvalues, ref this.flength, ~i, hash, value);
			}
			return value;
		}

		public bool __hx_deleteField(string field, int hash)
		{
			int i = find(this.hashes, this.length, hash);
			if (i >= 0)
			{
				removeAt(this.hashes, this.values, ref this.length, i);
				return true;
			}
			i = find(this.fhashes, this.flength, hash);
			if (i >= 0)
			{
				removeAt(this.fhashes, this.fvalues, ref this.flength, i);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A field holding a function is called with the arguments.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			Function f = this.__hx_getField(field, hash, false, false, false) as Function;
			if (f == null)
			{
				throw HaxeException.wrap("Field " + field + " is not a function");
			}
			return f.__hx_invokeDynamic(dynargs ?? new object[0]);
		}

		public override object __hx_invokeField(string field, int hash, Array dynargs)
		{
			return this.__hx_invokeField(field, hash, dynargs == null ? null : dynargs.toNative());
		}

		/// <summary>
		/// The names of all fields, object and double together, in the order of their hashes.
		/// </summary>
		public override void __hx_getFields(Array<object> baseArr)
		{
			int i = 0;
			int j = 0;
			while (i < this.length || j < this.flength)
			{
				if (j >= this.flength || (i < this.length && this.hashes[i] < this.fhashes[j]))
				{
					baseArr.push(FieldLookup.lookupHash(this.hashes[i++]));
				}
				else
				{
					baseArr.push(FieldLookup.lookupHash(this.fhashes[j++]));
				}
			}
		}

		public override void __hx_getFields(Array baseArr)
		{
			Array<object> names = new Array<object>();
			this.__hx_getFields(names);
			for (int i = 0; i < names.length; i++)
			{
				baseArr.push(names.__get(i));
			}
		}

		public override void __hx_getFields(Array<string> baseArr)
		{
			Array<object> names = new Array<object>();
			this.__hx_getFields(names);
			for (int i = 0; i < names.length; i++)
			{
				baseArr.push((string) names.__get(i));
			}
		}

		public override string ToString()
		{
			return Runtime.toString(this);
		}
	}
}
