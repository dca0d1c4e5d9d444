// Stand-in for the Haxe runtime (C# target): Haxe's stable ArraySort, and Vector's toArray.
using haxe.lang;
using haxe.root;

namespace haxe.ds
{
	public static class ArraySort
	{
		/// <summary>
		/// Sorts in place by cmp (negative, zero or positive for two elements); equal elements keep their order.
		/// </summary>
		public static void sort(Array a, Function cmp)
		{
			object[] items = a.__a;
			object[] tmp = new object[a.length];
			mergeSort(items, tmp, 0, a.length, cmp);
		}

		static void mergeSort(object[] items, object[] tmp, int from, int to, Function cmp)
		{
			if (to - from < 2)
			{
				return;
			}
			int mid = (from + to) >> 1;
			mergeSort(items, tmp, from, mid, cmp);
			mergeSort(items, tmp, mid, to, cmp);
			int i = from;
			int j = mid;
			int k = from;
			while (i < mid && j < to)
			{
				tmp[k++] = Runtime.toInt(cmp.__hx_invoke2_o(0.0, items[j], 0.0, items[i])) < 0 ? items[j++] : items[i++];
			}
			while (i < mid)
			{
				tmp[k++] = items[i++];
			}
			while (j < to)
			{
				tmp[k++] = items[j++];
			}
			System.Array.Copy(tmp, from, items, from, to - from);
		}
	}
}

namespace haxe.ds._Vector
{
	public static class Vector_Impl_
	{
		public static Array<T> toArray<T>(T[] this1)
		{
			return new Array<T>((T[]) this1.Clone());
		}
	}
}
