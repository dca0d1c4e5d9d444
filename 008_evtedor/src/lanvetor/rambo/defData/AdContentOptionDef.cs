/*
 * Parses an ad placement option from a dynamic Haxe object into typed, read-only fields.
 * adProvider, id, parameters, placementType, priority and rewardType are read without a presence
 * check. Every other key is guarded by Reflect.hasField and stays null when missing. Flags and
 * thresholds use Nullable types so that an absent value stays distinct from false or 0.
 * playerPermission and spawnTime are parsed at once into their own Def types. parameters is copied
 * into a string-to-string Dictionary, with each value converted by Runtime.toString.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class AdContentOptionDef
    {
        /// <summary>
        /// The reads run in the order shown, and only this constructor writes the fields. Any
        /// consumer logic that filters by these values is outside this class.
        /// </summary>
        public AdContentOptionDef(object value)
        {
            this._adProvider = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "adProvider", 1064312116, true));
            // battleType stays null unless the key exists. No default string is supplied.
            if (haxe.root.Reflect.hasField(value, "battleType"))
            {
                this._battleType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
            }
            
            // The two flags go through Runtime.toBool into Nullable<bool>. An absent key leaves
            // null, so a consumer can tell unset from false, and this class gives null no meaning
            // of its own.
            if (haxe.root.Reflect.hasField(value, "enableForPayingUsers"))
            {
                this._enableForPayingUsers = ((System.Nullable<bool>) (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "enableForPayingUsers", 1360553544, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "enabled"))
            {
                this._enabled = ((System.Nullable<bool>) (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "enabled", 2117141633, true))) );
            }
            
            // id is read without a presence check and converted with Runtime.toString.
            this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
            // The four min thresholds are each read only when present, through Runtime.toInt into
            // Nullable<int>. A missing key gives null rather than 0. For example, an entry that
            // has minUserLevel but no minSessionNumber gets a number for the first and null for
            // the second.
            if (haxe.root.Reflect.hasField(value, "minHeadquartersLevel"))
            {
                this._minHeadquartersLevel = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minHeadquartersLevel", 1931506219, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "minMoneySpent"))
            {
                this._minMoneySpent = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minMoneySpent", 1216916800, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "minSessionNumber"))
            {
                this._minSessionNumber = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minSessionNumber", 1789419981, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "minUserLevel"))
            {
                this._minUserLevel = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "minUserLevel", 935579463, true))) );
            }
            
            {
                // parameters is read without a presence check. Its nested object is flattened into
                // a dictionary, and an object with no fields gives an empty dictionary, not null.
                object parameterValues = haxe.lang.Runtime.getField(value, "parameters", 1367260842, true);
                System.Collections.Generic.Dictionary<string, string> parameterMap = new System.Collections.Generic.Dictionary<string, string>();
                {
                    int index = 0;
                    // Field names come from Reflect.fields. index is advanced before the Add call,
                    // so each name is visited once.
                    haxe.root.Array fieldNames = haxe.root.Reflect.fields(parameterValues);
                    
                    while (index < fieldNames.length)
                    {
                        string field = haxe.lang.Runtime.toString(fieldNames.__get(index));
                        index++;
                        // Each value is converted with Runtime.toString, so a non-string source
                        // value is stored as text. Dictionary.Add throws ArgumentException if a
                        // key repeats.
                        parameterMap.Add(field, haxe.lang.Runtime.toString(haxe.root.Reflect.field(parameterValues, field)));
                    }
                    
                }
                
                this._parameters = parameterMap;
            }
            
            // placementType is a required string read.
            this._placementType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "placementType", 1801199423, true));
            if (haxe.root.Reflect.hasField(value, "playerPermission"))
            {
                // _playerPermission is built as a PermissionForPlayerClassesDef only when the key
                // exists, and stays null otherwise.
                this._playerPermission = new lanvetor.rambo.defData.PermissionForPlayerClassesDef(haxe.lang.Runtime.getField(value, "playerPermission", 183682000, true));
            }
            
            // priority is read without a presence check, and the int cast truncates any fraction
            // toward zero. For example, 3.8 becomes 3.
            this._priority = ((int) (haxe.lang.Runtime.getField_f(value, "priority", 993950564, true)) );
            // rewardCount and rewardResource are both optional and checked separately. A present
            // count with an absent resource therefore leaves _rewardResource null.
            if (haxe.root.Reflect.hasField(value, "rewardCount"))
            {
                this._rewardCount = ((System.Nullable<int>) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "rewardCount", 1485948640, true))) );
            }
            
            if (haxe.root.Reflect.hasField(value, "rewardResource"))
            {
                this._rewardResource = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "rewardResource", 237747037, true));
            }
            
            // rewardType is a required string read.
            this._rewardType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "rewardType", 320871881, true));
            if (haxe.root.Reflect.hasField(value, "spawnTime"))
            {
                // _spawnTime is parsed as a VideoOfferSpawnTimeDef only when the key exists, and
                // stays null otherwise.
                this._spawnTime = new lanvetor.rambo.defData.VideoOfferSpawnTimeDef(haxe.lang.Runtime.getField(value, "spawnTime", 747098088, true));
            }
            
            if (haxe.root.Reflect.hasField(value, "speedupSpan"))
            {
                this._speedupSpan = ((System.Nullable<double>) (haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "speedupSpan", 148549004, true))) );
            }
            
        }

        
        protected string _adProvider;
        
        protected string _battleType;
        
        /// <summary>
        /// A null value means the key was absent. _enabled follows the same rule.
        /// </summary>
        protected System.Nullable<bool> _enableForPayingUsers;
        
        protected System.Nullable<bool> _enabled;
        
        protected string _id;
        
        /// <summary>
        /// Each of the four min fields holds null when its key was absent, not 0.
        /// </summary>
        protected System.Nullable<int> _minHeadquartersLevel;
        
        protected System.Nullable<int> _minMoneySpent;
        
        protected System.Nullable<int> _minSessionNumber;
        
        protected System.Nullable<int> _minUserLevel;
        
        /// <summary>
        /// This dictionary is never null after construction. It is empty when the source object has
        /// no fields.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, string> _parameters;
        
        protected string _placementType;
        
        protected lanvetor.rambo.defData.PermissionForPlayerClassesDef _playerPermission;
        
        protected int _priority;
        
        protected System.Nullable<int> _rewardCount;
        
        protected string _rewardResource;
        
        protected string _rewardType;
        
        protected lanvetor.rambo.defData.VideoOfferSpawnTimeDef _spawnTime;
        
        protected System.Nullable<double> _speedupSpan;
        
        public System.Nullable<double> speedupSpan
        {
            get
            {
                return this._get_speedupSpan();
            }
            
        }
        
        
        public lanvetor.rambo.defData.VideoOfferSpawnTimeDef spawnTime
        {
            get
            {
                return this._get_spawnTime();
            }
            
        }
        
        
        public string rewardType
        {
            get
            {
                return this._get_rewardType();
            }
            
        }
        
        
        public string rewardResource
        {
            get
            {
                return this._get_rewardResource();
            }
            
        }
        
        
        public System.Nullable<int> rewardCount
        {
            get
            {
                return this._get_rewardCount();
            }
            
        }
        
        
        public int priority
        {
            get
            {
                return this._get_priority();
            }
            
        }
        
        
        public lanvetor.rambo.defData.PermissionForPlayerClassesDef playerPermission
        {
            get
            {
                return this._get_playerPermission();
            }
            
        }
        
        
        public string placementType
        {
            get
            {
                return this._get_placementType();
            }
            
        }
        
        
        /// <summary>
        /// The getter returns the stored dictionary itself, so a caller's changes are seen by every
        /// later reader.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> parameters
        {
            get
            {
                return this._get_parameters();
            }
            
        }
        
        
        public System.Nullable<int> minUserLevel
        {
            get
            {
                return this._get_minUserLevel();
            }
            
        }
        
        
        public System.Nullable<int> minSessionNumber
        {
            get
            {
                return this._get_minSessionNumber();
            }
            
        }
        
        
        public System.Nullable<int> minMoneySpent
        {
            get
            {
                return this._get_minMoneySpent();
            }
            
        }
        
        
        public System.Nullable<int> minHeadquartersLevel
        {
            get
            {
                return this._get_minHeadquartersLevel();
            }
            
        }
        
        
        public string id
        {
            get
            {
                return this._get_id();
            }
            
        }
        
        
        public System.Nullable<bool> enabled
        {
            get
            {
                return this._get_enabled();
            }
            
        }
        
        
        public System.Nullable<bool> enableForPayingUsers
        {
            get
            {
                return this._get_enableForPayingUsers();
            }
            
        }
        
        
        public string battleType
        {
            get
            {
                return this._get_battleType();
            }
            
        }
        
        
        public string adProvider
        {
            get
            {
                return this._get_adProvider();
            }
            
        }
        
        
        protected string _get_adProvider()
        {
            return this._adProvider;
        }
        
        
        protected string _get_battleType()
        {
            return this._battleType;
        }
        
        
        protected System.Nullable<bool> _get_enableForPayingUsers()
        {
            return this._enableForPayingUsers;
        }
        
        
        protected System.Nullable<bool> _get_enabled()
        {
            return this._enabled;
        }
        
        
        protected string _get_id()
        {
            return this._id;
        }
        
        
        protected System.Nullable<int> _get_minHeadquartersLevel()
        {
            return this._minHeadquartersLevel;
        }
        
        
        protected System.Nullable<int> _get_minMoneySpent()
        {
            return this._minMoneySpent;
        }
        
        
        protected System.Nullable<int> _get_minSessionNumber()
        {
            return this._minSessionNumber;
        }
        
        
        protected System.Nullable<int> _get_minUserLevel()
        {
            return this._minUserLevel;
        }
        
        
        protected System.Collections.Generic.Dictionary<string, string> _get_parameters()
        {
            return this._parameters;
        }
        
        
        protected string _get_placementType()
        {
            return this._placementType;
        }
        
        
        protected lanvetor.rambo.defData.PermissionForPlayerClassesDef _get_playerPermission()
        {
            return this._playerPermission;
        }
        
        
        protected int _get_priority()
        {
            return this._priority;
        }
        
        
        protected System.Nullable<int> _get_rewardCount()
        {
            return this._rewardCount;
        }
        
        
        protected string _get_rewardResource()
        {
            return this._rewardResource;
        }
        
        
        protected string _get_rewardType()
        {
            return this._rewardType;
        }
        
        
        protected lanvetor.rambo.defData.VideoOfferSpawnTimeDef _get_spawnTime()
        {
            return this._spawnTime;
        }
        
        
        protected System.Nullable<double> _get_speedupSpan()
        {
            return this._speedupSpan;
        }
        
    }
}
