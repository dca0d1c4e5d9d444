/*
 * Holds one product record as a list of string fields and converts it to and from a
 * semicolon-joined string such as "wood;5;GRIND". parse splits a string into fields. createItem
 * and createVirtualCurrency build the three-field form of name, amount text and a type or
 * PREMIUM/GRIND tag. Field 0 is read as the name and field 1 as the amount, and increaseAmount
 * rewrites field 1 in place, so the list must hold at least two entries before those calls. The
 * __hx_ overrides route dynamic field reads, writes and calls by hash to the same members.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.modules{
    public class ProductParams : haxe.lang.HxObject{
        /// <summary>
        /// Builds an instance with values left unset, so any caller using this path must assign
        /// values before a getter runs.
        /// </summary>
        public ProductParams(haxe.lang.EmptyObject empty) {
        }

        public ProductParams(Array<object> values){
            ProductParams.__hx_ctor_rambo_modules_ProductParams(this, values);
        }

        protected static void __hx_ctor_rambo_modules_ProductParams(ProductParams __hx_this, Array<object> values){
            __hx_this.values = values;
        }

        /// <summary>
        /// Splits on every semicolon with no trimming or count check, so "wood;5;GRIND" gives three
        /// fields and a string with extra semicolons gives extra fields, which get_data keeps.
        /// </summary>
        public static ProductParams parse(string data){
            return new ProductParams(haxe.lang.StringExt.split(data, ";"));
        }

        public static ProductParams createItem(string name, int amount, string itemType){
            return new ProductParams(new Array<object>(new object[]{name, Std.@string(amount), itemType}) );
        }

        /// <summary>
        /// Differs from createItem only in the third field: true gives "PREMIUM" and false gives
        /// "GRIND", so createVirtualCurrency("real", 10, true) serializes to "real;10;PREMIUM".
        /// </summary>
        public static ProductParams createVirtualCurrency(string res, int amount, bool isPremium){
            return new ProductParams(new Array<object>(new object[]{res, Std.@string(amount), isPremium ? "PREMIUM" : "GRIND"}) );
        }

        /// <summary>
        /// The list passed to the constructor is stored as given, so later edits to that list
        /// change this record too.
        /// </summary>
        public Array<object> values;

        /// <summary>
        /// Joins fields with ";", which reverses parse as long as no field itself holds a
        /// semicolon.
        /// </summary>
        public virtual  string get_data(){
            return this.values.join(";");
        }

        public virtual  string get_name(){
            return Runtime.toString(this.values[0]);
        }

        /// <summary>
        /// Parses the second field from text on every call and returns the parsed integer boxed as
        /// object.
        /// </summary>
        public virtual  object get_amount(){
            return Std.parseInt(Runtime.toString(this.values[1]));
        }

        /// <summary>
        /// Adds to the current parsed amount and stores the sum back as text, so with field 1 at
        /// "5", increaseAmount(3) leaves "8". Negative amounts are added as given.
        /// </summary>
        public virtual  void increaseAmount(int amount){
            this.values[1] = Std.@string(Runtime.toInt(this.get_amount()) + amount);
        }

        public virtual  string toString(){
            return this.get_data();
        }
        public override string ToString() { return this.toString(); }
        /// <summary>
        /// Only the values field can be written by hash; every other hash goes to the base class.
        /// </summary>
        public override  object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 1337394146: {
                    this.values = ((Array<object>)(value) );
                    return value;
                }
                default: {
                    return base.__hx_setField(@field, hash, value, handleProperties);
                }
            }
        }

        /// <summary>
        /// Some hash cases return a Closure bound to a method and others call a getter and return
        /// its value; unmatched hashes fall through to the base lookup.
        /// </summary>
        public override  object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 946786476: {
                    return (Closure) (new Closure(this, "toString", 946786476) );
                }
                case 267583290: {
                    return (Closure) (new Closure(this, "increaseAmount", 267583290) );
                }
                case 1166705057: {
                    return (Closure) (new Closure(this, "get_amount", 1166705057) );
                }
                case 1426264536: {
                    return Runtime.toInt(this.get_amount());
                }
                case 1220160980: {
                    return (Closure) (new Closure(this, "get_name", 1220160980) );
                }
                case 1224700491: {
                    return this.get_name();
                }
                case 1109266867: {
                    return (Closure) (new Closure(this, "get_data", 1109266867) );
                }
                case 1113806378: {
                    return this.get_data();
                }
                case 1337394146: {
                    return this.values;
                }
                default: {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
            }
        }

        /// <summary>
        /// On the numeric read path, the one matched hash returns the parsed amount as a double.
        /// </summary>
        public override  double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 1426264536: {
                    return ((double) (Runtime.toInt(this.get_amount())) );
                }
                default: {
                    return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
                }
            }
        }

        /// <summary>
        /// increaseAmount returns no value, so its case breaks out and the method returns null.
        /// </summary>
        public override  object __hx_invokeField(string @field, int hash, object[] dynargs) {
            switch (hash) {
                case 946786476: {
                    return this.toString();
                }
                case 267583290: {
                    this.increaseAmount(Runtime.toInt(dynargs[0]));
                    break;
                }
                case 1166705057: {
                    return this.get_amount();
                }
                case 1220160980: {
                    return this.get_name();
                }
                case 1109266867: {
                    return this.get_data();
                }
                default: {
                    return base.__hx_invokeField(@field, hash, dynargs);
                }
            }
            return null;
        }

        /// <summary>
        /// Adds this class's field names ahead of the base class's names.
        /// </summary>
        public override  void __hx_getFields(Array<object> baseArr) {
            {
                baseArr.push("amount");
                baseArr.push("name");
                baseArr.push("data");
                baseArr.push("values");
                base.__hx_getFields(baseArr);
            }
        }

    }
}
