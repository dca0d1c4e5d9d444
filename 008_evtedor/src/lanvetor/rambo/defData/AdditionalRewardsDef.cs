/*
 * Subclasses ActivatedFeatureDef and supplies its own _init_tiers, which the base constructor
 * calls through virtual dispatch. It adds no fields and has an empty constructor body.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class AdditionalRewardsDef : lanvetor.rambo.defData.ActivatedFeatureDef
    {
        public AdditionalRewardsDef(object value) : base(value)
        {
        }

        
        /// <summary>
        /// Runs during the base constructor, before this class's empty constructor body. It creates
        /// one ActivatedFeatureTierDef per element through the factory, filling from the last index
        /// down, so the tiers keep their source order.
        /// </summary>
        protected override lanvetor.rambo.defData.ActivatedFeatureTierDef[] _init_tiers(object value)
        {
            haxe.root.Array tierValues = ((haxe.root.Array) (value) );
            int count = tierValues.length;
            lanvetor.rambo.defData.ActivatedFeatureTierDef[] tierDefs = new lanvetor.rambo.defData.ActivatedFeatureTierDef[count];
            
            while (count-- > 0)
            {
                tierDefs[count] = ((lanvetor.rambo.defData.ActivatedFeatureTierDef) (lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.ActivatedFeatureTierDef", tierValues.__get(count))) );
            }
            
            return tierDefs;
        }
        
    }
}
