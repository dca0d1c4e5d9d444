/*
 * Turns one action entry, held as a dynamic Haxe object, into a typed object whose values are
 * fixed once the constructor ends. cost, costInc, delay, desc, icon, name, period and spread are
 * read without a presence check. levels, moveSpeedup, prefabId, shotSpeedup and unit are read only
 * when Reflect.hasField finds them, and otherwise stay null. Each level element is parsed at once
 * into an ActionLevelDef, so building an ActionDef parses its whole level tree. Every public
 * property returns its backing field through a protected _get_ method, and nothing in this class
 * writes a field after the constructor.
 */
using System;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
    public class ActionDef
    {
        /// <summary>
        /// All parsing happens here, and the ActionLevelDef objects are built here too. A key that
        /// is read without a presence check depends on the Haxe runtime read, not on this class,
        /// for what happens when the key is missing.
        /// </summary>
        public ActionDef(object value)
        {
            // getField_f yields a floating number, and the int cast drops the fraction toward
            // zero. For example, 2.9 becomes 2 and -1.5 becomes -1.
            this._cost = ((int) (haxe.lang.Runtime.getField_f(value, "cost", 1103412813, true)) );
            this._costInc = ((int) (haxe.lang.Runtime.getField_f(value, "costInc", 2053321873, true)) );
            this._delay = ((int) (haxe.lang.Runtime.getField_f(value, "delay", 1462163331, true)) );
            this._desc = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
            this._icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
            // levels is optional. When the key is absent, _levels stays null rather than becoming
            // an empty array, so callers must check for null. When the key is present but holds an
            // empty array, the result is a zero-length array.
            if (haxe.root.Reflect.hasField(value, "levels"))
            {
                haxe.root.Array levelValues = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "levels", 609205871, true)) );
                int count = levelValues.length;
                lanvetor.rambo.defData.ActionLevelDef[] res = new lanvetor.rambo.defData.ActionLevelDef[count];
                
                // This loop fills the array from the last index down. With 3 entries, count is
                // tested at 3, 2 and 1, and the loop writes res[2], res[1] and res[0]. Each slot
                // matches its source position, and the loop stops once count reaches -1.
                while (count-- > 0)
                {
                    res[count] = new lanvetor.rambo.defData.ActionLevelDef(levelValues.__get(count));
                }
                
                this._levels = res;
            }
            
            if (haxe.root.Reflect.hasField(value, "moveSpeedup"))
            {
                // The value goes through Runtime.toInt into a Nullable<int>. A present key
                // therefore yields a number, while an absent key leaves null, which keeps an unset
                // value distinct from 0.
                this._moveSpeedup = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "moveSpeedup", 958424721, true))) );
            }
            
            this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
            this._period = ((int) (haxe.lang.Runtime.getField_f(value, "period", 991650049, true)) );
            // prefabId and unit stay null when their keys are absent. desc, icon and name are read
            // without a check.
            if (haxe.root.Reflect.hasField(value, "prefabId"))
            {
                this._prefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
            }
            
            if (haxe.root.Reflect.hasField(value, "shotSpeedup"))
            {
                this._shotSpeedup = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "shotSpeedup", 296252360, true))) );
            }
            
            this._spread = ((int) (haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true)) );
            if (haxe.root.Reflect.hasField(value, "unit"))
            {
                this._unit = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "unit", 1302973060, true));
            }
            
        }

        
        protected int _cost;
        
        protected int _costInc;
        
        protected int _delay;
        
        protected string _desc;
        
        protected string _icon;
        
        /// <summary>
        /// This is null when the source has no levels key. Otherwise it holds one ActionLevelDef
        /// per source element, in source order.
        /// </summary>
        protected lanvetor.rambo.defData.ActionLevelDef[] _levels;
        
        /// <summary>
        /// A null value means the moveSpeedup key was absent, which is not the same as a stored 0.
        /// _shotSpeedup follows the same rule.
        /// </summary>
        protected System.Nullable<int> _moveSpeedup;
        
        protected string _name;
        
        protected int _period;
        
        protected string _prefabId;
        
        protected System.Nullable<int> _shotSpeedup;
        
        protected int _spread;
        
        protected string _unit;
        
        public int cost
        {
            get
            {
                return this._get_cost();
            }
            
        }
        
        
        public int costInc
        {
            get
            {
                return this._get_costInc();
            }
            
        }
        
        
        public int delay
        {
            get
            {
                return this._get_delay();
            }
            
        }
        
        
        public string desc
        {
            get
            {
                return this._get_desc();
            }
            
        }
        
        
        public string icon
        {
            get
            {
                return this._get_icon();
            }
            
        }
        
        
        /// <summary>
        /// The getter returns the stored array itself, not a copy. If a caller changes an element,
        /// every later reader of levels sees that change.
        /// </summary>
        public lanvetor.rambo.defData.ActionLevelDef[] levels
        {
            get
            {
                return this._get_levels();
            }
            
        }
        
        
        public System.Nullable<int> moveSpeedup
        {
            get
            {
                return this._get_moveSpeedup();
            }
            
        }
        
        
        public string name
        {
            get
            {
                return this._get_name();
            }
            
        }
        
        
        public int period
        {
            get
            {
                return this._get_period();
            }
            
        }
        
        
        public string prefabId
        {
            get
            {
                return this._get_prefabId();
            }
            
        }
        
        
        public System.Nullable<int> shotSpeedup
        {
            get
            {
                return this._get_shotSpeedup();
            }
            
        }
        
        
        public int spread
        {
            get
            {
                return this._get_spread();
            }
            
        }
        
        
        public string unit
        {
            get
            {
                return this._get_unit();
            }
            
        }
        
        
        protected int _get_cost()
        {
            return this._cost;
        }
        
        
        protected int _get_costInc()
        {
            return this._costInc;
        }
        
        
        protected int _get_delay()
        {
            return this._delay;
        }
        
        
        protected string _get_desc()
        {
            return this._desc;
        }
        
        
        protected string _get_icon()
        {
            return this._icon;
        }
        
        
        protected lanvetor.rambo.defData.ActionLevelDef[] _get_levels()
        {
            return this._levels;
        }
        
        
        protected System.Nullable<int> _get_moveSpeedup()
        {
            return this._moveSpeedup;
        }
        
        
        protected string _get_name()
        {
            return this._name;
        }
        
        
        protected int _get_period()
        {
            return this._period;
        }
        
        
        protected string _get_prefabId()
        {
            return this._prefabId;
        }
        
        
        protected System.Nullable<int> _get_shotSpeedup()
        {
            return this._shotSpeedup;
        }
        
        
        protected int _get_spread()
        {
            return this._spread;
        }
        
        
        protected string _get_unit()
        {
            return this._unit;
        }
        
    }
}
