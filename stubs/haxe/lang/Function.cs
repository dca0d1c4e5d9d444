// Stand-in for the Haxe runtime (C# target): function values, and closures bound to an object's method.
using System;

namespace haxe.lang
{
	/// <summary>
	/// A function value. Each argument travels as a double slot and an object slot: a float argument sits in the
	/// double slot with Runtime.undefined in the object slot, any other in the object slot. type 0 returns
	/// objects (the _o forms hold the work), type 1 returns doubles (the _f forms).
	/// </summary>
	public class Function
	{
		public readonly int __fn_arity;

		public readonly int __fn_type;

		public Function(int arity, int type)
		{
			this.__fn_arity = arity;
			this.__fn_type = type;
		}

		static object arg(double f, object d)
		{
			return d == Runtime.undefined ? f : d;
		}

		public virtual object __hx_invokeDynamic(object[] dynargs)
		{
			object[] a = dynargs ?? new object[0];
			switch (a.Length)
			{
				case 0:
					return this.__hx_invoke0_o();
				case 1:
					return this.__hx_invoke1_o(0.0, a[0]);
				case 2:
					return this.__hx_invoke2_o(0.0, a[0], 0.0, a[1]);
				case 3:
					return this.__hx_invoke3_o(0.0, a[0], 0.0, a[1], 0.0, a[2]);
				default:
					throw HaxeException.wrap("Too many arguments");
			}
		}

		public virtual object __hx_invoke0_o()
		{
			return this.__fn_type == 1 ? this.__hx_invoke0_f() : this.__hx_invokeDynamic(new object[0]);
		}

		public virtual double __hx_invoke0_f()
		{
			return Runtime.toDouble(this.__fn_type == 1 ? this.__hx_invokeDynamic(new object[0]) : this.__hx_invoke0_o());
		}

		public virtual object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			if (this.__fn_type == 1)
			{
				return this.__hx_invoke1_f(__fn_float1, __fn_dyn1);
			}
			return this.__hx_invokeDynamic(new object[]{arg(__fn_float1, __fn_dyn1)});
		}

		public virtual double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			if (this.__fn_type == 1)
			{
				return Runtime.toDouble(this.__hx_invokeDynamic(new object[]{arg(__fn_float1, __fn_dyn1)}));
			}
			return Runtime.toDouble(this.__hx_invoke1_o(__fn_float1, __fn_dyn1));
		}

		public virtual object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			if (this.__fn_type == 1)
			{
				return this.__hx_invoke2_f(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2);
			}
			return this.__hx_invokeDynamic(new object[]{arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2)});
		}

		public virtual double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			if (this.__fn_type == 1)
			{
				return Runtime.toDouble(this.__hx_invokeDynamic(new object[]{arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2)}));
			}
			return Runtime.toDouble(this.__hx_invoke2_o(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2));
		}

		public virtual object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			if (this.__fn_type == 1)
			{
				return this.__hx_invoke3_f(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2, __fn_float3, __fn_dyn3);
			}
			return this.__hx_invokeDynamic(new object[]{arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2), arg(__fn_float3, __fn_dyn3)});
		}

		public virtual double __hx_invoke3_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3)
		{
			if (this.__fn_type == 1)
			{
				return Runtime.toDouble(this.__hx_invokeDynamic(new object[]{arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2), arg(__fn_float3, __fn_dyn3)}));
			}
			return Runtime.toDouble(this.__hx_invoke3_o(__fn_float1, __fn_dyn1, __fn_float2, __fn_dyn2, __fn_float3, __fn_dyn3));
		}
	}

	/// <summary>
	/// A method bound to its object (or, when the target is a System.Type, a static method). Two closures of the same
	/// method on the same object are equal.
	/// </summary>
	public class Closure : Function
	{
		public readonly object obj;

		public readonly string field;

		public readonly int hash;

		public Closure(object obj, string field, int hash) : base(-1, 0)
		{
			this.obj = obj;
			this.field = field;
			this.hash = hash;
		}

		public override object __hx_invokeDynamic(object[] dynargs)
		{
			return Runtime.callField(this.obj, this.field, this.hash, dynargs ?? new object[0]);
		}

		public override bool Equals(object other)
		{
			Closure c = other as Closure;
			return c != null && ReferenceEquals(c.obj, this.obj) && c.field == this.field;
		}

		public override int GetHashCode()
		{
			return (this.obj == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this.obj)) ^ this.hash;
		}
	}
}
