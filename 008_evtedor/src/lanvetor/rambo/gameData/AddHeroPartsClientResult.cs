/*
 * Holds the client-side result of adding hero parts: an amount, optional defId and heroId, and a
 * nested AddHeroPartsClientResult_result holding the two outcome flags. The constructor reads a
 * snapshot and creates the nested result object from the result field. Dispatch applies
 * single-field changes and raises the matching Changed event. A change to result always replaces
 * the nested object, and longer paths under result are not forwarded; they throw like those under
 * the scalar fields.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
    public class AddHeroPartsClientResult : lanvetor.rambo.gameData.IDispatcher {
        protected int _amount;
        protected String _defId;
        /// <summary>
        /// Optional fields: _defId stays null and _heroId has no value when the snapshot omits
        /// them.
        /// </summary>
        protected Nullable<int> _heroId;
        protected lanvetor.rambo.gameData.AddHeroPartsClientResult_result _result;
        
        public event Action<lanvetor.rambo.gameData.AddHeroPartsClientResult_result> resultChanged;
        
        public event Action<Nullable<int>> heroIdChanged;
        
        public event Action<string> defIdChanged;
        
        public event Action<int> amountChanged;
        
        public lanvetor.rambo.gameData.AddHeroPartsClientResult_result result { get { return _get_result(); } }
        public Nullable<int> heroId { get { return _get_heroId(); } }
        public string defId { get { return _get_defId(); } }
        public int amount { get { return _get_amount(); } }
        
        public AddHeroPartsClientResult(object value) {
            // amount is required and truncated from double to int, so 12.0 becomes 12.
            _amount = ((int)(global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)));
            if (global::haxe.root.Reflect.hasField(value, "defId")) {
                _defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
            }
            if (global::haxe.root.Reflect.hasField(value, "heroId")) {
                _heroId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
            }
            // result has no hasField guard. The nested constructor then applies its own optional
            // checks to addedHero and addedParts.
            _result = new lanvetor.rambo.gameData.AddHeroPartsClientResult_result(global::haxe.lang.Runtime.getField(value, "result", 142895325, true));
        }
        
        protected int _get_amount() {
            return _amount;
        }
        
        protected String _get_defId() {
            return _defId;
        }
        
        protected Nullable<int> _get_heroId() {
            return _heroId;
        }
        
        protected lanvetor.rambo.gameData.AddHeroPartsClientResult_result _get_result() {
            return _result;
        }
        
        public virtual bool Dispatch(Stack<String> path, object value) {
            String head = path.Pop();
            bool isLeaf = ((int)(path.Count) > 0);
            if (((string)(head)) == "amount") {
                if (!isLeaf) {
                    _amount = global::haxe.lang.Runtime.toInt(value);
                    if (amountChanged != null) {
                        amountChanged(_amount);
                    }
                } else {
                    throw new global::System.Exception("Invalid change dispatch: amount");
                }
            }  else 
            {
                if (((string)(head)) == "defId") {
                    if (!isLeaf) {
                        // Null clears defId to null; anything else is converted with
                        // Runtime.toString.
                        _defId = ((value == null) ? null : global::haxe.lang.Runtime.toString(value));
                        if (defIdChanged != null) {
                            defIdChanged(_defId);
                        }
                    } else {
                        throw new global::System.Exception("Invalid change dispatch: defId");
                    }
                }   else 
                {
                    if (((string)(head)) == "heroId") {
                        if (!isLeaf) {
                            // A null heroId clears the value; otherwise Runtime.toInt converts it.
                            _heroId = ((value == null) ? default(Nullable<int>) : global::haxe.lang.Runtime.toInt(value));
                            if (heroIdChanged != null) {
                                heroIdChanged(_heroId);
                            }
                        } else {
                            throw new global::System.Exception("Invalid change dispatch: heroId");
                        }
                    }    else 
                    {
                        if (((string)(head)) == "result") {
                            if (!isLeaf) {
                                // A whole new nested object replaces the old one. References held
                                // to the previous result keep the old flags, and resultChanged
                                // hands out the new object.
                                _result = new lanvetor.rambo.gameData.AddHeroPartsClientResult_result(value);
                                if (resultChanged != null) {
                                    resultChanged(_result);
                                }
                            } else {
                                throw new global::System.Exception("Invalid change dispatch: result");
                            }
                        }     else 
                        {
                            // Unknown names are pushed back, so the caller gets the stack
                            // unchanged and a false result.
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
