/*
 * Parses one level of an action from a dynamic Haxe object. damage, duration and range are read
 * without a presence check, while cooldown, count and upgrade are filled only when their keys
 * exist. The upgrade is parsed into an UpgradeDef straight away, so a level carries its nested
 * data from construction on. The public properties are read-only views of protected fields that
 * only the constructor sets.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActionLevelDef
    {
        public ActionLevelDef(object value)
        {
            // cooldown and count go through Runtime.toInt into Nullable<int>. An absent key leaves
            // null, so a reader can tell a missing value from a stored 0.
            if (haxe.root.Reflect.hasField(value, "cooldown"))
            {
                this._cooldown = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "cooldown", 2040679339, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "count"))
            {
                this._count = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
            }
            
            // These three keys are required reads. The int cast truncates a fractional number
            // toward zero, so 10.5 becomes 10.
            this._damage = ((int) (haxe.lang.Runtime.getField_f(value, "damage", 501518447, true)) );
            this._duration = ((int) (haxe.lang.Runtime.getField_f(value, "duration", 344854356, true)) );
            this._range = ((int) (haxe.lang.Runtime.getField_f(value, "range", 1679795645, true)) );
            // _upgrade stays null unless the key exists. When the key exists, an UpgradeDef is
            // built from the nested object during this constructor.
            if (haxe.root.Reflect.hasField(value, "upgrade"))
            {
                this._upgrade = new lanvetor.rambo.defData.UpgradeDef(haxe.lang.Runtime.getField(value, "upgrade", 1664201884, true));
            }
            
        }

        
        protected System.Nullable<int> _cooldown;
        
        protected System.Nullable<int> _count;
        
        protected int _damage;
        
        protected int _duration;
        
        protected int _range;
        
        protected lanvetor.rambo.defData.UpgradeDef _upgrade;
        
        public System.Nullable<int> cooldown
        {
            get
            {
                return this._get_cooldown();
            }
            
        }
        
        
        public System.Nullable<int> count
        {
            get
            {
                return this._get_count();
            }
            
        }
        
        
        public int damage
        {
            get
            {
                return this._get_damage();
            }
            
        }
        
        
        public int duration
        {
            get
            {
                return this._get_duration();
            }
            
        }
        
        
        public int range
        {
            get
            {
                return this._get_range();
            }
            
        }
        
        
        public lanvetor.rambo.defData.UpgradeDef upgrade
        {
            get
            {
                return this._get_upgrade();
            }
            
        }
        
        
        protected System.Nullable<int> _get_cooldown()
        {
            return this._cooldown;
        }
        
        
        protected System.Nullable<int> _get_count()
        {
            return this._count;
        }
        
        
        protected int _get_damage()
        {
            return this._damage;
        }
        
        
        protected int _get_duration()
        {
            return this._duration;
        }
        
        
        protected int _get_range()
        {
            return this._range;
        }
        
        
        protected lanvetor.rambo.defData.UpgradeDef _get_upgrade()
        {
            return this._upgrade;
        }
        
    }
}
