/*
 * Parses a feature definition from a dynamic Haxe object. restriction and every tier are built
 * through lanvetor.ChildClassFactory.create, and each result is cast to its expected type. Tiers
 * are built by the virtual _init_tiers, so a subclass can change how they are built; the override
 * runs from this base constructor before the subclass constructor body. type is read without a
 * presence check, while restriction and uiOrder stay null when their keys are missing.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivatedFeatureDef
    {
        public ActivatedFeatureDef(object value)
        {
            if (haxe.root.Reflect.hasField(value, "restriction"))
            {
                // The factory result is cast to RestrictionsDef. A non-null result of any other
                // type throws InvalidCastException, and a null result passes through as null.
                this._restriction = ((lanvetor.rambo.defData.RestrictionsDef) (lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
            }
            
            // tiers is read without a presence check and handed to the virtual _init_tiers. An
            // override in a subclass runs before the subclass's own constructor body has executed.
            this._tiers = this._init_tiers(((haxe.root.Array) (haxe.lang.Runtime.getField(value, "tiers", 271563025, true)) ));
            this._type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
            if (haxe.root.Reflect.hasField(value, "uiOrder"))
            {
                // Nullable<int> keeps an absent uiOrder as null rather than 0.
                this._uiOrder = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true))) );
            }
            
        }

        
        protected lanvetor.rambo.defData.RestrictionsDef _restriction;
        
        protected lanvetor.rambo.defData.ActivatedFeatureTierDef[] _tiers;
        
        protected string _type;
        
        protected System.Nullable<int> _uiOrder;
        
        public System.Nullable<int> uiOrder
        {
            get
            {
                return this._get_uiOrder();
            }
            
        }
        
        
        public string type
        {
            get
            {
                return this._get_type();
            }
            
        }
        
        
        public lanvetor.rambo.defData.ActivatedFeatureTierDef[] tiers
        {
            get
            {
                return this._get_tiers();
            }
            
        }
        
        
        public lanvetor.rambo.defData.RestrictionsDef restriction
        {
            get
            {
                return this._get_restriction();
            }
            
        }
        
        
        protected lanvetor.rambo.defData.RestrictionsDef _get_restriction()
        {
            return this._restriction;
        }
        
        
        protected lanvetor.rambo.defData.ActivatedFeatureTierDef[] _get_tiers()
        {
            return this._tiers;
        }
        
        
        /// <summary>
        /// Builds one tier per array element, filling from the last index down. For 2 entries, the
        /// loop writes index 1 and then index 0, so the tiers keep their source order. An empty
        /// array gives a zero-length result.
        /// </summary>
        protected virtual lanvetor.rambo.defData.ActivatedFeatureTierDef[] _init_tiers(object value)
        {
            haxe.root.Array tierValues = ((haxe.root.Array) (value) );
            int count = tierValues.length;
            lanvetor.rambo.defData.ActivatedFeatureTierDef[] tierDefs = new lanvetor.rambo.defData.ActivatedFeatureTierDef[count];
            
            while (count-- > 0)
            {
                // Each element goes through the factory under the type name string, and the result
                // is cast to ActivatedFeatureTierDef.
                tierDefs[count] = ((lanvetor.rambo.defData.ActivatedFeatureTierDef) (lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.ActivatedFeatureTierDef", tierValues.__get(count))) );
            }
            
            return tierDefs;
        }
        
        
        protected string _get_type()
        {
            return this._type;
        }
        
        
        protected System.Nullable<int> _get_uiOrder()
        {
            return this._uiOrder;
        }
        
    }
}
