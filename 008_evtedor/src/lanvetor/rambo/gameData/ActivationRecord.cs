/*
 * Tracks an activation record made of an active flag, a tier and a time. They are read as an
 * initial snapshot in the constructor and then updated in place by Dispatch. Dispatch follows the
 * same rules as the other gameData dispatchers: a one-segment path naming a field replaces it and
 * raises its Changed event, a deeper path throws, and an unknown name is pushed back with false
 * returned.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
    public class ActivationRecord : lanvetor.rambo.gameData.IDispatcher {
        protected bool _active;
        protected int _tier;
        protected double _time;
        
        public event Action<double> timeChanged;
        
        public event Action<int> tierChanged;
        
        public event Action<bool> activeChanged;
        
        public double time { get { return _get_time(); } }
        public int tier { get { return _get_tier(); } }
        public bool active { get { return _get_active(); } }
        
        public ActivationRecord(object value) {
            _active = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "active", 373703110, true));
            // All three fields are required, with no hasField guard, and tier is truncated from
            // double: 3.9 becomes 3.
            _tier = ((int)(global::haxe.lang.Runtime.getField_f(value, "tier", 1291633954, true)));
            _time = global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true);
        }
        
        protected bool _get_active() {
            return _active;
        }
        
        protected int _get_tier() {
            return _tier;
        }
        
        protected double _get_time() {
            return _time;
        }
        
        public virtual bool Dispatch(Stack<String> path, object value) {
            String head = path.Pop();
            // True when more segments remain under head. All three fields are scalars, so that
            // case throws.
            bool isLeaf = ((int)(path.Count) > 0);
            if (((string)(head)) == "active") {
                if (!isLeaf) {
                    _active = global::haxe.lang.Runtime.toBool(value);
                    if (activeChanged != null) {
                        activeChanged(_active);
                    }
                } else {
                    throw new global::System.Exception("Invalid change dispatch: active");
                }
            }  else 
            {
                if (((string)(head)) == "tier") {
                    if (!isLeaf) {
                        _tier = global::haxe.lang.Runtime.toInt(value);
                        if (tierChanged != null) {
                            tierChanged(_tier);
                        }
                    } else {
                        throw new global::System.Exception("Invalid change dispatch: tier");
                    }
                }   else 
                {
                    if (((string)(head)) == "time") {
                        if (!isLeaf) {
                            _time = global::haxe.lang.Runtime.toDouble(value);
                            if (timeChanged != null) {
                                timeChanged(_time);
                            }
                        } else {
                            throw new global::System.Exception("Invalid change dispatch: time");
                        }
                    }    else 
                    {
                        // Unknown names leave the stack as received, so the caller can try the
                        // path elsewhere.
                        path.Push(head);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
