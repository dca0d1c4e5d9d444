/*
 * Holds one revenue event: whether it is real currency, the signed change, the resulting balance
 * and the product name, plus an optional awarded id and gain reason. The overrides let the Haxe
 * runtime read and write these fields by name hash, handing any other field to the base object.
 */
namespace evtedor.scientificRevenue
{
	public class SrEventData : haxe.lang.HxObject
	{
		public string gainReason;
		public string awardedId;
		public bool isRmt;
		public int delta;
		public int newValue;
		public string id;

		public SrEventData(haxe.lang.EmptyObject empty)
		{
		}

		/// <summary>
		/// Only the four core values are set here; awardedId and gainReason stay null until they
		/// are assigned afterwards.
		/// </summary>
		public SrEventData(bool isRmt, int delta, int newValue, string id)
		{
			this.isRmt = isRmt;
			this.delta = delta;
			this.newValue = newValue;
			this.id = id;
		}

		/// <summary>
		/// The float setter handles only the two int fields and truncates the double with a cast,
		/// so 7.9 is stored as 7; any other field goes to the base setter.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 1426244337:
					newValue = (int)value;
					return value;
				case 1462167544:
					delta = (int)value;
					return value;
				default:
					return base.__hx_setField_f(field, hash, value, handleProperties);
			}
		}

		/// <summary>
		/// Each case converts the dynamic value to the field's type and returns the value it was
		/// given, not the converted one.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 23515:
					id = haxe.lang.Runtime.toString(value);
					return value;
				case 1426244337:
					newValue = haxe.lang.Runtime.toInt(value);
					return value;
				case 1462167544:
					delta = haxe.lang.Runtime.toInt(value);
					return value;
				case 1096092303:
					isRmt = haxe.lang.Runtime.toBool(value);
					return value;
				case 828221367:
					awardedId = haxe.lang.Runtime.toString(value);
					return value;
				case 1351245219:
					gainReason = haxe.lang.Runtime.toString(value);
					return value;
				default:
					return base.__hx_setField(field, hash, value, handleProperties);
			}
		}

		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 23515:
					return id;
				case 1426244337:
					return newValue;
				case 1462167544:
					return delta;
				case 1096092303:
					return isRmt;
				case 828221367:
					return awardedId;
				case 1351245219:
					return gainReason;
				default:
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
			}
		}

		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1426244337:
					return newValue;
				case 1462167544:
					return delta;
				default:
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
			}
		}

		/// <summary>
		/// Adds the six field names of this class before the base class adds its own, so reflection
		/// over an instance lists them.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array baseArr)
		{
			baseArr.push("id");
			baseArr.push("newValue");
			baseArr.push("delta");
			baseArr.push("isRmt");
			baseArr.push("awardedId");
			baseArr.push("gainReason");
			base.__hx_getFields(baseArr);
		}
	}
}
