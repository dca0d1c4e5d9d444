/*
 * Builds typed views of configuration data from dynamic objects. Each definition type's
 * constructor takes an untyped object, reads named fields through the haxe runtime, converts
 * numbers, strings and nested objects, and stores the results in protected fields that getter-only
 * properties expose. Arrays are copied element by element into C# arrays. Objects used as maps
 * become Dictionary instances by walking their field names, which are parsed as integers where the
 * key type is int. Nested definitions are built by calling the child type's constructor on the
 * matching sub-object, so one root constructor converts a whole tree. RestrictionsDef also has a
 * Dispatch method that applies a change addressed by a stack of field names and raises a per-field
 * event; the Function subclasses at the end supply the key and value converters it passes to
 * DispatchingDictionary for mapItems.
 */
namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Holds the exchange tiers read from the source object's tiers array; the array is filled
      /// once in the constructor and this class never reassigns it.
      /// </summary>
      public class ResourceExchange {
          public ResourceExchange( object  value ) {
            {
                // The tiers field is cast straight to a haxe Array, so a value of another type
                // throws InvalidCastException, and a null result fails with NullReferenceException
                // on the length read below.
                haxe.root.Array _g_array = ((haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "tiers", 271563025, true)));
                int _g_length = _g_array.length;
                lanvetor.rambo.defData.ResourceExchange_tiers_element[] tiersResult = new lanvetor.rambo.defData.ResourceExchange_tiers_element[_g_length];
                // Counts down: the post-decrement tests the old length and then uses the new one
                // as the index. For a length of 3 the body runs for indices 2, 1 and 0, and each
                // slot receives the element at the same position, so source order is kept. An
                // empty array yields a zero-length result and the body never runs.
                while((_g_length-- > 0)) {
                    // Each element object is converted by its own constructor, which reads tier
                    // and value from it.
                    tiersResult[_g_length] = new lanvetor.rambo.defData.ResourceExchange_tiers_element(_g_array.__get(_g_length));
                }
                // Assigned only after every element has been built, so an element constructor that
                // throws never leaves a partly filled array in _tiers.
                _tiers = tiersResult;
            }
        }
          
          
            /// <summary>
            /// Returns the stored array itself, not a copy, so a caller that writes into it changes
            /// what every later reader sees.
            /// </summary>
            public ResourceExchange_tiers_element[] tiers {
                get{ return this._get_tiers(); }
            }
            
            /// <summary>
            /// Protected and non-virtual: subclasses can call it but cannot override it, so the
            /// tiers property always reads _tiers.
            /// </summary>
            protected ResourceExchange_tiers_element[] _get_tiers() {
                return  this._tiers ;
            }
        
        
        protected ResourceExchange_tiers_element[] _tiers;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// One exchange tier entry holding two integers, tier and value, read from a single source
      /// object.
      /// </summary>
      public class ResourceExchange_tiers_element {
          public ResourceExchange_tiers_element( object  value ) {
            // getField_f yields a double, and the cast to int truncates toward zero, so 2.9
            // becomes 2 and -1.5 becomes -1. A double outside the int range does not throw in an
            // unchecked context but gives an unspecified value.
            this._tier = (int)( global::haxe.lang.Runtime.getField_f(value, "tier", 1291633954, true) );
            // Same truncating conversion for value; neither read depends on the other, so their
            // order does not matter.
            this._value = (int)( global::haxe.lang.Runtime.getField_f(value, "value", 834174833, true) );
        }
          
            public int value {
                get{ return this._get_value(); }
            }
            
            
            public int tier {
                get{ return this._get_tier(); }
            }
            
            protected int _get_tier() {
                return  this._tier ;
            }
            
            protected int _get_value() {
                return  this._value ;
            }
        
        protected int _tier;
        protected int _value;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Feature definition whose tiers are ResourceInsuranceTierDef objects; the constructor adds
      /// nothing and passes the source object to the ActivatedFeatureDef base.
      /// </summary>
      public class ResourceInsuranceDef : lanvetor.rambo.defData.ActivatedFeatureDef {
        public ResourceInsuranceDef( object  value ) : base(value) {
        }
        
        
        /// <summary>
        /// Turns the tiers array into insurance tier objects. It receives the array itself, not the
        /// enclosing object, as the direct cast to Array shows. The result is created as
        /// ResourceInsuranceTierDef[] and returned as ActivatedFeatureTierDef[] through array
        /// covariance, so storing a tier of another subtype into the returned array later throws
        /// ArrayTypeMismatchException.
        /// </summary>
        protected override ActivatedFeatureTierDef[] _init_tiers( object  value ) {
            {
                haxe.root.Array _g_array = ((haxe.root.Array)(value));
                int _g_length = _g_array.length;
                lanvetor.rambo.defData.ResourceInsuranceTierDef[] tiersResult = new lanvetor.rambo.defData.ResourceInsuranceTierDef[_g_length];
                // Same countdown fill as in ResourceExchange: indices run from length-1 down to 0,
                // and order is kept.
                while((_g_length-- > 0)) {
                    tiersResult[_g_length] = new lanvetor.rambo.defData.ResourceInsuranceTierDef(_g_array.__get(_g_length));
                }
                return tiersResult;
            }
        }
    }
}



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Insurance tier: the base tier fields plus a dailyLimit integer.
      /// </summary>
      public class ResourceInsuranceTierDef : lanvetor.rambo.defData.ActivatedFeatureTierDef {
        public ResourceInsuranceTierDef( object  value ) : base(value) {
            // The base constructor has already run on the same object; dailyLimit is then read as
            // a double and truncated to int, so 10.0 gives 10.
            this._dailyLimit = (int)( global::haxe.lang.Runtime.getField_f(value, "dailyLimit", 1957412002, true) );
        }
        
            public int dailyLimit {
                get{ return this._get_dailyLimit(); }
            }
            
            protected int _get_dailyLimit() {
                return  this._dailyLimit ;
            }
        
        protected int _dailyLimit;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Sale category that adds a list of integer budgets and a discounts map from integer keys to
      /// integer values on top of SaleCategoryDef, whose constructor runs first.
      /// </summary>
      public class ResourceSaleCategory : lanvetor.rambo.defData.SaleCategoryDef {
          public ResourceSaleCategory( object  value ) : base(value) {
            {
                // budgets must be an array; each element is converted with Runtime.toInt instead
                // of a cast and stored at the same index.
                haxe.root.Array _g_array = ((haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "budgets", 191673038, true)));
                int _g_length = _g_array.length;
                int[] budgetsResult = new int[_g_length];
                while((_g_length-- > 0)) {
                    budgetsResult[_g_length] = global::haxe.lang.Runtime.toInt( _g_array.__get(_g_length) );
                }
                // Assigned only after every element has been converted.
                _budgets = budgetsResult;
            }
            {
                // discounts is an object used as a map: its field names become the keys, parsed as
                // integers. For example, an object with fields "10" and "25" holding 5 and 15
                // gives the dictionary {10: 5, 25: 15}.
                object _g = global::haxe.lang.Runtime.getField(value, "discounts", 1453005970, true);
                System.Collections.Generic.Dictionary<int, int> dictResult = new System.Collections.Generic.Dictionary<int, int>();
                {
                    int _g1 = 0;
                    // Reflect.fields lists the object's field names, and the loop walks them in
                    // the order returned; that order decides which entry triggers the duplicate
                    // error described below.
                    haxe.root.Array _g2 = global::haxe.root.Reflect.fields(_g);
                    while((_g1 < _g2.length)) {
                        string _g_key = global::haxe.lang.Runtime.toString(_g2.__get(_g1));
                        ++_g1;
                        // Keys go through Std.parseInt, so the names "7" and "07" both become 7,
                        // and the second Add throws ArgumentException for the duplicate key. That
                        // exception stops the whole constructor.
                        dictResult.Add(global::haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(_g_key)), global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_g, _g_key)));
                    }
                }
                // Always a new dictionary, so discounts is never null once construction succeeds,
                // even when the source object has no fields.
                _discounts = dictResult;
            }
        }
          
          
            /// <summary>
            /// Returned by reference, so callers share the same dictionary instance with this
            /// object.
            /// </summary>
            public System.Collections.Generic.Dictionary<int, int> discounts {
                get{ return this._get_discounts(); }
            }
            
            
            public int[] budgets {
                get{ return this._get_budgets(); }
            }
            
            protected int[] _get_budgets() {
                return  this._budgets ;
            }
            
            protected System.Collections.Generic.Dictionary<int, int> _get_discounts() {
                return  this._discounts ;
            }
        
        
        protected int[] _budgets;
        /// <summary>
        /// Both collections are set once in the constructor and are handed out by reference by the
        /// getters above.
        /// </summary>
        protected System.Collections.Generic.Dictionary<int, int> _discounts;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Top-level configuration for resource sales, converted field by field from one source
      /// object: durations, a flag, cooldowns, per-resource entries, rounding and category tables,
      /// triggered offers and an optional restriction.
      /// </summary>
      public class ResourceSalesDef {
          public ResourceSalesDef( object  value ) {
            {
                haxe.root.Array _g_array = ((haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "durations", 1740593823, true)));
                int _g_length = _g_array.length;
                double[] durationsResult = new double[_g_length];
                while((_g_length-- > 0)) {
                    durationsResult[_g_length] = global::haxe.lang.Runtime.toDouble( _g_array.__get(_g_length) );
                }
                _durations = durationsResult;
            }
            // enabled goes through Runtime.toBool, unlike the numeric fields, which use getField_f
            // directly.
            this._enabled = global::haxe.lang.Runtime.toBool( global::haxe.lang.Runtime.getField(value, "enabled", 2117141633, true) );
            // Truncated to int like the other integer fields: a source value of 3.0 gives 3, and
            // 3.7 also gives 3.
            this._forceShowAtSession = (int)( global::haxe.lang.Runtime.getField_f(value, "forceShowAtSession", 737691899, true) );
            // Both cooldowns keep the double from getField_f with no further conversion, so
            // fractional values survive.
            this._longCooldown = global::haxe.lang.Runtime.getField_f(value, "longCooldown", 1873250631, true);
            {
                // resources is a two-level map: the outer field names stay string keys, and each
                // inner object's field names are parsed as integers. A source of {"k": {"1": e1,
                // "2": e2}} gives resources["k"][1] and resources["k"][2], each a
                // ResourceSalesDef_resources_value_value built from e1 or e2.
                object _g = global::haxe.lang.Runtime.getField(value, "resources", 967890917, true);
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value>> dictResult = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value>>();
                {
                    int _g1 = 0;
                    haxe.root.Array _g2 = global::haxe.root.Reflect.fields(_g);
                    while((_g1 < _g2.length)) {
                        string _g_key = global::haxe.lang.Runtime.toString(_g2.__get(_g1));
                        ++_g1;
                        object _value = global::haxe.root.Reflect.field(_g, _g_key);
                        // A fresh inner dictionary is made for every outer key, so no two outer
                        // keys share an inner map.
                        System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value> _g3 = new System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value>();
                        {
                            int _g11 = 0;
                            haxe.root.Array _g21 = global::haxe.root.Reflect.fields(_value);
                            while((_g11 < _g21.length)) {
                                string _g_key1 = global::haxe.lang.Runtime.toString(_g21.__get(_g11));
                                ++_g11;
                                // Inner keys collide after parsing in the same way as discount
                                // keys, and a collision throws ArgumentException from Add,
                                // stopping the whole constructor.
                                _g3.Add(global::haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(_g_key1)), new lanvetor.rambo.defData.ResourceSalesDef_resources_value_value(global::haxe.root.Reflect.field(_value, _g_key1)));
                            }
                        }
                        // Outer keys are stored as the field names without any parsing.
                        dictResult.Add(_g_key, _g3);
                    }
                }
                _resources = dictResult;
            }
            // restriction is optional: when the source lacks the field, _restriction stays null.
            // When present, it is built through ChildClassFactory.create by type name and then
            // cast, so a result of another type throws InvalidCastException.
            if (global::haxe.root.Reflect.hasField(value, "restriction")) {
                this._restriction = ((global::lanvetor.rambo.defData.RestrictionsDef)(ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
            }
            {
                // roundUp uses the same int-keyed map conversion as discounts: field names are
                // parsed to int keys and field values are converted with Runtime.toInt.
                object _g = global::haxe.lang.Runtime.getField(value, "roundUp", 219116105, true);
                System.Collections.Generic.Dictionary<int, int> dictResult = new System.Collections.Generic.Dictionary<int, int>();
                {
                    int _g1 = 0;
                    haxe.root.Array _g2 = global::haxe.root.Reflect.fields(_g);
                    while((_g1 < _g2.length)) {
                        string _g_key = global::haxe.lang.Runtime.toString(_g2.__get(_g1));
                        ++_g1;
                        dictResult.Add(global::haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(_g_key)), global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_g, _g_key)));
                    }
                }
                _roundUp = dictResult;
            }
            {
                // Each settings element becomes a ResourceSaleCategory, whose constructor runs the
                // SaleCategoryDef base and then reads budgets and discounts.
                haxe.root.Array _g_array = ((haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "settings", 188579043, true)));
                int _g_length = _g_array.length;
                lanvetor.rambo.defData.ResourceSaleCategory[] settingsResult = new lanvetor.rambo.defData.ResourceSaleCategory[_g_length];
                while((_g_length-- > 0)) {
                    settingsResult[_g_length] = new lanvetor.rambo.defData.ResourceSaleCategory(_g_array.__get(_g_length));
                }
                _settings = settingsResult;
            }
            this._shortCooldown = global::haxe.lang.Runtime.getField_f(value, "shortCooldown", 1972267079, true);
            {
                // triggeredOffers elements are passed one by one to the
                // TriggeredResourceSaleSettings constructor, again filled from the last index down
                // with order kept.
                haxe.root.Array _g_array = ((haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "triggeredOffers", 1302212174, true)));
                int _g_length = _g_array.length;
                lanvetor.rambo.defData.TriggeredResourceSaleSettings[] triggeredOffersResult = new lanvetor.rambo.defData.TriggeredResourceSaleSettings[_g_length];
                while((_g_length-- > 0)) {
                    triggeredOffersResult[_g_length] = new lanvetor.rambo.defData.TriggeredResourceSaleSettings(_g_array.__get(_g_length));
                }
                _triggeredOffers = triggeredOffersResult;
            }
        }
          
          
            public lanvetor.rambo.defData.TriggeredResourceSaleSettings[] triggeredOffers {
                get{ return this._get_triggeredOffers(); }
            }
            
            
            public double shortCooldown {
                get{ return this._get_shortCooldown(); }
            }
            
            
            public lanvetor.rambo.defData.ResourceSaleCategory[] settings {
                get{ return this._get_settings(); }
            }
            
            
            public System.Collections.Generic.Dictionary<int, int> roundUp {
                get{ return this._get_roundUp(); }
            }
            
            
            /// <summary>
            /// Null when the source had no restriction field. The other reference-typed properties
            /// here are non-null once the constructor has finished.
            /// </summary>
            public lanvetor.rambo.defData.RestrictionsDef restriction {
                get{ return this._get_restriction(); }
            }
            
            
            /// <summary>
            /// Read-only only at the property level: the returned outer and inner dictionaries are
            /// the stored instances and can be modified by the caller.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value>> resources {
                get{ return this._get_resources(); }
            }
            
            
            public double longCooldown {
                get{ return this._get_longCooldown(); }
            }
            
            
            public int forceShowAtSession {
                get{ return this._get_forceShowAtSession(); }
            }
            
            
            public bool enabled {
                get{ return this._get_enabled(); }
            }
            
            
            public double[] durations {
                get{ return this._get_durations(); }
            }
            
            protected double[] _get_durations() {
                return  this._durations ;
            }
            
            protected bool _get_enabled() {
                return  this._enabled ;
            }
            
            protected int _get_forceShowAtSession() {
                return  this._forceShowAtSession ;
            }
            
            protected double _get_longCooldown() {
                return  this._longCooldown ;
            }
            
            protected System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value>> _get_resources() {
                return  this._resources ;
            }
            
            protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
                return  this._restriction ;
            }
            
            protected System.Collections.Generic.Dictionary<int, int> _get_roundUp() {
                return  this._roundUp ;
            }
            
            protected lanvetor.rambo.defData.ResourceSaleCategory[] _get_settings() {
                return  this._settings ;
            }
            
            protected double _get_shortCooldown() {
                return  this._shortCooldown ;
            }
            
            protected lanvetor.rambo.defData.TriggeredResourceSaleSettings[] _get_triggeredOffers() {
                return  this._triggeredOffers ;
            }
        
        
        /// <summary>
        /// Set once by the constructor; this class has no method that reassigns them.
        /// </summary>
        protected double[] _durations;
        protected bool _enabled;
        protected int _forceShowAtSession;
        protected double _longCooldown;
        protected System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ResourceSalesDef_resources_value_value>> _resources;
        protected lanvetor.rambo.defData.RestrictionsDef _restriction;
        protected System.Collections.Generic.Dictionary<int, int> _roundUp;
        protected lanvetor.rambo.defData.ResourceSaleCategory[] _settings;
        protected double _shortCooldown;
        protected lanvetor.rambo.defData.TriggeredResourceSaleSettings[] _triggeredOffers;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// One entry of the resources map, holding two strings, icon and name, each read with
      /// Runtime.toString.
      /// </summary>
      public class ResourceSalesDef_resources_value_value {
          public ResourceSalesDef_resources_value_value( object  value ) {
            this._icon = global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true) ));
            this._name = global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.getField(value, "name", 1224700491, true) ));
        }
          
            public string name {
                get{ return this._get_name(); }
            }
            
            
            public string icon {
                get{ return this._get_icon(); }
            }
            
            protected string _get_icon() {
                return  this._icon ;
            }
            
            protected string _get_name() {
                return  this._name ;
            }
        
        
        protected string _icon;
        protected string _name;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Map item definition whose levels are ResourceStorageLevelDef objects; the constructor only
      /// forwards the source object to MapItemDef.
      /// </summary>
      public class ResourceStorageBaseDef : lanvetor.rambo.defData.MapItemDef {
        public ResourceStorageBaseDef( object  value ) : base(value) {
        }
        
        
        /// <summary>
        /// Converts the levels array. Unlike the insurance tiers, each element is created through
        /// ChildClassFactory.create by type name and then cast, so a factory result that is not a
        /// ResourceStorageLevelDef throws InvalidCastException. The fill runs from the last index
        /// down and keeps source order.
        /// </summary>
        protected override MapItemLevelDef[] _init_levels( object  value ) {
            {
                haxe.root.Array _g_array = ((haxe.root.Array)(value));
                int _g_length = _g_array.length;
                lanvetor.rambo.defData.ResourceStorageLevelDef[] levelsResult = new lanvetor.rambo.defData.ResourceStorageLevelDef[_g_length];
                while((_g_length-- > 0)) {
                    levelsResult[_g_length] = ((global::lanvetor.rambo.defData.ResourceStorageLevelDef)(ChildClassFactory.create<object>("lanvetor.rambo.defData.ResourceStorageLevelDef", _g_array.__get(_g_length))) );
                }
                return levelsResult;
            }
        }
    }
}



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Derives from ResourceStorageBaseDef and supplies its own _init_levels override with the
      /// same body, so levels for both types come out as ResourceStorageLevelDef objects.
      /// </summary>
      public class ResourceStorageDef : lanvetor.rambo.defData.ResourceStorageBaseDef {
        public ResourceStorageDef( object  value ) : base(value) {
        }
        
        
        /// <summary>
        /// This override replaces the one in ResourceStorageBaseDef, so a change meant for both
        /// storage types has to be made in both places.
        /// </summary>
        protected override MapItemLevelDef[] _init_levels( object  value ) {
            {
                haxe.root.Array _g_array = ((haxe.root.Array)(value));
                int _g_length = _g_array.length;
                lanvetor.rambo.defData.ResourceStorageLevelDef[] levelsResult = new lanvetor.rambo.defData.ResourceStorageLevelDef[_g_length];
                while((_g_length-- > 0)) {
                    levelsResult[_g_length] = ((global::lanvetor.rambo.defData.ResourceStorageLevelDef)(ChildClassFactory.create<object>("lanvetor.rambo.defData.ResourceStorageLevelDef", _g_array.__get(_g_length))) );
                }
                return levelsResult;
            }
        }
    }
}



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Storage level that adds a capacity map on top of MapItemLevelDef, whose constructor runs
      /// first with the same object.
      /// </summary>
      public class ResourceStorageLevelDef : lanvetor.rambo.defData.MapItemLevelDef {
          public ResourceStorageLevelDef( object  value ) : base(value) {
            {
                // capacity keeps its field names as string keys without parsing and converts each
                // value with Runtime.toInt, so {"a": 100, "b": 50} gives a dictionary with "a"
                // mapped to 100 and "b" to 50.
                object _g = global::haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
                System.Collections.Generic.Dictionary<string, int> dictResult = new System.Collections.Generic.Dictionary<string, int>();
                {
                    int _g1 = 0;
                    haxe.root.Array _g2 = global::haxe.root.Reflect.fields(_g);
                    while((_g1 < _g2.length)) {
                        string _g_key = global::haxe.lang.Runtime.toString(_g2.__get(_g1));
                        ++_g1;
                        dictResult.Add(_g_key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_g, _g_key)));
                    }
                }
                // A new dictionary every time, so capacity is non-null after construction, even
                // for an object with no fields.
                _capacity = dictResult;
            }
        }
          
          
            public System.Collections.Generic.Dictionary<string, int> capacity {
                get{ return this._get_capacity(); }
            }
            
            protected System.Collections.Generic.Dictionary<string, int> _get_capacity() {
                return  this._capacity ;
            }
        
        protected System.Collections.Generic.Dictionary<string, int> _capacity;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Pairs two strings, type and resourceType, each converted with Runtime.toString from the
      /// source object.
      /// </summary>
      public class ResourceTypePerkDef {
          public ResourceTypePerkDef( object  value ) {
            this._resourceType = global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.getField(value, "resourceType", 342620840, true) ));
            this._type = global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.getField(value, "type", 1292432058, true) ));
        }
          
            public string type {
                get{ return this._get_type(); }
            }
            
            
            public string resourceType {
                get{ return this._get_resourceType(); }
            }
            
            protected string _get_resourceType() {
                return  this._resourceType ;
            }
            
            protected string _get_type() {
                return  this._type ;
            }
        
        protected string _resourceType;
        protected string _type;
        }
  }



namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;

      /// <summary>
      /// Set of optional conditions. Each field is read only when the source has it, so absent
      /// conditions stay null: int? and bool? for the scalar ones, null references for the nested
      /// ones. After construction, Dispatch can replace any field or forward a change into a nested
      /// one, and the matching Changed event reports the new value.
      /// </summary>
      public class RestrictionsDef : global::lanvetor.rambo.gameData.IDispatcher {
          public RestrictionsDef( object  value ) {
            if (global::haxe.root.Reflect.hasField(value, "captureCell")) {
                this._captureCell = new lanvetor.rambo.defData.CellRestriction(global::haxe.lang.Runtime.getField(value, "captureCell", 1354881352, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "clanLevel")) {
                // The int? type keeps a missing clanLevel apart from a present 0: the first stays
                // null, the second is 0.
                this._clanLevel = ((int?)(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "clanLevel", 1998058958, true))));
            }
            if (global::haxe.root.Reflect.hasField(value, "heroLevel")) {
                this._heroLevel = new lanvetor.rambo.defData.HeroLevelRestrictionDef(global::haxe.lang.Runtime.getField(value, "heroLevel", 783688490, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "isActive")) {
                // Same pattern as clanLevel: an absent isActive is null, which differs from a
                // present false.
                this._isActive = ((bool?)(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isActive", 1857019216, true))));
            }
            if (global::haxe.root.Reflect.hasField(value, "mapItems")) {
                // The converter objects are created on first use and cached in static fields, so
                // all RestrictionsDef instances share them.
                if (RestrictionsDef_new_711__Fun_0.__hx_current == null) {
                    RestrictionsDef_new_711__Fun_0.__hx_current = new RestrictionsDef_new_711__Fun_0();
                }
                if (RestrictionsDef_new_711__Fun.__hx_current == null) {
                    RestrictionsDef_new_711__Fun.__hx_current = new RestrictionsDef_new_711__Fun();
                }
                // mapItems gets two converters: one returns the key string unchanged, the other
                // turns each value into an int with Runtime.toInt.
                this._mapItems = new DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(RestrictionsDef_new_711__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(RestrictionsDef_new_711__Fun.__hx_current.Delegate), global::haxe.lang.Runtime.getField(value, "mapItems", 961485764, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "openCell")) {
                this._openCell = new lanvetor.rambo.defData.CellRestriction(global::haxe.lang.Runtime.getField(value, "openCell", 1660485260, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "playerLevel")) {
                this._playerLevel = new lanvetor.rambo.defData.LevelRestriction(global::haxe.lang.Runtime.getField(value, "playerLevel", 2034350691, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "tutorialStageDone")) {
                // tutorialStageDone is kept as a string via Runtime.toString, and it is null when
                // absent.
                this._tutorialStageDone = global::haxe.lang.Runtime.toString(( global::haxe.lang.Runtime.getField(value, "tutorialStageDone", 1507535586, true) ));
            }
        }
          
          
            #region tutorialStageDoneChanged
            /// <summary>
            /// Raised by Dispatch after tutorialStageDone is replaced, carrying the new value,
            /// which may be null. The constructor does not raise it.
            /// </summary>
            public  event global::System.Action<string> tutorialStageDoneChanged;
            #endregion
            
            
            #region playerLevelChanged
            public  event global::System.Action<lanvetor.rambo.defData.LevelRestriction> playerLevelChanged;
            #endregion
            
            
            #region openCellChanged
            public  event global::System.Action<lanvetor.rambo.defData.CellRestriction> openCellChanged;
            #endregion
            
            
            #region mapItemsChanged
            /// <summary>
            /// Raised only when mapItems as a whole is replaced; changes forwarded into the
            /// existing dictionary go through its own Dispatch and do not raise this event.
            /// </summary>
            public  event global::System.Action<DispatchingDictionary<string, int, int?>> mapItemsChanged;
            #endregion
            
            
            #region isActiveChanged
            public  event global::System.Action<bool?> isActiveChanged;
            #endregion
            
            
            #region heroLevelChanged
            public  event global::System.Action<lanvetor.rambo.defData.HeroLevelRestrictionDef> heroLevelChanged;
            #endregion
            
            
            #region clanLevelChanged
            public  event global::System.Action<int?> clanLevelChanged;
            #endregion
            
            
            #region captureCellChanged
            public  event global::System.Action<lanvetor.rambo.defData.CellRestriction> captureCellChanged;
            #endregion
        
        
            public string tutorialStageDone {
                get{ return this._get_tutorialStageDone(); }
            }
            
            
            public lanvetor.rambo.defData.LevelRestriction playerLevel {
                get{ return this._get_playerLevel(); }
            }
            
            
            public lanvetor.rambo.defData.CellRestriction openCell {
                get{ return this._get_openCell(); }
            }
            
            
            /// <summary>
            /// Null unless the source or a later Dispatch supplied mapItems.
            /// </summary>
            public DispatchingDictionary<string, int, int?> mapItems {
                get{ return this._get_mapItems(); }
            }
            
            
            public bool? isActive {
                get{ return this._get_isActive(); }
            }
            
            
            public lanvetor.rambo.defData.HeroLevelRestrictionDef heroLevel {
                get{ return this._get_heroLevel(); }
            }
            
            
            public int? clanLevel {
                get{ return this._get_clanLevel(); }
            }
            
            
            public lanvetor.rambo.defData.CellRestriction captureCell {
                get{ return this._get_captureCell(); }
            }
            
            protected lanvetor.rambo.defData.CellRestriction _get_captureCell() {
                return  this._captureCell ;
            }
            
            protected int? _get_clanLevel() {
                return  this._clanLevel ;
            }
            
            protected lanvetor.rambo.defData.HeroLevelRestrictionDef _get_heroLevel() {
                return  this._heroLevel ;
            }
            
            protected bool? _get_isActive() {
                return  this._isActive ;
            }
            
            protected DispatchingDictionary<string, int, int?> _get_mapItems() {
                return  this._mapItems ;
            }
            
            protected lanvetor.rambo.defData.CellRestriction _get_openCell() {
                return  this._openCell ;
            }
            
            protected lanvetor.rambo.defData.LevelRestriction _get_playerLevel() {
                return  this._playerLevel ;
            }
            
            protected string _get_tutorialStageDone() {
                return  this._tutorialStageDone ;
            }
        
            /// <summary>
            /// Applies one change addressed by path, a stack whose top is the outermost field name.
            /// The top is popped. If nothing remains, the named field is replaced with a value
            /// built from value, or set to null when value is null, and its event fires. If
            /// segments remain, the rest goes to the nested object's Dispatch; scalar fields throw
            /// instead. An unknown name is pushed back and false is returned.
            /// </summary>
            public virtual bool Dispatch( System.Collections.Generic.Stack<string> path, object value ) {
            // An empty stack makes Pop throw InvalidOperationException, so callers must pass at
            // least one segment. To reach a child field c of captureCell, the caller pushes c
            // first and captureCell last.
            string top = path.Pop();
            // isLeaf is true when more segments remain after the pop, so the !isLeaf branches
            // below handle the final segment.
            bool isLeaf = (path.Count > 0);
            switch (top) {
                case "captureCell":
                {
                    if (!(isLeaf)) {
                        // A null value clears the field rather than building an empty object, and
                        // the event then fires with null.
                        this._captureCell = ((value == null) ? (default(lanvetor.rambo.defData.CellRestriction)) : (new lanvetor.rambo.defData.CellRestriction(value)));
                        if (captureCellChanged != null) {
                            captureCellChanged(this._captureCell);
                        }
                    }
                    else {
                        // Uses the current captureCell, so a nested change needs the field to be
                        // set already; when it is null this throws NullReferenceException.
                        this.captureCell.Dispatch( path, value);
                    }
                    break;
                }
                
                case "clanLevel":
                {
                    if (!(isLeaf)) {
                        this._clanLevel = ((value == null) ? (default(int?)) : ((int?)(global::haxe.lang.Runtime.toInt(value))));
                        if (clanLevelChanged != null) {
                            clanLevelChanged(this._clanLevel);
                        }
                    }
                    else {
                        // clanLevel has no children, so a longer path under it is rejected with an
                        // exception rather than a false return, and by then path has already lost
                        // its top.
                        throw new global::System.Exception("Invalid change dispatch: clanLevel");
                    }
                    break;
                }
                
                case "heroLevel":
                {
                    if (!(isLeaf)) {
                        this._heroLevel = ((value == null) ? (default(lanvetor.rambo.defData.HeroLevelRestrictionDef)) : (new lanvetor.rambo.defData.HeroLevelRestrictionDef(value)));
                        if (heroLevelChanged != null) {
                            heroLevelChanged(this._heroLevel);
                        }
                    }
                    else {
                        // Forwarded nested changes raise no heroLevelChanged event here; only a
                        // full replacement does.
                        this.heroLevel.Dispatch( path, value);
                    }
                    break;
                }
                
                case "isActive":
                {
                    if (!(isLeaf)) {
                        this._isActive = ((value == null) ? (default(bool?)) : ((bool?)(global::haxe.lang.Runtime.toBool(value))));
                        if (isActiveChanged != null) {
                            isActiveChanged(this._isActive);
                        }
                    }
                    else {
                        // Same rule as clanLevel: isActive has no children.
                        throw new global::System.Exception("Invalid change dispatch: isActive");
                    }
                    break;
                }
                
                // Replacing mapItems builds a new dictionary with converters cached in the
                // Dispatch-specific classes, which behave the same as the ones the constructor
                // uses.
                case "mapItems":
                {
                    if (!(isLeaf)) {
                        DispatchingDictionary<string, int, int?> _this1;
                        if (value == null) {
                            _this1 = null;
                        }
                        else {
                            if (RestrictionsDef_Dispatch_711__Fun_0.__hx_current == null) {
                                RestrictionsDef_Dispatch_711__Fun_0.__hx_current = new RestrictionsDef_Dispatch_711__Fun_0();
                            }
                            if (RestrictionsDef_Dispatch_711__Fun.__hx_current == null) {
                                RestrictionsDef_Dispatch_711__Fun.__hx_current = new RestrictionsDef_Dispatch_711__Fun();
                            }
                            _this1 = new DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(RestrictionsDef_Dispatch_711__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(RestrictionsDef_Dispatch_711__Fun.__hx_current.Delegate), value);
                        }
                        this._mapItems = _this1;
                        if (mapItemsChanged != null) {
                            mapItemsChanged(this._mapItems);
                        }
                    }
                    else {
                        // Nested changes go to the existing dictionary, which must be non-null.
                        this.mapItems.Dispatch( path, value);
                    }
                    break;
                }
                
                case "openCell":
                {
                    if (!(isLeaf)) {
                        this._openCell = ((value == null) ? (default(lanvetor.rambo.defData.CellRestriction)) : (new lanvetor.rambo.defData.CellRestriction(value)));
                        if (openCellChanged != null) {
                            openCellChanged(this._openCell);
                        }
                    }
                    else {
                        // Needs a non-null openCell; otherwise NullReferenceException.
                        this.openCell.Dispatch( path, value);
                    }
                    break;
                }
                
                case "playerLevel":
                {
                    if (!(isLeaf)) {
                        this._playerLevel = ((value == null) ? (default(lanvetor.rambo.defData.LevelRestriction)) : (new lanvetor.rambo.defData.LevelRestriction(value)));
                        if (playerLevelChanged != null) {
                            playerLevelChanged(this._playerLevel);
                        }
                    }
                    else {
                        // Needs a non-null playerLevel; otherwise NullReferenceException.
                        this.playerLevel.Dispatch( path, value);
                    }
                    break;
                }
                
                case "tutorialStageDone":
                {
                    if (!(isLeaf)) {
                        // Any non-null value is stored through Runtime.toString.
                        this._tutorialStageDone = ((value == null) ? (default(string)) : (global::haxe.lang.Runtime.toString(value)));
                        if (tutorialStageDoneChanged != null) {
                            tutorialStageDoneChanged(this._tutorialStageDone);
                        }
                    }
                    else {
                        throw new global::System.Exception("Invalid change dispatch: tutorialStageDone");
                    }
                    break;
                }
                
                // Pushing the name back leaves path as it was on entry before false is returned.
                default:
                {
                    path.Push(top);
                    return false;
                }
            }
            // True for every handled name, including when a nested Dispatch returned false,
            // because that result is ignored.
            return true;
        }
        
        
        /// <summary>
        /// Null until the constructor or Dispatch sets them; null means the condition was absent or
        /// has been cleared.
        /// </summary>
        protected lanvetor.rambo.defData.CellRestriction _captureCell;
        protected int? _clanLevel;
        protected lanvetor.rambo.defData.HeroLevelRestrictionDef _heroLevel;
        protected bool? _isActive;
        protected DispatchingDictionary<string, int, int?> _mapItems;
        protected lanvetor.rambo.defData.CellRestriction _openCell;
        protected lanvetor.rambo.defData.LevelRestriction _playerLevel;
        protected string _tutorialStageDone;
        }
  }




namespace lanvetor.rambo.defData {
    
    using global::System;
    using global::System.Collections.Generic;
    
    /// <summary>
    /// Key converter for mapItems in the constructor: a one-argument function object that returns
    /// its argument as a string.
    /// </summary>
    public class RestrictionsDef_new_711__Fun_0 : global::haxe.lang.Function {
        /// <summary>
        /// Shared instance, created lazily by the RestrictionsDef constructor.
        /// </summary>
        public static RestrictionsDef_new_711__Fun_0 __hx_current;
        
        public RestrictionsDef_new_711__Fun_0() : base(1, 0) {
            
        }
        public override object __hx_invoke1_o( double __fn_float1, object __fn_dyn1 ) {
            {
                // When the dynamic argument is Runtime.undefined, the value came in the float
                // slot, so that number is boxed and converted to a string instead.
                string k = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? ((global::haxe.lang.Runtime.toString(((object) (__fn_float1) )))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
                return this.Delegate(k);
            }
        }
        
        /// <summary>
        /// Identity on the key, so the dictionary sees the same string that was passed in.
        /// </summary>
        public string Delegate( string k ) {
            return k;
        }
        
    }
    
}





namespace lanvetor.rambo.defData {
    
    using global::System;
    using global::System.Collections.Generic;
    
    /// <summary>
    /// Value converter for mapItems in the constructor: converts the argument with Runtime.toInt.
    /// </summary>
    public class RestrictionsDef_new_711__Fun : global::haxe.lang.Function {
        public static RestrictionsDef_new_711__Fun __hx_current;
        
        public RestrictionsDef_new_711__Fun() : base(1, 1) {
            
        }
        /// <summary>
        /// Takes the value from the float slot when the dynamic one is Runtime.undefined, and
        /// returns through a double: the int from Delegate widens, so 42 comes back as 42.0.
        /// </summary>
        public override double __hx_invoke1_f( double __fn_float1, object __fn_dyn1 ) {
            {
                object v = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
                return this.Delegate(v);
            }
        }
        
        public int Delegate( object v ) {
            return global::haxe.lang.Runtime.toInt(v);
        }
        
    }
    
}







namespace lanvetor.rambo.defData {
    
    using global::System;
    using global::System.Collections.Generic;
    
    /// <summary>
    /// Key converter used when Dispatch replaces mapItems; same behavior as
    /// RestrictionsDef_new_711__Fun_0.
    /// </summary>
    public class RestrictionsDef_Dispatch_711__Fun_0 : global::haxe.lang.Function {
        public static RestrictionsDef_Dispatch_711__Fun_0 __hx_current;
        
        public RestrictionsDef_Dispatch_711__Fun_0() : base(1, 0) {
            
        }
        public override object __hx_invoke1_o( double __fn_float1, object __fn_dyn1 ) {
            {
                // As in the constructor's key converter: a Runtime.undefined dynamic argument
                // means the float slot holds the value.
                string k = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? ((global::haxe.lang.Runtime.toString(((object) (__fn_float1) )))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
                return this.Delegate(k);
            }
        }
        
        public string Delegate( string k ) {
            return k;
        }
        
    }
    
}





namespace lanvetor.rambo.defData {
    
    using global::System;
    using global::System.Collections.Generic;
    
    /// <summary>
    /// Value converter used when Dispatch replaces mapItems; same behavior as
    /// RestrictionsDef_new_711__Fun.
    /// </summary>
    public class RestrictionsDef_Dispatch_711__Fun : global::haxe.lang.Function {
        public static RestrictionsDef_Dispatch_711__Fun __hx_current;
        
        public RestrictionsDef_Dispatch_711__Fun() : base(1, 1) {
            
        }
        /// <summary>
        /// Returns the int from Delegate widened to double, so 7 comes back as 7.0.
        /// </summary>
        public override double __hx_invoke1_f( double __fn_float1, object __fn_dyn1 ) {
            {
                object v = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
                return this.Delegate(v);
            }
        }
        
        public int Delegate( object v ) {
            return global::haxe.lang.Runtime.toInt(v);
        }
        
    }
    
}
