/*
 * Holds one activity's timing: an array of stage durations, a start time and an optional time
 * offset. The constructor copies these from a snapshot object. Dispatch later replaces any one of
 * them from a change path and raises the matching Changed event. Stage durations are only ever
 * replaced as a whole array, since any segment below stageDurations throws.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
    public class ActivityData : lanvetor.rambo.gameData.IDispatcher {
        /// <summary>
        /// Both the constructor and Dispatch build a new array instead of editing this one, and the
        /// getter returns the array itself.
        /// </summary>
        protected double[] _stageDurations;
        protected double _startTime;
        protected Nullable<double> _timeOffset;
        
        public event Action<Nullable<double>> timeOffsetChanged;
        
        public event Action<double> startTimeChanged;
        
        public event Action<double[]> stageDurationsChanged;
        
        public Nullable<double> timeOffset { get { return _get_timeOffset(); } }
        public double startTime { get { return _get_startTime(); } }
        public double[] stageDurations { get { return _get_stageDurations(); } }
        
        public ActivityData(object value) {
            global::haxe.root.Array arr = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "stageDurations", 957253633, true)));
            int len = arr.length;
            double[] result = new double[len];
            // Filled from the end: source [30, 60, 90] is written at indices 2, 1, 0 and ends up
            // as [30.0, 60.0, 90.0]. An empty source gives a zero-length array.
            while ((len-- > 0)) {
                result[len] = global::haxe.lang.Runtime.toDouble(arr.__get(len));
            }
            _stageDurations = result;
            _startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
            // Optional: an absent timeOffset leaves the Nullable without a value, unlike
            // startTime, which is always read.
            if (global::haxe.root.Reflect.hasField(value, "timeOffset")) {
                _timeOffset = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "timeOffset", 2114510720, true));
            }
        }
        
        protected double[] _get_stageDurations() {
            return _stageDurations;
        }
        
        protected double _get_startTime() {
            return _startTime;
        }
        
        protected Nullable<double> _get_timeOffset() {
            return _timeOffset;
        }
        
        public virtual bool Dispatch(Stack<String> path, object value) {
            String head = path.Pop();
            // True when segments remain under head. Every field here is a leaf, so that case
            // throws.
            bool isLeaf = ((int)(path.Count) > 0);
            if (((string)(head)) == "stageDurations") {
                if (!isLeaf) {
                    // The new value must be a Haxe Array. It is converted element by element
                    // exactly as in the constructor, and listeners receive the new array instance.
                    global::haxe.root.Array arr = ((global::haxe.root.Array)(value));
                    int len = arr.length;
                    double[] result = new double[len];
                    while ((len-- > 0)) {
                        result[len] = global::haxe.lang.Runtime.toDouble(arr.__get(len));
                    }
                    _stageDurations = result;
                    if (stageDurationsChanged != null) {
                        stageDurationsChanged(_stageDurations);
                    }
                } else {
                    throw new global::System.Exception("Invalid change dispatch: stageDurations");
                }
            }  else 
            {
                if (((string)(head)) == "startTime") {
                    if (!isLeaf) {
                        _startTime = global::haxe.lang.Runtime.toDouble(value);
                        if (startTimeChanged != null) {
                            startTimeChanged(_startTime);
                        }
                    } else {
                        throw new global::System.Exception("Invalid change dispatch: startTime");
                    }
                }   else 
                {
                    if (((string)(head)) == "timeOffset") {
                        if (!isLeaf) {
                            _timeOffset = ((value == null) ? default(Nullable<double>) : global::haxe.lang.Runtime.toDouble(value));
                            if (timeOffsetChanged != null) {
                                timeOffsetChanged(_timeOffset);
                            }
                        } else {
                            throw new global::System.Exception("Invalid change dispatch: timeOffset");
                        }
                    }    else 
                    {
                        // Restoring the popped name leaves the stack as the caller passed it, and
                        // false reports that nothing was handled.
                        path.Push(head);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
