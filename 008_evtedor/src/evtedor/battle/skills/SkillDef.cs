/*
 * Holds the list of effects that make up one skill, and lets the Haxe serializer and reflection
 * layer read and write that list. createFromEffect wraps a single effect into a one-element list.
 * hxSerialize and hxUnserialize convert between the typed array and a Haxe Array of effects. The
 * __hx_ methods route lookups by hash either to the effects field or to the two serialization
 * methods; any other hash goes to the base object.
 */
using System;
using haxe.root;


namespace evtedor.battle.skills
{
    public class SkillDef : haxe.lang.HxObject
    {
        /// <summary>
        /// Builds an instance without running the init routine, so effects stays null until
        /// hxUnserialize or __hx_setField assigns it.
        /// </summary>
        public SkillDef(haxe.lang.EmptyObject empty)
        {
        }
        
        public SkillDef(evtedor.battle.skills.SkillEffectDef[] effects)
        {
            evtedor.battle.skills.SkillDef.__hx_ctor_evtedor_battle_skills_SkillDef(this, effects);
        }
        
        
        /// <summary>
        /// Stores the caller's array reference itself, so later changes to that array show up here;
        /// a null argument leaves effects null.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_skills_SkillDef(evtedor.battle.skills.SkillDef __hx_this, evtedor.battle.skills.SkillEffectDef[] effects)
        {
            __hx_this.effects = effects;
        }
        
        
        /// <summary>
        /// Example: effect E gives a SkillDef whose effects array has length 1 with E at index 0; a
        /// null effect still yields a length-1 array holding null.
        /// </summary>
        public static evtedor.battle.skills.SkillDef createFromEffect(evtedor.battle.skills.SkillEffectDef effect)
        {
            evtedor.battle.skills.SkillEffectDef[] a = new evtedor.battle.skills.SkillEffectDef[1];
            a[0] = effect;
            return new evtedor.battle.skills.SkillDef(a);
        }
        
        
        public evtedor.battle.skills.SkillEffectDef[] effects;
        
        public virtual void hxSerialize(haxe.Serializer s)
        {
            // Writes exactly one value, either a Haxe Array or null, and hxUnserialize reads
            // exactly one value in the same form, so the two methods must change together.
            s.serialize(((this.effects == null) ? (null) : (haxe.ds._Vector.Vector_Impl_.toArray<evtedor.battle.skills.SkillEffectDef>(this.effects)) ));
        }
        
        
        public virtual void hxUnserialize(haxe.Unserializer s)
        {
            // A null value passes this cast and leaves effects null, while a value that is not an
            // Array throws InvalidCastException.
            global::haxe.root.Array unserialized = ((global::haxe.root.Array) (s.unserialize()) );
            evtedor.battle.skills.SkillEffectDef[] unserializedEffects = null;
            if (unserialized != null)
            {
                // Copies into a fresh typed array of the same length, so an empty Array gives an
                // empty effects array, not null.
                unserializedEffects = new evtedor.battle.skills.SkillEffectDef[unserialized.length];
                for (int i = 0; i < unserialized.length; i++)
                {
                    unserializedEffects[i] = ((evtedor.battle.skills.SkillEffectDef) (unserialized.__get(i)) );
                }
            }
            
            this.effects = unserializedEffects;
        }
        
        
        /// <summary>
        /// The matching case casts the value to a SkillEffectDef array, which throws on any other
        /// type; unmatched hashes fall through to the base object.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
        {
            switch (hash)
            {
                case 776725698:
                {
                    this.effects = ((evtedor.battle.skills.SkillEffectDef[]) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
            
            }
        }
        
        
        /// <summary>
        /// The two method cases return closures bound to this instance so a dynamic caller can
        /// invoke them later; the effects case returns the live array.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 112843575:
                {
                    return new global::haxe.lang.Closure(this, "hxUnserialize", 112843575);
                }
                
                
                case 336134320:
                {
                    return new global::haxe.lang.Closure(this, "hxSerialize", 336134320);
                }
                
                
                case 776725698:
                {
                    return this.effects;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
            
            }
        }
        
        
        /// <summary>
        /// Each method case takes its Serializer or Unserializer from dynargs[0], then returns null
        /// because neither method returns a value.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs)
        {
            switch (hash)
            {
                case 112843575:
                {
                    this.hxUnserialize(((haxe.Unserializer) (dynargs[0]) ));
                    break;
                }
                
                
                case 336134320:
                {
                    this.hxSerialize(((haxe.Serializer) (dynargs[0]) ));
                    break;
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
            
            }
            
            return null;
        }
        
        
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("effects");
            base.__hx_getFields(baseArr);
        }
        
    }
}
