/*
 * Holds restorable-resource data: a string-to-int expenses dictionary and a lastResetTime number,
 * both read from a source object at construction. Dispatch pops one key from a path stack. With no
 * segments left, it replaces that field and raises its change event. With segments left, it
 * forwards the rest into the expenses dictionary. For any other key, it restores the stack and
 * returns false so a caller can try elsewhere.
 */
using System;
using System.Collections.Generic;

using haxe.lang;

namespace lanvetor.rambo.gameData {
    public class RestorableResourcesData: IDispatcher {
        public RestorableResourcesData(object value) {
            // The expenses field is read without a presence check, and each value is converted
            // with Runtime.toInt.
            this._expenses = new DispatchingDictionary<String,int,int?>(k => k , v => Runtime.toInt(v) , Runtime.getField(value, "expenses", 1198834971, true));
            this._lastResetTime = Runtime.getField_f(value, "lastResetTime", 287420486, true);
        }
        
        protected DispatchingDictionary<String,int,int?> _expenses;
        public event Action<DispatchingDictionary<String,int,int?>> expensesChanged;
        public DispatchingDictionary<String,int,int?> expenses {
            get { 
                return this._get_expenses();
            }
            
        }
        
        protected DispatchingDictionary<String,int,int?> _get_expenses() {
            return (DispatchingDictionary<String,int,int?>) _expenses;
        }
        
        protected double _lastResetTime;
        public event Action<double> lastResetTimeChanged;
        public double lastResetTime {
            get { 
                return this._get_lastResetTime();
            }
            
        }
        
        protected double _get_lastResetTime() {
            return (double) _lastResetTime;
        }
        
        public virtual bool Dispatch(Stack<String> path, object value) {
            var key = path.Pop();
            // isLast is true when more segments remain below this key; for example, the path
            // [lastResetTime] leaves Count at 0, so the value is assigned directly.
            var isLast = path.Count > 0;
            switch(key) {
                case "expenses":
                    if (!isLast) {
                        this._expenses = new DispatchingDictionary<String,int,int?>(k => k , v => Runtime.toInt(v), value);
                        if(this.expensesChanged != null) {
                            // Handlers receive the new dictionary instance after it is stored in
                            // the field.
                            this.expensesChanged(this._expenses);
                        }
                        
                    }
                    else {
                        expenses.Dispatch(path, value);
                    }
                    
                    break;
                
                case "lastResetTime":
                    if (!isLast) {
                        this._lastResetTime = Runtime.toDouble(value);
                        if(this.lastResetTimeChanged != null) {
                            this.lastResetTimeChanged(this._lastResetTime);
                        }
                        
                    }
                    else {
                        // lastResetTime is a plain number, so a deeper path into it is rejected
                        // with an exception.
                        throw(new Exception("Invalid change dispatch: lastResetTime"))        ;
                    }
                    
                    break;
                
                default :
                    // Restoring the key leaves the stack as it was before this call.
                    path.Push(key);
                    return false;
                
            }
            
            return true;
        }
        
    }
}
