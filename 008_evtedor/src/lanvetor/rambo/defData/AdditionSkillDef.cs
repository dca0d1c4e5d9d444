/*
 * Reads two int arrays, fuseAddition and slotLevelAddition, from a dynamic Haxe object. Both keys
 * are read without a presence check. Each array is filled back to front so that indices match
 * source positions. The two lengths are independent, and nothing here makes them agree.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class AdditionSkillDef
    {
        public AdditionSkillDef(object value)
        {
            {
                // Each element is converted with Runtime.toInt. With 2 entries, the loop writes
                // fuseAdditions[1] and then fuseAdditions[0], and an empty source gives a
                // zero-length array.
                haxe.root.Array fuseValues = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "fuseAddition", 881861053, true)) );
                int fuseCount = fuseValues.length;
                int[] fuseAdditions = new int[fuseCount];
                
                while (fuseCount-- > 0)
                {
                    fuseAdditions[fuseCount] = haxe.lang.Runtime.toInt(fuseValues.__get(fuseCount));
                }
                
                this._fuseAddition = fuseAdditions;
            }
            
            {
                // The slot array is built the same way as the fuse array, with its own counter.
                haxe.root.Array slotValues = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "slotLevelAddition", 349728194, true)) );
                int slotCount = slotValues.length;
                int[] slotAdditions = new int[slotCount];
                
                while (slotCount-- > 0)
                {
                    slotAdditions[slotCount] = haxe.lang.Runtime.toInt(slotValues.__get(slotCount));
                }
                
                this._slotLevelAddition = slotAdditions;
            }
            
        }

        
        protected int[] _fuseAddition;
        
        protected int[] _slotLevelAddition;
        
        /// <summary>
        /// The getter returns the stored array itself, so a caller's edits to its elements are
        /// visible everywhere.
        /// </summary>
        public int[] slotLevelAddition
        {
            get
            {
                return this._get_slotLevelAddition();
            }
            
        }
        
        
        public int[] fuseAddition
        {
            get
            {
                return this._get_fuseAddition();
            }
            
        }
        
        
        protected int[] _get_fuseAddition()
        {
            return this._fuseAddition;
        }
        
        
        protected int[] _get_slotLevelAddition()
        {
            return this._slotLevelAddition;
        }
        
    }
}
