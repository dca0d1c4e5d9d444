/*
 * Holds the live state of one achievement: a count, the last completed level and two optional
 * reward markers. The constructor reads an initial snapshot. Afterwards, Dispatch receives a stack
 * of field names plus a new value, updates the matching field and raises its Changed event so
 * listeners see the new value. Unknown field names are handed back untouched, so the caller can
 * tell the change was not handled here.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
    public class AchievementState : lanvetor.rambo.gameData.IDispatcher {
        protected int _count;
        protected int _lastCompleteLevel;
        /// <summary>
        /// Nullable because the snapshot may omit lastRewardTime and lastTakenRewardLevel. They
        /// then stay without a value until a dispatch sets them.
        /// </summary>
        protected Nullable<double> _lastRewardTime;
        protected Nullable<int> _lastTakenRewardLevel;
        
        public event Action<Nullable<int>> lastTakenRewardLevelChanged;
        
        public event Action<Nullable<double>> lastRewardTimeChanged;
        
        public event Action<int> lastCompleteLevelChanged;
        
        public event Action<int> countChanged;
        
        public Nullable<int> lastTakenRewardLevel { get { return _get_lastTakenRewardLevel(); } }
        public Nullable<double> lastRewardTime { get { return _get_lastRewardTime(); } }
        public int lastCompleteLevel { get { return _get_lastCompleteLevel(); } }
        public int count { get { return _get_count(); } }
        
        public AchievementState(object value) {
            // count and lastCompleteLevel have no hasField guard; they are read as doubles and
            // truncated to int, so 4.0 becomes 4.
            _count = ((int)(global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)));
            _lastCompleteLevel = ((int)(global::haxe.lang.Runtime.getField_f(value, "lastCompleteLevel", 1819102677, true)));
            if (global::haxe.root.Reflect.hasField(value, "lastRewardTime")) {
                _lastRewardTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastRewardTime", 110791954, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "lastTakenRewardLevel")) {
                _lastTakenRewardLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "lastTakenRewardLevel", 223822596, true));
            }
        }
        
        protected int _get_count() {
            return _count;
        }
        
        protected int _get_lastCompleteLevel() {
            return _lastCompleteLevel;
        }
        
        protected Nullable<double> _get_lastRewardTime() {
            return _lastRewardTime;
        }
        
        protected Nullable<int> _get_lastTakenRewardLevel() {
            return _lastTakenRewardLevel;
        }
        
        /// <summary>
        /// Consumes the top path segment. For a known field with nothing left under it, it stores
        /// the converted value, raises that field's event and returns true. A deeper path under any
        /// of these scalar fields throws. An unknown segment is pushed back and false is returned,
        /// leaving the stack as it came in.
        /// </summary>
        public virtual bool Dispatch(Stack<String> path, object value) {
            // Pop throws InvalidOperationException on an empty stack, so callers must pass at
            // least one segment.
            String head = path.Pop();
            // Despite its name, isLeaf is true when segments remain below head, so the !isLeaf
            // branches handle a path that ends at this field. Example: a stack holding only
            // "count" gives isLeaf false and updates count, while "count" on top of another
            // segment throws.
            bool isLeaf = ((int)(path.Count) > 0);
            if (((string)(head)) == "count") {
                if (!isLeaf) {
                    _count = global::haxe.lang.Runtime.toInt(value);
                    // The event is raised only when someone has subscribed. The field is assigned
                    // first, so handlers and the property getter agree.
                    if (countChanged != null) {
                        countChanged(_count);
                    }
                } else {
                    throw new global::System.Exception("Invalid change dispatch: count");
                }
            }  else 
            {
                if (((string)(head)) == "lastCompleteLevel") {
                    if (!isLeaf) {
                        _lastCompleteLevel = global::haxe.lang.Runtime.toInt(value);
                        if (lastCompleteLevelChanged != null) {
                            lastCompleteLevelChanged(_lastCompleteLevel);
                        }
                    } else {
                        throw new global::System.Exception("Invalid change dispatch: lastCompleteLevel");
                    }
                }   else 
                {
                    if (((string)(head)) == "lastRewardTime") {
                        if (!isLeaf) {
                            // A null value clears the optional field to no value instead of being
                            // converted, and the event then carries null.
                            _lastRewardTime = ((value == null) ? default(Nullable<double>) : global::haxe.lang.Runtime.toDouble(value));
                            if (lastRewardTimeChanged != null) {
                                lastRewardTimeChanged(_lastRewardTime);
                            }
                        } else {
                            throw new global::System.Exception("Invalid change dispatch: lastRewardTime");
                        }
                    }    else 
                    {
                        if (((string)(head)) == "lastTakenRewardLevel") {
                            if (!isLeaf) {
                                _lastTakenRewardLevel = ((value == null) ? default(Nullable<int>) : global::haxe.lang.Runtime.toInt(value));
                                if (lastTakenRewardLevelChanged != null) {
                                    lastTakenRewardLevelChanged(_lastTakenRewardLevel);
                                }
                            } else {
                                throw new global::System.Exception("Invalid change dispatch: lastTakenRewardLevel");
                            }
                        }     else 
                        {
                            // Restoring head keeps the stack intact for whatever code tries the
                            // path next.
                            path.Push(head);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
