/*
 * Keeps a list of ProductParams records serialized as one pipe-joined string such as
 * "wood;5;GRIND|stone;3;GRIND". The constructor splits that string on "|" and parses each piece
 * with ProductParams.parse through the small function class at the end of the file, and get_data
 * joins the records back. Because addProduct merges records by name, a caller can load a stored
 * string, add to it and write get_data back, keeping one aggregated record per name.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.modules {
    public class ProductsCollectionParams : haxe.lang.HxObject {
        public ProductsCollectionParams(haxe.lang.EmptyObject empty) {
        }


        public ProductsCollectionParams(string data)
        {
            ProductsCollectionParams.__hx_ctor_rambo_modules_ProductsCollectionParams(this, data);
        }

        /// <summary>
        /// A null or empty string yields an empty list, so the first add on missing data starts
        /// fresh instead of parsing a blank record.
        /// </summary>
        protected static void __hx_ctor_rambo_modules_ProductsCollectionParams(ProductsCollectionParams __hx_this, string data)
        {
            if (( (( data == default(string) )) || (data == "") )) {
                __hx_this.products = new Array<object>(new object[]{});
            }
            else {
                // map turns each "|"-separated piece into a ProductParams. The mapping function is
                // created on first use and kept in a static field for reuse.
                __hx_this.products = haxe.lang.StringExt.split(data, "|").map(ProductsCollectionParams___hx_ctor_rambo_modules_ProductsCollectionParams_144__Fun.__hx_current ?? (ProductsCollectionParams___hx_ctor_rambo_modules_ProductsCollectionParams_144__Fun.__hx_current = new ProductsCollectionParams___hx_ctor_rambo_modules_ProductsCollectionParams_144__Fun())) ;
            }
        }


        /// <summary>
        /// Elements must be ProductParams instances, because addProduct casts every entry it scans.
        /// </summary>
        public Array<object> products;

        /// <summary>
        /// Each element is joined through its string form, which for ProductParams is its own
        /// ";"-joined data.
        /// </summary>
        public virtual string get_data(){
            return products.join("|");
        }

        /// <summary>
        /// Scans in order and merges into the first entry whose name matches by adding the new
        /// amount, then returns; a new name is appended at the end. Only the name is compared, so a
        /// different type or tag on the incoming record is dropped. For example, "wood;5;GRIND"
        /// plus wood 2 becomes "wood;7;GRIND".
        /// </summary>
        public virtual void addProduct(ProductParams product){
            int i = 0;
            while(i < this.products.length){
                ProductParams p = (ProductParams)this.products[i];
                // i is advanced before the name check, but p is already captured, so the merge
                // still hits the right record.
                i++;

                if(p.get_name() == product.get_name()){
                    p.increaseAmount(Runtime.toInt(product.get_amount()));
                    return;
                }
            }
            this.products.push(product);
        }

        public virtual string toString(){
            return get_data();
        }
        public override string ToString() { return this.toString(); }
        /// <summary>
        /// Only the products list can be written by hash.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 1307662948: {
                    this.products = ((Array<object>)(value) );
                    return value;
                }
                default: {
                    return base.__hx_setField(@field, hash, value, handleProperties);
                }
            }
        }

        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 946786476: {
                    return (Closure) (new Closure(this, "toString", 946786476) );
                }
                case 1502223118: {
                    return (Closure) (new Closure(this, "addProduct", 1502223118) );
                }
                case 1109266867: {
                    return (Closure) (new Closure(this, "get_data", 1109266867) );
                }
                case 1113806378: {
                    return this.get_data();
                }
                case 1307662948: {
                    return ((Array<object>) (this.products) );
                }
                default: {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
            }
        }

        /// <summary>
        /// addProduct returns nothing, so its case breaks out and null is returned.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
            switch (hash) {
                case 946786476: {
                    return this.toString();
                }
                case 1502223118: {
                    this.addProduct(((ProductParams) (dynargs[0]) ));
                    break;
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

        public override void __hx_getFields(Array<object> baseArr) {
            {
                baseArr.push("data");
                baseArr.push("products");
                base.__hx_getFields(baseArr);
            }
        }

    }

    /// <summary>
    /// Single-argument function used by the constructor's map call; __hx_current holds the shared
    /// instance.
    /// </summary>
    public class ProductsCollectionParams___hx_ctor_rambo_modules_ProductsCollectionParams_144__Fun : Function{
        public static ProductsCollectionParams___hx_ctor_rambo_modules_ProductsCollectionParams_144__Fun __hx_current;
        public ProductsCollectionParams___hx_ctor_rambo_modules_ProductsCollectionParams_144__Fun() : base(1, 0){
        }
        

        /// <summary>
        /// When the dynamic argument is Runtime.undefined, the value came through the numeric slot
        /// and that number is turned into a string instead. Either way, the text is parsed as one
        /// product.
        /// </summary>
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            {
                string p = ((string) (Runtime.undefined == __fn_dyn1 ? Runtime.toString((object)__fn_float1) : Runtime.toString(__fn_dyn1)) );
                ProductParams p1 = ((ProductParams)(ProductParams.parse(((string) (p) ))) );
                return p1;
            }
        }

    }
}
