/*
 * Parses the start-type object from a dynamic Haxe object. scheduled and single are both optional
 * and stay null when their keys are absent. The code does not require exactly one of them, so a
 * reader can find both null, both set, or one of the two. single is parsed straight away into an
 * ActivityParameters_startType_single.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivityParameters_startType
    {
        public ActivityParameters_startType(object value)
        {
            if (haxe.root.Reflect.hasField(value, "scheduled"))
            {
                // The value is converted with Runtime.toBool into Nullable<bool>, so an absent key
                // is null and stays distinct from false.
                this._scheduled = ((System.Nullable<bool>) (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "scheduled", 158482989, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "single"))
            {
                // _single is built only when the key exists, and a missing key leaves it null.
                this._single = new lanvetor.rambo.defData.ActivityParameters_startType_single(haxe.lang.Runtime.getField(value, "single", 958490248, true));
            }
            
        }

        
        protected System.Nullable<bool> _scheduled;
        
        protected lanvetor.rambo.defData.ActivityParameters_startType_single _single;
        
        public lanvetor.rambo.defData.ActivityParameters_startType_single single
        {
            get
            {
                return this._get_single();
            }
            
        }
        
        
        public System.Nullable<bool> scheduled
        {
            get
            {
                return this._get_scheduled();
            }
            
        }
        
        
        protected System.Nullable<bool> _get_scheduled()
        {
            return this._scheduled;
        }
        
        
        protected lanvetor.rambo.defData.ActivityParameters_startType_single _get_single()
        {
            return this._single;
        }
        
    }
}
