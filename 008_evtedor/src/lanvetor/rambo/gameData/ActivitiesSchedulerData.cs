using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
    public class ActivitiesSchedulerData : lanvetor.rambo.gameData.IDispatcher {
        protected lanvetor.DispatchingDictionary<string, double, Nullable<double>> _startTimes;
        
        public event Action<lanvetor.DispatchingDictionary<string, double, Nullable<double>>> startTimesChanged;
        
        public lanvetor.DispatchingDictionary<string, double, Nullable<double>> startTimes { get { return _get_startTimes(); } }
        
        public ActivitiesSchedulerData(object value) {
            // Each converter class keeps one shared instance in its static __hx_current. The first
            // construction creates it, and later ones reuse it.
            lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun_0 keyFun;
            if (lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun_0.__hx_current != null) {
                keyFun = lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun_0.__hx_current;
            } else {
                keyFun = new lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun_0();
                lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun_0.__hx_current = keyFun;
            }
            lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun valueFun;
            if (lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun.__hx_current != null) {
                valueFun = lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun.__hx_current;
            } else {
                valueFun = new lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun();
                lanvetor.rambo.gameData.ActivitiesSchedulerData_new_711__Fun.__hx_current = valueFun;
            }
            // The dictionary gets delegates bound to those cached instances plus the raw
            // startTimes field value.
            _startTimes = new lanvetor.DispatchingDictionary<string, double, Nullable<double>>(new Func<string, string>(keyFun.Delegate), new Func<object, double>(valueFun.Delegate), global::haxe.lang.Runtime.getField(value, "startTimes", 743217156, true));
        }
        
        protected lanvetor.DispatchingDictionary<string, double, Nullable<double>> _get_startTimes() {
            return _startTimes;
        }
        
        public virtual bool Dispatch(Stack<String> path, object value) {
            String head = path.Pop();
            bool isLeaf = ((int)(path.Count) > 0);
            if (((string)(head)) == "startTimes") {
                if (!isLeaf) {
                    lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun_0 keyFun;
                    if (lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun_0.__hx_current != null) {
                        keyFun = lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun_0.__hx_current;
                    } else {
                        keyFun = new lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun_0();
                        lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun_0.__hx_current = keyFun;
                    }
                    lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun valueFun;
                    if (lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun.__hx_current != null) {
                        valueFun = lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun.__hx_current;
                    } else {
                        valueFun = new lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun();
                        lanvetor.rambo.gameData.ActivitiesSchedulerData_Dispatch_711__Fun.__hx_current = valueFun;
                    }
                    // A full replacement builds a fresh dictionary. Any reference taken from
                    // startTimes earlier still points to the old instance, so listen to
                    // startTimesChanged to pick up the new one.
                    _startTimes = new lanvetor.DispatchingDictionary<string, double, Nullable<double>>(new Func<string, string>(keyFun.Delegate), new Func<object, double>(valueFun.Delegate), value);
                    if (startTimesChanged != null) {
                        startTimesChanged(_startTimes);
                    }
                } else {
                    // The startTimes segment has already been popped, so the dictionary receives
                    // only the segments below it. startTimesChanged is not raised on this path,
                    // and the nested result is not used, so this method returns true either way.
                    startTimes.Dispatch(path, value);
                }
            } else {
                path.Push(head);
                // An unknown head is restored and false is returned, so the caller gets the stack
                // back unchanged.
                return false;
            }
            return true;
        }
    }
}
