/*
 * Parses multiplier settings from a dynamic Haxe object. abortRefund is wrapped in its own
 * ActionMultipliersDef_abortRefund. speedUp is copied field by field into a string-to-double
 * Dictionary, so its key set comes from the data rather than from code. Both keys are read without
 * a presence check, and the constructor sets every field.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActionMultipliersDef
    {
        public ActionMultipliersDef(object value)
        {
            this._abortRefund = new lanvetor.rambo.defData.ActionMultipliersDef_abortRefund(haxe.lang.Runtime.getField(value, "abortRefund", 1814480968, true));
            
            {
                object speedUpValues = haxe.lang.Runtime.getField(value, "speedUp", 1621365186, true);
                System.Collections.Generic.Dictionary<string, double> speedUpMap = new System.Collections.Generic.Dictionary<string, double>();
                {
                    int index = 0;
                    haxe.root.Array fieldNames = haxe.root.Reflect.fields(speedUpValues);
                    
                    // The loop walks the field names in the order Reflect.fields returns them.
                    // index is advanced before the Add call, so the loop still moves on correctly.
                    while (index < fieldNames.length)
                    {
                        string field = haxe.lang.Runtime.toString(fieldNames.__get(index));
                        index++;
                        // Dictionary.Add throws ArgumentException if the same key arrives twice.
                        speedUpMap.Add(field, haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(speedUpValues, field)));
                    }
                    
                }
                
                this._speedUp = speedUpMap;
            }
            
        }

        
        protected lanvetor.rambo.defData.ActionMultipliersDef_abortRefund _abortRefund;
        
        /// <summary>
        /// Callers receive this same dictionary instance, so any edit they make is visible to every
        /// other reader.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, double> _speedUp;
        
        public System.Collections.Generic.Dictionary<string, double> speedUp
        {
            get
            {
                return this._get_speedUp();
            }
            
        }
        
        
        public lanvetor.rambo.defData.ActionMultipliersDef_abortRefund abortRefund
        {
            get
            {
                return this._get_abortRefund();
            }
            
        }
        
        
        protected lanvetor.rambo.defData.ActionMultipliersDef_abortRefund _get_abortRefund()
        {
            return this._abortRefund;
        }
        
        
        protected System.Collections.Generic.Dictionary<string, double> _get_speedUp()
        {
            return this._speedUp;
        }
        
    }
}
