/*
 * Extends RewardDef with a requiredTierLevel read after the base constructor runs. It also takes
 * part in path-based change dispatch. Dispatch first offers the change to RewardDef. If the base
 * does not handle it, Dispatch claims the path segment "requiredTierLevel", updates the field, and
 * raises requiredTierLevelChanged.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class AdditionalRewardDef : lanvetor.rambo.defData.RewardDef, global::lanvetor.rambo.gameData.IDispatcher
    {
        public AdditionalRewardDef(object value) : base(value)
        {
            // The int cast truncates a fractional value toward zero.
            this._requiredTierLevel = ((int) (haxe.lang.Runtime.getField_f(value, "requiredTierLevel", 704941987, true)) );
        }

        
        protected int _requiredTierLevel;
        
        public int requiredTierLevel
        {
            get
            {
                return this._get_requiredTierLevel();
            }
            
        }
        
        
        protected int _get_requiredTierLevel()
        {
            return this._requiredTierLevel;
        }
        
        
        /// <summary>
        /// This event is raised only from Dispatch, after the new value is stored, and receives
        /// that value.
        /// </summary>
        public event System.Action<int> requiredTierLevelChanged;
        
        /// <summary>
        /// path holds the segments still to be resolved, with the next one on top. The base class
        /// gets the first chance at the change. On a true result, this method returns at once
        /// without touching the stack.
        /// </summary>
        public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
        {
            if (base.Dispatch(path, value))
            {
                return true;
            }
            
            // Stack.Pop throws InvalidOperationException on an empty stack, so at least one
            // segment must remain when the base declines. p1 records whether more segments follow
            // this one.
            string p0 = path.Pop();
            bool p1 = path.Count > 0;
            if (p0 == "requiredTierLevel")
            {
                // This branch is a leaf update. For example, with a path of just
                // "requiredTierLevel" and a value of 3, the field becomes 3, subscribers receive
                // 3, and the method returns true. The null check skips raising the event when no
                // handler is attached.
                if (! p1)
                {
                    this._requiredTierLevel = haxe.lang.Runtime.toInt(value);
                    if (this.requiredTierLevelChanged != null)
                    {
                        this.requiredTierLevelChanged(this._requiredTierLevel);
                    }
                    
                }
                else
                {
                    // A deeper path, such as "requiredTierLevel" followed by another segment,
                    // cannot apply to an int and throws instead.
                    throw new System.Exception("Invalid change dispatch: requiredTierLevel");
                }
                
            }
            else
            {
                // The segment is pushed back before returning false, so the caller gets the stack
                // exactly as it was passed in and can try another target.
                path.Push(p0);
                return false;
            }
            
            return true;
        }
        
    }
}
