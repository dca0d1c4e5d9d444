// Stand-in for the Haxe runtime (C# target): the base of Haxe classes, with field access by name and hash.
using System;
using haxe.root;
using Array = haxe.root.Array;

namespace haxe.lang
{
	public interface IHxObject
	{
		object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties);

		double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties);

		object __hx_setField(string field, int hash, object value, bool handleProperties);

		double __hx_setField_f(string field, int hash, double value, bool handleProperties);

		object __hx_invokeField(string field, int hash, object[] dynargs);

		void __hx_getFields(Array<object> baseArr);
	}

	/// <summary>
	/// Generated classes override the __hx_ members for their own fields and pass the rest to the base. What reaches
	/// this class is looked up on the CLR members, so classes without the generated members work the same.
	/// </summary>
	public class HxObject : IHxObject
	{
		public HxObject()
		{
		}

		public HxObject(EmptyObject empty)
		{
		}

		public virtual object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			object value;
			if (Runtime.clrGetField(this, field, out value))
			{
				return value;
			}
			if (isCheck)
			{
				return Runtime.undefined;
			}
			if (throwErrors)
			{
				throw HaxeException.wrap("Field not found: " + field);
			}
			return null;
		}

		public virtual double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			return Runtime.toDouble(this.__hx_getField(field, hash, throwErrors, false, handleProperties));
		}

		public virtual object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			if (!Runtime.clrSetField(this, field, value))
			{
				throw HaxeException.wrap("Cannot set field " + field + " of " + this.GetType().FullName);
			}
			return value;
		}

		public virtual double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			this.__hx_setField(field, hash, value, handleProperties);
			return value;
		}

		/// <summary>
		/// Calls go first through the overrides taking object[], then through those taking an Array, then to the CLR
		/// method of that name.
		/// </summary>
		public virtual object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			return this.__hx_invokeField(field, hash, new Array<object>(dynargs ?? new object[0]));
		}

		public virtual object __hx_invokeField(string field, int hash, Array dynargs)
		{
			return Runtime.clrCallField(this, field, dynargs == null ? new object[0] : dynargs.toNative());
		}

		/// <summary>
		/// The field names come from the overrides taking Array&lt;object&gt;, then Array, then Array&lt;string&gt;, then
		/// the public CLR fields; Reflect.fields drops the repeats.
		/// </summary>
		public virtual void __hx_getFields(Array<object> baseArr)
		{
			this.__hx_getFields((Array) baseArr);
		}

		public virtual void __hx_getFields(Array baseArr)
		{
			Array<string> names = new Array<string>();
			this.__hx_getFields(names);
			for (int i = 0; i < names.length; i++)
			{
				baseArr.push(names.__get(i));
			}
		}

		public virtual void __hx_getFields(Array<string> baseArr)
		{
			foreach (string name in Runtime.clrFieldNames(this.GetType()))
			{
				baseArr.push(name);
			}
		}
	}
}
