// Stand-in for the Haxe runtime (C# target): the base of Haxe enum values (one subclass a constructor).
using System;
using System.Text;
using haxe.root;
using Array = haxe.root.Array;

namespace haxe.lang
{
	public class Enum
	{
		public readonly int _hx_index;

		public Enum(int index)
		{
			this._hx_index = index;
		}

		public virtual string getTag()
		{
			return this.GetType().Name;
		}

		public virtual Array getParams()
		{
			return new Array<object>();
		}

		public virtual string toString()
		{
			return paramsToString(this.getTag(), this.getParams().toNative());
		}

		public override string ToString()
		{
			return this.toString();
		}

		public static string paramsToString(string tag, object[] @params)
		{
			if (@params == null || @params.Length == 0)
			{
				return tag;
			}
			StringBuilder b = new StringBuilder(tag).Append('(');
			for (int i = 0; i < @params.Length; i++)
			{
				if (i > 0)
				{
					b.Append(',');
				}
				b.Append(Std.@string(@params[i]));
			}
			return b.Append(')').ToString();
		}

		public static int paramsGetHashCode(int index, object[] @params)
		{
			int h = 19;
			if (@params != null)
			{
				foreach (object p in @params)
				{
					h = unchecked(h * 31 + (p == null ? 0 : p.GetHashCode()));
				}
			}
			return unchecked(h + index);
		}
	}
}
