/*
 * Holds two optional outcome flags, addedHero and addedParts, used as the result part of
 * AddHeroPartsClientResult. Each flag is a Nullable<bool> set only when the snapshot contains it.
 * Dispatch replaces a flag from a one-segment path and raises its Changed event.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
    public class AddHeroPartsClientResult_result : lanvetor.rambo.gameData.IDispatcher {
        /// <summary>
        /// Each flag has three states: true, false, or no value when absent from the snapshot or
        /// cleared by a null dispatch.
        /// </summary>
        protected Nullable<bool> _addedHero;
        protected Nullable<bool> _addedParts;
        
        public event Action<Nullable<bool>> addedPartsChanged;
        
        public event Action<Nullable<bool>> addedHeroChanged;
        
        public Nullable<bool> addedParts { get { return _get_addedParts(); } }
        public Nullable<bool> addedHero { get { return _get_addedHero(); } }
        
        public AddHeroPartsClientResult_result(object value) {
            if (global::haxe.root.Reflect.hasField(value, "addedHero")) {
                _addedHero = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "addedHero", 697407706, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "addedParts")) {
                _addedParts = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "addedParts", 1315173440, true));
            }
        }
        
        protected Nullable<bool> _get_addedHero() {
            return _addedHero;
        }
        
        protected Nullable<bool> _get_addedParts() {
            return _addedParts;
        }
        
        public virtual bool Dispatch(Stack<String> path, object value) {
            String head = path.Pop();
            bool isLeaf = ((int)(path.Count) > 0);
            if (((string)(head)) == "addedHero") {
                if (!isLeaf) {
                    // Null clears the flag to no value; other values go through Runtime.toBool
                    // before the event fires.
                    _addedHero = ((value == null) ? default(Nullable<bool>) : global::haxe.lang.Runtime.toBool(value));
                    if (addedHeroChanged != null) {
                        addedHeroChanged(_addedHero);
                    }
                } else {
                    throw new global::System.Exception("Invalid change dispatch: addedHero");
                }
            }  else 
            {
                if (((string)(head)) == "addedParts") {
                    if (!isLeaf) {
                        _addedParts = ((value == null) ? default(Nullable<bool>) : global::haxe.lang.Runtime.toBool(value));
                        if (addedPartsChanged != null) {
                            addedPartsChanged(_addedParts);
                        }
                    } else {
                        throw new global::System.Exception("Invalid change dispatch: addedParts");
                    }
                }   else 
                {
                    // Unhandled names are restored on the stack and false is returned, so the
                    // caller can route the path elsewhere.
                    path.Push(head);
                    return false;
                }
            }
            return true;
        }
    }
}
