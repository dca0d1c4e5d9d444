/*
 * Keeps a hero record as typed fields copied from a dynamic object and updates them afterwards
 * through path-based change dispatch. The constructor reads each field once, checking presence
 * first for the optional ones. Dispatch pops one path segment and then either replaces the
 * matching field and raises its change event, or hands the rest of the path to the nested
 * dictionary or vector. Small function classes supply the key and value converters that the
 * dictionaries need, and each caches one instance of itself in a static slot the first time it is
 * used. The BattleReport function classes assemble string-keyed, int-valued dictionaries from
 * converters of the same kind.
 */
namespace lanvetor.rambo.battleReport {
    /// <summary>
    /// Passes a string through unchanged after the dynamic argument has been turned into text, so
    /// it can serve as the key converter for a string-keyed dictionary.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_8 : haxe.lang.Function {
        /// <summary>
        /// Holds the single shared instance, which stays null until a caller such as a
        /// dictionary-building function creates it and stores it here; later callers reuse that
        /// instance instead of allocating a new one.
        /// </summary>
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_8 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_8() : base(1, 0) {
        }
        
        
        /// <summary>
        /// The argument reaches this method in one of two slots. When the object slot holds the
        /// runtime's undefined marker, the value was passed as a raw double, which is boxed and
        /// used instead. Either way the result is converted to a string before Delegate sees it.
        /// </summary>
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k);
        }
        
        
        public string Delegate(string k) {
            return k;
        }
        
    }
    /// <summary>
    /// Converts a dynamic value to an int. The shared-instance field, constructor and invoke
    /// override follow the same pattern as the identity class above, but this class returns a
    /// number rather than an object.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_7 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_7 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_7() : base(1, 1) {
        }
        
        
        /// <summary>
        /// Uses the same undefined-marker check as the string variant to choose the argument slot,
        /// then widens the int from Delegate back to double to fit this double-returning invoke.
        /// Every int fits a double exactly, so nothing is lost in that step.
        /// </summary>
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v)) );
        }
        
        
        public int Delegate(object v) {
            return haxe.lang.Runtime.toInt(v);
        }
        
    }
    /// <summary>
    /// Another string identity converter, identical in behavior to the one above; it is cached in
    /// its own static slot.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_6 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_6 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_6() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k1);
        }
        
        
        public string Delegate(string k1) {
            return k1;
        }
        
    }
    /// <summary>
    /// String identity converter that the dictionary-building function in this group uses as its
    /// key function.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_5 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_5() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k2);
        }
        
        
        public string Delegate(string k2) {
            return k2;
        }
        
    }
    /// <summary>
    /// Int converter that the dictionary-building function in this group uses as its value
    /// function.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_4 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_4() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v2 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v2)) );
        }
        
        
        public int Delegate(object v2) {
            return haxe.lang.Runtime.toInt(v2);
        }
        
    }
    /// <summary>
    /// Turns one raw value into a dictionary whose keys are strings and whose values are ints,
    /// using the two converters from this group.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_3 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_3 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_3() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            object v1 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return this.Delegate(v1);
        }
        
        
        /// <summary>
        /// Gets the key and value converters from their shared instances, creating each one only if
        /// its static slot is still empty. It then wraps each converter's Delegate method in a
        /// typed Func and passes both Funcs to the dictionary, together with the raw value to read
        /// from. No new converter objects are made after the first call.
        /// </summary>
        public lanvetor.DispatchingDictionary<string, int, System.Nullable<int>> Delegate(object v1) {
            lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5 tmp;
            // If a caller has already set the shared instance, it is reused; otherwise it is
            // created and stored on the next lines.
            if (lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5.__hx_current != null) {
                tmp = ((lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5) (lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5.__hx_current) );
            }
            else {
                lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5.__hx_current = ((lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5) (new lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5()) );
                tmp = ((lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5) (lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_5.__hx_current) );
            }
            System.Func<string, string> tmp1 = new System.Func<string, string>(tmp.Delegate);
            lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4 tmp2;
            if (lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4.__hx_current != null) {
                tmp2 = ((lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4) (lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4.__hx_current) );
            }
            else {
                lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4.__hx_current = ((lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4) (new lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4()) );
                tmp2 = ((lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4) (lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_4.__hx_current) );
            }
            // The arguments are the key converter first, then the value converter, then the raw
            // source object, which is passed through unchanged.
            return new lanvetor.DispatchingDictionary<string, int, System.Nullable<int>>(tmp1, new System.Func<object, int>(tmp2.Delegate), v1);
        }
        
    }
    /// <summary>
    /// String identity converter in the same pattern as the others in this group.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_2 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_2 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_2() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k3 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k3);
        }
        
        
        public string Delegate(string k3) {
            return k3;
        }
        
    }
    /// <summary>
    /// Int converter in the same pattern as the others in this group; it returns through the
    /// double-valued invoke.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_1 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_1 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_1() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v3 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v3)) );
        }
        
        
        public int Delegate(object v3) {
            return haxe.lang.Runtime.toInt(v3);
        }
        
    }
    /// <summary>
    /// String identity converter with its own static shared instance.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun_0 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun_0 __hx_current;
        
        public BattleReport_Dispatch_711__Fun_0() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k4 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k4);
        }
        
        
        public string Delegate(string k4) {
            return k4;
        }
        
    }
    /// <summary>
    /// Int converter with its own static shared instance; its body matches the other int
    /// converters.
    /// </summary>
    public class BattleReport_Dispatch_711__Fun : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_Dispatch_711__Fun __hx_current;
        
        public BattleReport_Dispatch_711__Fun() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v4 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v4)) );
        }
        
        
        public int Delegate(object v4) {
            return haxe.lang.Runtime.toInt(v4);
        }
        
    }
    /// <summary>
    /// The classes in this second group match the group above one for one: identity converters for
    /// keys, toInt converters for values, and a builder that combines them. Each keeps its own
    /// static shared instance, separate from the first group's.
    /// </summary>
    public class BattleReport_new_711__Fun_8 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_8 __hx_current;
        
        public BattleReport_new_711__Fun_8() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k);
        }
        
        
        public string Delegate(string k) {
            return k;
        }
        
    }
    public class BattleReport_new_711__Fun_7 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_7 __hx_current;
        
        public BattleReport_new_711__Fun_7() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v)) );
        }
        
        
        public int Delegate(object v) {
            return haxe.lang.Runtime.toInt(v);
        }
        
    }
    public class BattleReport_new_711__Fun_6 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_6 __hx_current;
        
        public BattleReport_new_711__Fun_6() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k1 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k1);
        }
        
        
        public string Delegate(string k1) {
            return k1;
        }
        
    }
    public class BattleReport_new_711__Fun_5 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5 __hx_current;
        
        public BattleReport_new_711__Fun_5() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k2 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k2);
        }
        
        
        public string Delegate(string k2) {
            return k2;
        }
        
    }
    public class BattleReport_new_711__Fun_4 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4 __hx_current;
        
        public BattleReport_new_711__Fun_4() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v2 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v2)) );
        }
        
        
        public int Delegate(object v2) {
            return haxe.lang.Runtime.toInt(v2);
        }
        
    }
    /// <summary>
    /// Builds the same string-to-int dictionary as the first group's builder, but draws its
    /// converters from this group's shared instances.
    /// </summary>
    public class BattleReport_new_711__Fun_3 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_3 __hx_current;
        
        public BattleReport_new_711__Fun_3() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            object v1 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return this.Delegate(v1);
        }
        
        
        /// <summary>
        /// Reuses or lazily creates this group's key and value converters, then constructs the
        /// dictionary around the raw value.
        /// </summary>
        public lanvetor.DispatchingDictionary<string, int, System.Nullable<int>> Delegate(object v1) {
            lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5 tmp;
            if (lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5.__hx_current != null) {
                tmp = ((lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5) (lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5.__hx_current) );
            }
            else {
                lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5.__hx_current = ((lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5) (new lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5()) );
                tmp = ((lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5) (lanvetor.rambo.battleReport.BattleReport_new_711__Fun_5.__hx_current) );
            }
            System.Func<string, string> tmp1 = new System.Func<string, string>(tmp.Delegate);
            lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4 tmp2;
            if (lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4.__hx_current != null) {
                tmp2 = ((lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4) (lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4.__hx_current) );
            }
            else {
                lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4.__hx_current = ((lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4) (new lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4()) );
                tmp2 = ((lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4) (lanvetor.rambo.battleReport.BattleReport_new_711__Fun_4.__hx_current) );
            }
            return new lanvetor.DispatchingDictionary<string, int, System.Nullable<int>>(tmp1, new System.Func<object, int>(tmp2.Delegate), v1);
        }
        
    }
    public class BattleReport_new_711__Fun_2 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_2 __hx_current;
        
        public BattleReport_new_711__Fun_2() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k3 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k3);
        }
        
        
        public string Delegate(string k3) {
            return k3;
        }
        
    }
    public class BattleReport_new_711__Fun_1 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_1 __hx_current;
        
        public BattleReport_new_711__Fun_1() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v3 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v3)) );
        }
        
        
        public int Delegate(object v3) {
            return haxe.lang.Runtime.toInt(v3);
        }
        
    }
    public class BattleReport_new_711__Fun_0 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun_0 __hx_current;
        
        public BattleReport_new_711__Fun_0() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            string k4 = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return this.Delegate(k4);
        }
        
        
        public string Delegate(string k4) {
            return k4;
        }
        
    }
    public class BattleReport_new_711__Fun : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.BattleReport_new_711__Fun __hx_current;
        
        public BattleReport_new_711__Fun() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v4 = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return ((double) (this.Delegate(v4)) );
        }
        
        
        public int Delegate(object v4) {
            return haxe.lang.Runtime.toInt(v4);
        }
        
    }
    /// <summary>
    /// A hero record that can be updated field by field after construction. Each field has a
    /// read-only property and a change event, and Dispatch is the only code here that replaces a
    /// field once the constructor has finished.
    /// </summary>
    public class SquadHeroReport : lanvetor.rambo.gameData.IDispatcher {
        public SquadHeroReport(object value) {
            // A field is read only when the source object has it, so optional fields that are
            // absent stay null. The ability-slot dictionary uses an int key converter, which
            // parses text keys, so a key of "2" becomes 2. Its value converter builds a
            // SlotAbilityItem from each raw entry.
            if (haxe.root.Reflect.hasField(value, "abilitySlots")) {
                this._abilitySlots = new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SlotAbilityItem, lanvetor.rambo.gameData.SlotAbilityItem>(new System.Func<string, int>(((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0.__hx_current != null) ? ((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0) (lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0.__hx_current)) : ((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0) (lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0.__hx_current = ((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0) (new lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0()))))).Delegate), new System.Func<object, lanvetor.rambo.gameData.SlotAbilityItem>(((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun.__hx_current != null) ? ((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun) (lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun.__hx_current)) : ((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun) (lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun.__hx_current = ((lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun) (new lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun()))))).Delegate), haxe.lang.Runtime.getField(value, "abilitySlots", 1537484459, true));
            }
            if (haxe.root.Reflect.hasField(value, "dead")) {
                // The raw dead data is wrapped in a Vector; when the field is absent, _dead stays
                // null.
                this._dead = new lanvetor.rambo.vector.Vector(haxe.lang.Runtime.getField(value, "dead", ((int) (1114001060) ), true));
            }
            // defId, fusionCounter and level are read with no presence check, so the source object
            // is expected to carry all three.
            this._defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defId", ((int) (1461859584) ), true));
            if (haxe.root.Reflect.hasField(value, "expertiseLevel")) {
                // expertiseLevel stays null when absent, which keeps it distinct from an explicit
                // level of 0.
                this._expertiseLevel = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "expertiseLevel", ((int) (1578832691) ), true))) );
            }
            // The number is read as a double and cast to int, which truncates toward zero: 7.9
            // becomes 7 and -1.5 becomes -1.
            this._fusionCounter = ((int) (haxe.lang.Runtime.getField_f(value, "fusionCounter", ((int) (245947224) ), true)) );
            this._level = ((int) (haxe.lang.Runtime.getField_f(value, "level", ((int) (1919096196) ), true)) );
            if (haxe.root.Reflect.hasField(value, "rareSkillId")) {
                this._rareSkillId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "rareSkillId", ((int) (1075329738) ), true));
            }
            if (haxe.root.Reflect.hasField(value, "skillSlots")) {
                // Builds an array of the same length and fills it from the last index down. The
                // post-decrement runs the body with indices 2, 1 and 0 for a length of 3, and does
                // not run it at all for an empty array.
                haxe.root.Array _g1 = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "skillSlots", ((int) (1302228324) ), true)) );
                int _g = _g1.length;
                this._skillSlots = new lanvetor.rambo.defData.SlotSkillItem[_g];
                while (_g-- > 0) {
                    this._skillSlots[_g] = new lanvetor.rambo.defData.SlotSkillItem(_g1.__get(_g));
                }
            }
        }
        
        /// <summary>
        /// Null means the source had no skillSlots field, or a later dispatch set it to null.
        /// </summary>
        protected lanvetor.rambo.defData.SlotSkillItem[] _skillSlots;
        
        protected string _rareSkillId;
        
        protected int _level;
        
        protected int _fusionCounter;
        
        /// <summary>
        /// Nullable so that an absent expertise level can be told apart from a value of 0.
        /// </summary>
        protected int? _expertiseLevel;
        
        protected string _defId;
        
        /// <summary>
        /// Null when the dead field is absent. Dispatch forwards deeper paths into this object, so
        /// it must be set before such a path arrives.
        /// </summary>
        protected lanvetor.rambo.vector.Vector _dead;
        
        /// <summary>
        /// Keys are ints parsed from text keys. Dispatch forwards deeper paths into this
        /// dictionary, so it must not be null when that happens.
        /// </summary>
        protected lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SlotAbilityItem, lanvetor.rambo.gameData.SlotAbilityItem> _abilitySlots;
        
        /// <summary>
        /// The protected accessors below return the backing fields directly, and the public
        /// properties read the fields through them.
        /// </summary>
        protected lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SlotAbilityItem, lanvetor.rambo.gameData.SlotAbilityItem> _get_abilitySlots() {
            return this._abilitySlots;
        }
        
        
        protected lanvetor.rambo.vector.Vector _get_dead() {
            return this._dead;
        }
        
        
        protected string _get_defId() {
            return this._defId;
        }
        
        
        protected int? _get_expertiseLevel() {
            return this._expertiseLevel;
        }
        
        
        protected int _get_fusionCounter() {
            return this._fusionCounter;
        }
        
        
        protected int _get_level() {
            return this._level;
        }
        
        
        protected string _get_rareSkillId() {
            return this._rareSkillId;
        }
        
        
        protected lanvetor.rambo.defData.SlotSkillItem[] _get_skillSlots() {
            return this._skillSlots;
        }
        
        
        /// <summary>
        /// Applies one change that is addressed by a path. The top of the stack is the segment for
        /// this object, and any segments below it address data nested inside that field. Returns
        /// false, with the stack unchanged, when the segment names no field here; returns true
        /// otherwise.
        /// </summary>
        public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value) {
            string _g = path.Pop();
            // After the pop, this is true while more segments remain. True therefore means the
            // change belongs deeper down, and false means the named field itself is replaced.
            bool isFinal = path.Count > 0;
            switch (_g) {
                case "abilitySlots":
                    if (!(isFinal)) {
                        // Replaces the whole dictionary with one built over the new raw value,
                        // using the dispatch-side converters. A null value clears the field
                        // instead of building an empty dictionary.
                        this._abilitySlots = ((value == null) ? (null) : (new lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SlotAbilityItem, lanvetor.rambo.gameData.SlotAbilityItem>(new System.Func<string, int>(((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0.__hx_current != null) ? ((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0) (lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0.__hx_current)) : ((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0) (lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0.__hx_current = ((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0) (new lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0()))))).Delegate), new System.Func<object, lanvetor.rambo.gameData.SlotAbilityItem>(((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun.__hx_current != null) ? ((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun) (lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun.__hx_current)) : ((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun) (lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun.__hx_current = ((lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun) (new lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun()))))).Delegate), value)));
                        // The event fires after the assignment, so a handler that reads
                        // abilitySlots already sees the new dictionary.
                        if ((this.abilitySlotsChanged != null)) {
                            this.abilitySlotsChanged(this._abilitySlots);
                        }
                    }
                    
                    else {
                        // Hands the remaining path to the nested dictionary. No
                        // abilitySlotsChanged event fires here, and this method still returns true
                        // whatever the nested call returns. For example, with "abilitySlots" over
                        // "3", the segment "3" is left for the dictionary to handle.
                        this.abilitySlots.Dispatch(path, value);
                    }
                    
                    break;
                
                case "dead":
                    if (!(isFinal)) {
                        // A null value clears the field; any other value is wrapped in a new
                        // Vector.
                        this._dead = ((value == null) ? (null) : (new lanvetor.rambo.vector.Vector(value)));
                        if ((this.deadChanged != null)) {
                            this.deadChanged(this._dead);
                        }
                    }
                    
                    else {
                        // Forwards deeper paths into the existing Vector, which must not be null;
                        // deadChanged is not raised for such nested changes.
                        this.dead.Dispatch(path, value);
                    }
                    
                    break;
                
                case "defId":
                    if (!(isFinal)) {
                        // Unlike rareSkillId, the value is converted to text with no separate null
                        // branch.
                        this._defId = haxe.lang.Runtime.toString(value);
                        if ((this.defIdChanged != null)) {
                            this.defIdChanged(this._defId);
                        }
                    }
                    
                    else {
                        // Scalar fields have nothing nested inside them, so a longer path ending
                        // here is rejected with an exception.
                        throw new System.Exception("Invalid change dispatch: defId");
                    }
                    
                    break;
                
                case "expertiseLevel":
                    if (!(isFinal)) {
                        // A null value gives an empty int? rather than 0, matching the way the
                        // constructor treats a missing field.
                        this._expertiseLevel = ((value == null) ? (default(int?)) : (haxe.lang.Runtime.toInt(value)));
                        if ((this.expertiseLevelChanged != null)) {
                            this.expertiseLevelChanged(this._expertiseLevel);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: expertiseLevel");
                    }
                    
                    break;
                
                case "fusionCounter":
                    if (!(isFinal)) {
                        // Converted with toInt; the field is a plain int, so it has no null state.
                        this._fusionCounter = haxe.lang.Runtime.toInt(value);
                        if ((this.fusionCounterChanged != null)) {
                            this.fusionCounterChanged(this._fusionCounter);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: fusionCounter");
                    }
                    
                    break;
                
                case "level":
                    if (!(isFinal)) {
                        this._level = haxe.lang.Runtime.toInt(value);
                        if ((this.levelChanged != null)) {
                            this.levelChanged(this._level);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: level");
                    }
                    
                    break;
                
                case "rareSkillId":
                    if (!(isFinal)) {
                        // Null is kept as null, and any other value is converted to a string.
                        this._rareSkillId = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
                        if ((this.rareSkillIdChanged != null)) {
                            this.rareSkillIdChanged(this._rareSkillId);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: rareSkillId");
                    }
                    
                    break;
                
                case "skillSlots":
                    if (!(isFinal)) {
                        // Starts out null so that a null value leaves the field cleared.
                        lanvetor.rambo.defData.SlotSkillItem[] _g1 = ((lanvetor.rambo.defData.SlotSkillItem[]) (null) );
                        if ((value == null)) {
                            _g1 = null;
                        }
                        
                        else {
                            haxe.root.Array _g11 = ((haxe.root.Array) (value) );
                            int _g2 = _g11.length;
                            lanvetor.rambo.defData.SlotSkillItem[] _g3 = new lanvetor.rambo.defData.SlotSkillItem[_g2];
                            // Fills the new array back to front, the same way the constructor
                            // does, so the element order matches the source.
                            while (_g2-- > 0) {
                                _g3[_g2] = new lanvetor.rambo.defData.SlotSkillItem(_g11.__get(_g2));
                            }
                            
                            _g1 = _g3;
                        }
                        
                        // The field is given a new array and the old array is left untouched, so
                        // code still holding the previous array keeps its old contents.
                        this._skillSlots = _g1;
                        if ((this.skillSlotsChanged != null)) {
                            this.skillSlotsChanged(this._skillSlots);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: skillSlots");
                    }
                    
                    break;
                
                default:
                    // Pushes the popped segment back so the caller gets the stack as it was and
                    // can offer the path to another handler.
                    path.Push(_g);
                    return false;
                
            }
            
            // Reached only after a known field has been handled, whether it was replaced or
            // forwarded.
            return true;
        }
        
        /// <summary>
        /// The events below are raised only when Dispatch replaces the field itself, never for
        /// changes forwarded into a nested object. Each one receives the new field value, which may
        /// be null.
        /// </summary>
        public event System.Action<lanvetor.rambo.defData.SlotSkillItem[]> skillSlotsChanged;
        
        public event System.Action<string> rareSkillIdChanged;
        
        public event System.Action<int> levelChanged;
        
        public event System.Action<int> fusionCounterChanged;
        
        public event System.Action<int?> expertiseLevelChanged;
        
        public event System.Action<string> defIdChanged;
        
        public event System.Action<lanvetor.rambo.vector.Vector> deadChanged;
        
        public event System.Action<lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SlotAbilityItem, lanvetor.rambo.gameData.SlotAbilityItem>> abilitySlotsChanged;
        
        /// <summary>
        /// The properties below are read-only; the backing fields change only through Dispatch.
        /// </summary>
        public lanvetor.rambo.defData.SlotSkillItem[] skillSlots {
            get {
                return this._get_skillSlots();
            }
        }
        
        
        public string rareSkillId {
            get {
                return this._get_rareSkillId();
            }
        }
        
        
        public int level {
            get {
                return this._get_level();
            }
        }
        
        
        public int fusionCounter {
            get {
                return this._get_fusionCounter();
            }
        }
        
        
        public int? expertiseLevel {
            get {
                return this._get_expertiseLevel();
            }
        }
        
        
        public string defId {
            get {
                return this._get_defId();
            }
        }
        
        
        public lanvetor.rambo.vector.Vector dead {
            get {
                return this._get_dead();
            }
        }
        
        
        public lanvetor.DispatchingDictionary<int, lanvetor.rambo.gameData.SlotAbilityItem, lanvetor.rambo.gameData.SlotAbilityItem> abilitySlots {
            get {
                return this._get_abilitySlots();
            }
        }
        
    }
    /// <summary>
    /// Converts a text key to an int for dictionaries that Dispatch creates.
    /// </summary>
    public class SquadHeroReport_Dispatch_711__Fun_0 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun_0 __hx_current;
        
        public SquadHeroReport_Dispatch_711__Fun_0() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            string k = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return ((double) (this.Delegate(k)) );
        }
        
        
        /// <summary>
        /// Parses the key text as an integer and then normalizes the result to int, so "12" becomes
        /// 12.
        /// </summary>
        public int Delegate(string k) {
            return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k));
        }
        
    }
    /// <summary>
    /// Builds a SlotAbilityItem from each raw value for dictionaries that Dispatch creates.
    /// </summary>
    public class SquadHeroReport_Dispatch_711__Fun : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.SquadHeroReport_Dispatch_711__Fun __hx_current;
        
        public SquadHeroReport_Dispatch_711__Fun() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return this.Delegate(v);
        }
        
        
        public lanvetor.rambo.gameData.SlotAbilityItem Delegate(object v) {
            return new lanvetor.rambo.gameData.SlotAbilityItem(v);
        }
        
    }
    /// <summary>
    /// The constructor's text-to-int key converter; it behaves the same as the dispatch-side
    /// converter but keeps its own shared instance.
    /// </summary>
    public class SquadHeroReport_new_711__Fun_0 : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun_0 __hx_current;
        
        public SquadHeroReport_new_711__Fun_0() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            string k = haxe.lang.Runtime.toString(haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1);
            return ((double) (this.Delegate(k)) );
        }
        
        
        public int Delegate(string k) {
            return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k));
        }
        
    }
    /// <summary>
    /// The constructor's value converter, which builds a SlotAbilityItem from each raw entry.
    /// </summary>
    public class SquadHeroReport_new_711__Fun : haxe.lang.Function {
        public static lanvetor.rambo.battleReport.SquadHeroReport_new_711__Fun __hx_current;
        
        public SquadHeroReport_new_711__Fun() : base(1, 0) {
        }
        
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (haxe.lang.Runtime.undefined == __fn_dyn1 ? (object) (__fn_float1) : __fn_dyn1) );
            return this.Delegate(v);
        }
        
        
        public lanvetor.rambo.gameData.SlotAbilityItem Delegate(object v) {
            return new lanvetor.rambo.gameData.SlotAbilityItem(v);
        }
        
    }
}
