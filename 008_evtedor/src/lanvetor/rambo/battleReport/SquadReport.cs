/*
 * Keeps one squad's record as typed fields copied from a dynamic object, and nests a hero record
 * that is built the same way. The constructor reads required fields directly and optional ones
 * only when they are present. Dispatch pops one path segment and either replaces the named field
 * and raises its event, or passes deeper "hero" paths on to the hero record's own Dispatch. A path
 * of "hero" over "level" therefore sets the hero's level and raises levelChanged on the hero, but
 * heroChanged does not fire.
 */
namespace lanvetor.rambo.battleReport {
    public class SquadReport : lanvetor.rambo.gameData.IDispatcher {
        public SquadReport(object value) {
            // The hero field stays null when it is absent. Once it is set, the raw object is
            // handed to SquadHeroReport, which reads its own fields from it.
            if (haxe.root.Reflect.hasField(value, "hero")) {
                this._hero = new lanvetor.rambo.battleReport.SquadHeroReport(haxe.lang.Runtime.getField(value, "hero", ((int) (1158363130) ), true));
            }
            if (haxe.root.Reflect.hasField(value, "replayIcon")) {
                this._replayIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "replayIcon", ((int) (271456832) ), true));
            }
            // Both counts are read as doubles and truncated toward zero by the int cast, so 4.0
            // becomes 4. There is no presence check, so the source object is expected to carry
            // both.
            this._squadCount = ((int) (haxe.lang.Runtime.getField_f(value, "squadCount", ((int) (1022632885) ), true)) );
            this._squadDead = ((int) (haxe.lang.Runtime.getField_f(value, "squadDead", ((int) (217403006) ), true)) );
            this._squadDef = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "squadDef", ((int) (1888449323) ), true));
            if (haxe.root.Reflect.hasField(value, "squadId")) {
                // squadId is nullable, so an absent id stays distinct from an id of 0.
                this._squadId = ((int?) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "squadId", ((int) (2059653429) ), true))) );
            }
        }
        
        protected int? _squadId;
        
        protected string _squadDef;
        
        protected int _squadDead;
        
        protected int _squadCount;
        
        protected string _replayIcon;
        
        protected lanvetor.rambo.battleReport.SquadHeroReport _hero;
        
        protected lanvetor.rambo.battleReport.SquadHeroReport _get_hero() {
            return this._hero;
        }
        
        
        protected string _get_replayIcon() {
            return this._replayIcon;
        }
        
        
        protected int _get_squadCount() {
            return this._squadCount;
        }
        
        
        protected int _get_squadDead() {
            return this._squadDead;
        }
        
        
        protected string _get_squadDef() {
            return this._squadDef;
        }
        
        
        protected int? _get_squadId() {
            return this._squadId;
        }
        
        
        /// <summary>
        /// Follows the same contract as the hero record's Dispatch. An unknown segment is pushed
        /// back and false is returned, so the caller's stack is left as it was.
        /// </summary>
        public virtual bool Dispatch(System.Collections.Generic.Stack<string> path, object value) {
            string _g = path.Pop();
            // True while more segments remain below the popped one, which means the change is
            // addressed to something nested inside the field.
            bool isFinal = path.Count > 0;
            switch (_g) {
                case "hero":
                    if (!(isFinal)) {
                        // A null value clears the hero. Any other value builds a fresh record, and
                        // handlers attached to the old record's events are not moved to the new
                        // one.
                        this._hero = ((value == null) ? (null) : (new lanvetor.rambo.battleReport.SquadHeroReport(value)));
                        if ((this.heroChanged != null)) {
                            this.heroChanged(this._hero);
                        }
                    }
                    
                    else {
                        // Passes the rest of the path to the current hero, which must not be null.
                        // heroChanged is not raised for nested changes, and the nested call's
                        // result is not used.
                        this.hero.Dispatch(path, value);
                    }
                    
                    break;
                
                case "replayIcon":
                    if (!(isFinal)) {
                        this._replayIcon = ((value == null) ? (null) : (haxe.lang.Runtime.toString(value)));
                        if ((this.replayIconChanged != null)) {
                            this.replayIconChanged(this._replayIcon);
                        }
                    }
                    
                    else {
                        // String and number fields hold nothing nested, so a deeper path ending at
                        // one of them throws an exception.
                        throw new System.Exception("Invalid change dispatch: replayIcon");
                    }
                    
                    break;
                
                case "squadCount":
                    if (!(isFinal)) {
                        // The count is converted with toInt and stored as a plain int;
                        // squadCountChanged receives the new value.
                        this._squadCount = haxe.lang.Runtime.toInt(value);
                        if ((this.squadCountChanged != null)) {
                            this.squadCountChanged(this._squadCount);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: squadCount");
                    }
                    
                    break;
                
                case "squadDead":
                    if (!(isFinal)) {
                        this._squadDead = haxe.lang.Runtime.toInt(value);
                        if ((this.squadDeadChanged != null)) {
                            this.squadDeadChanged(this._squadDead);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: squadDead");
                    }
                    
                    break;
                
                case "squadDef":
                    if (!(isFinal)) {
                        this._squadDef = haxe.lang.Runtime.toString(value);
                        if ((this.squadDefChanged != null)) {
                            this.squadDefChanged(this._squadDef);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: squadDef");
                    }
                    
                    break;
                
                case "squadId":
                    if (!(isFinal)) {
                        // A null value gives an empty int? rather than 0.
                        this._squadId = ((value == null) ? (default(int?)) : (haxe.lang.Runtime.toInt(value)));
                        if ((this.squadIdChanged != null)) {
                            this.squadIdChanged(this._squadId);
                        }
                    }
                    
                    else {
                        throw new System.Exception("Invalid change dispatch: squadId");
                    }
                    
                    break;
                
                default:
                    path.Push(_g);
                    return false;
                
            }
            
            return true;
        }
        
        public event System.Action<int?> squadIdChanged;
        
        public event System.Action<string> squadDefChanged;
        
        public event System.Action<int> squadDeadChanged;
        
        public event System.Action<int> squadCountChanged;
        
        public event System.Action<string> replayIconChanged;
        
        public event System.Action<lanvetor.rambo.battleReport.SquadHeroReport> heroChanged;
        
        public int? squadId {
            get {
                return this._get_squadId();
            }
        }
        
        
        public string squadDef {
            get {
                return this._get_squadDef();
            }
        }
        
        
        public int squadDead {
            get {
                return this._get_squadDead();
            }
        }
        
        
        public int squadCount {
            get {
                return this._get_squadCount();
            }
        }
        
        
        public string replayIcon {
            get {
                return this._get_replayIcon();
            }
        }
        
        
        public lanvetor.rambo.battleReport.SquadHeroReport hero {
            get {
                return this._get_hero();
            }
        }
        
    }
}
