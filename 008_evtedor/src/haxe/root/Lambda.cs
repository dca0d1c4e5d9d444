/*
 * Helpers that walk any value exposing iterator, hasNext and next, using dynamic runtime calls.
 * array copies the elements into an Array, map collects f applied to each element into a List, and
 * find returns the first element that f accepts.
 */
namespace haxe.root {
    public class Lambda : global::haxe.lang.HxObject {
        
        public Lambda(global::haxe.lang.EmptyObject empty) {
        }
        
        public Lambda() {
            unchecked {
                global::haxe.root.Lambda.__hx_ctor__Lambda(this);
            }
        }
        
        
        protected static void __hx_ctor__Lambda(global::haxe.root.Lambda __hx_this) {
        }
        
        
        /// <summary>
        /// Elements are pushed in iteration order; an empty iterator yields an empty Array.
        /// </summary>
        public static global::haxe.root.Array array(object it) {
            unchecked {
                global::haxe.root.Array a = new global::haxe.root.Array();
                object i_ = global::haxe.lang.Runtime.callField(it, "iterator", 328878574, default(object[]));
                while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(i_, "hasNext", 407283053, default(object[])))) {
                    a.push(global::haxe.lang.Runtime.callField(i_, "next", 1224901875, default(object[])));
                }
                
                return a;
            }
        }
        
        
        /// <summary>
        /// Results keep iteration order; f is called once per element through the one-argument
        /// invoke.
        /// </summary>
        public static global::haxe.ds.List map(object it, global::haxe.lang.Function f) {
            unchecked {
                global::haxe.ds.List l = new global::haxe.ds.List();
                object i_ = global::haxe.lang.Runtime.callField(it, "iterator", 328878574, default(object[]));
                while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(i_, "hasNext", 407283053, default(object[])))) {
                    l.@add(f.__hx_invoke1_o(((double) (0) ), global::haxe.lang.Runtime.callField(i_, "next", 1224901875, default(object[]))));
                }
                
                return l;
            }
        }
        
        
        /// <summary>
        /// Stops at the first element whose f result converts to true, so later elements are not
        /// visited. Returns null when nothing matches, which looks the same as a matching null
        /// element.
        /// </summary>
        public static object find(object it, global::haxe.lang.Function f) {
            unchecked {
                object i_ = global::haxe.lang.Runtime.callField(it, "iterator", 328878574, default(object[]));
                while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(i_, "hasNext", 407283053, default(object[])))) {
                    object x = global::haxe.lang.Runtime.callField(i_, "next", 1224901875, default(object[]));
                    {
                        if (global::haxe.lang.Runtime.toBool(f.__hx_invoke1_o(((double) (0) ), x))) {
                            return ((object) (x) );
                        }
                        
                    }
                    
                }
                
                return default(object);
            }
        }
        
    }
}
