/*
 * Builds two independent maps from a dynamic Haxe object, each keyed by the field names of a
 * nested object. activeByDefault maps each name to an int. features maps each name to an
 * ActivatedFeatureDef created through lanvetor.ChildClassFactory.create. The two maps are filled
 * separately, and nothing checks that their keys match. Both keys are read without a presence
 * check, and the constructor sets both fields.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivatedFeaturesDef
    {
        public ActivatedFeaturesDef(object value)
        {
            {
                // The first block copies activeByDefault. Each field value is converted with
                // Runtime.toInt, and an object with no fields gives an empty dictionary.
                object defaultValues = haxe.lang.Runtime.getField(value, "activeByDefault", 1730959620, true);
                System.Collections.Generic.Dictionary<string, int> defaultMap = new System.Collections.Generic.Dictionary<string, int>();
                {
                    int index = 0;
                    // Field names come from Reflect.fields. index is advanced before the Add call,
                    // so each name is visited once.
                    haxe.root.Array fieldNames = haxe.root.Reflect.fields(defaultValues);
                    
                    while (index < fieldNames.length)
                    {
                        string field = haxe.lang.Runtime.toString(fieldNames.__get(index));
                        index++;
                        // Dictionary.Add throws ArgumentException if a key repeats.
                        defaultMap.Add(field, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(defaultValues, field)));
                    }
                    
                }
                
                this._activeByDefault = defaultMap;
            }
            
            
            {
                // The second block parses features. Each entry's nested object is handed to the
                // factory under the ActivatedFeatureDef type name, so a feature's restriction and
                // tiers are parsed here as well.
                object featureValues = haxe.lang.Runtime.getField(value, "features", 316108029, true);
                System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ActivatedFeatureDef> featureMap = new System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ActivatedFeatureDef>();
                {
                    int featureIndex = 0;
                    haxe.root.Array featureNames = haxe.root.Reflect.fields(featureValues);
                    
                    while (featureIndex < featureNames.length)
                    {
                        string key = haxe.lang.Runtime.toString(featureNames.__get(featureIndex));
                        featureIndex++;
                        // The cast throws InvalidCastException if the factory returns a non-null
                        // object that is not an ActivatedFeatureDef. A null result is stored as a
                        // null entry.
                        featureMap.Add(key, ((lanvetor.rambo.defData.ActivatedFeatureDef) (lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.ActivatedFeatureDef", haxe.root.Reflect.field(featureValues, key))) ));
                    }
                    
                }
                
                this._features = featureMap;
            }
            
        }

        
        protected System.Collections.Generic.Dictionary<string, int> _activeByDefault;
        
        protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ActivatedFeatureDef> _features;
        
        /// <summary>
        /// The getter returns the stored dictionary itself, so a caller's changes reach every other
        /// reader.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ActivatedFeatureDef> features
        {
            get
            {
                return this._get_features();
            }
            
        }
        
        
        public System.Collections.Generic.Dictionary<string, int> activeByDefault
        {
            get
            {
                return this._get_activeByDefault();
            }
            
        }
        
        
        protected System.Collections.Generic.Dictionary<string, int> _get_activeByDefault()
        {
            return this._activeByDefault;
        }
        
        
        protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ActivatedFeatureDef> _get_features()
        {
            return this._features;
        }
        
    }
}
