/*
 * Holds one condition definition as a set of optional entries. Each entry is a nullable flag, a
 * string, a string array or a nested condition object, and each is kept current when changes
 * arrive by property path. The constructor fills only the entries whose keys exist on a dynamic
 * source object, reading them through the Haxe runtime reflection helpers, so every other entry
 * stays null. After construction the public properties are read-only, and Dispatch is the only way
 * to change an entry. Dispatch pops a property name off a path stack, then either replaces a leaf
 * value and raises the matching Changed event, or hands the rest of the path to a nested object.
 * Names it does not know are pushed back and reported with false, leaving the stack as it was.
 */
using haxe.root;
using System;
using System.Collections.Generic;
namespace lanvetor.rambo.defData{
	/// <summary>
	/// Every entry follows one pattern: a protected backing field, a protected _get_ reader that
	/// the public property goes through, and a public Changed event raised only from Dispatch.
	/// Dispatch is virtual and the fields are protected, so a subclass can read or replace entries
	/// directly without raising any event.
	/// </summary>
	public class ConditionDef : global::lanvetor.rambo.gameData.IDispatcher{
		/// <summary>
		/// value is a dynamic object whose keys match the property names. Each key is checked with
		/// Reflect.hasField before it is read, so a missing key leaves its field null instead of
		/// failing. No Changed event is raised here, because no handler can be attached before the
		/// object exists. Unlike Dispatch, these reads have no null guard: a key that is present
		/// with a null value is passed straight to the conversion or the nested constructor.
		/// </summary>
		public ConditionDef(object value){
			// Flag entries are read with Runtime.toBool and wrapped as a nullable bool. A present
			// key gives a true or false value, and null remains only for an absent key.
			if (global::haxe.root.Reflect.hasField(value, "addHeroSkill")) this._addHeroSkill = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "addHeroSkill", 969262294, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "boostHero")) this._boostHero = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "boostHero", 176314557, true))) )) );
			// The array entry is copied element by element into a new string[], so the stored
			// array is not the source array object.
			if (global::haxe.root.Reflect.hasField(value, "buildMapItem")) {
				global::haxe.root.Array _this = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "buildMapItem", 1024698433, true))) ;
				// len is both the size of the new array and the loop counter, which counts down to
				// zero.
				int len = _this.length;
				string[] _this1 = new string[len];
				// Fills from the last index to the first: for a three-element source it writes
				// index 2, then 1, then 0, converting each element with Runtime.toString. An empty
				// source skips the loop and stores an empty array, not null.
				while ((  ( 0 != len ) )){
					_this1[( len - 1 )] = global::haxe.lang.Runtime.toString(_this.__get(( len - 1 )));
					 --len;
				}
				
				// Assigned only after the copy finishes, so the field never holds a partly filled
				// array.
				this._buildMapItem = ((string[]) (_this1) );
			}
			
			// Nested entries are given the raw field value and built by their own constructors.
			// This object keeps the new instance and later forwards deeper paths to it.
			if (global::haxe.root.Reflect.hasField(value, "captureCell")) this._captureCell = new global::lanvetor.rambo.defData.ConditionDef_captureCell(global::haxe.lang.Runtime.getField(value, "captureCell", 1354881352, true));
			// String entries are converted with Runtime.toString rather than cast, so the stored
			// value is the runtime's string form of whatever the key holds.
			if (global::haxe.root.Reflect.hasField(value, "captureResource")) this._captureResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "captureResource", 1548803956, true));
			if (global::haxe.root.Reflect.hasField(value, "clearObstacle")) this._clearObstacle = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "clearObstacle", 1902308604, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "collectContractReward")) this._collectContractReward = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "collectContractReward", 1306072939, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "collectHeroTomb")) this._collectHeroTomb = new global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb(global::haxe.lang.Runtime.getField(value, "collectHeroTomb", 780754548, true));
			if (global::haxe.root.Reflect.hasField(value, "collectResource")) this._collectResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "collectResource", 1722775704, true));
			// competitionGame is the one nested entry with its own named definition type; it is
			// built and forwarded to the same way as the other nested entries.
			if (global::haxe.root.Reflect.hasField(value, "competitionGame")) this._competitionGame = new global::lanvetor.rambo.defData.CompetitionGameConditionDef(global::haxe.lang.Runtime.getField(value, "competitionGame", 1539337809, true));
			if (global::haxe.root.Reflect.hasField(value, "completeContract")) this._completeContract = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "completeContract", 161512683, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "completeMission")) this._completeMission = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "completeMission", 1602379923, true));
			if (global::haxe.root.Reflect.hasField(value, "completeResearch")) this._completeResearch = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "completeResearch", 357886260, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "controlCell")) this._controlCell = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "controlCell", 116206495, true));
			if (global::haxe.root.Reflect.hasField(value, "craftEquipment")) this._craftEquipment = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "craftEquipment", 419220366, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "defendBase")) this._defendBase = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "defendBase", 1134844519, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "donateClanResource")) this._donateClanResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "donateClanResource", 997813971, true));
			if (global::haxe.root.Reflect.hasField(value, "finishClanWar")) this._finishClanWar = new global::lanvetor.rambo.defData.ConditionDef_finishClanWar(global::haxe.lang.Runtime.getField(value, "finishClanWar", 851632863, true));
			if (global::haxe.root.Reflect.hasField(value, "finishMission")) this._finishMission = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "finishMission", 1681465, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "finishTournament")) this._finishTournament = new global::lanvetor.rambo.defData.ConditionDef_finishTournament(global::haxe.lang.Runtime.getField(value, "finishTournament", 1935550492, true));
			if (global::haxe.root.Reflect.hasField(value, "fuseHero")) this._fuseHero = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "fuseHero", 500185147, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "gainHeroBoostConsumables")) this._gainHeroBoostConsumables = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "gainHeroBoostConsumables", 471995974, true));
			if (global::haxe.root.Reflect.hasField(value, "gainHeroExperience")) this._gainHeroExperience = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "gainHeroExperience", 418721571, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "gainRating")) this._gainRating = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "gainRating", 259490300, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "gainReputation")) this._gainReputation = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "gainReputation", 2038241688, true));
			if (global::haxe.root.Reflect.hasField(value, "getHeroParts")) this._getHeroParts = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "getHeroParts", 150944592, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "getHeroes")) this._getHeroes = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "getHeroes", 77302814, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "haveRating")) this._haveRating = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "haveRating", 1091606693, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "joinClan")) this._joinClan = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "joinClan", 886703328, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "openCell")) this._openCell = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "openCell", 1660485260, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "openChest")) this._openChest = ((global::System.Nullable<bool>) (((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "openChest", 953947799, true))) )) );
			if (global::haxe.root.Reflect.hasField(value, "spendResource")) this._spendResource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "spendResource", 1670858316, true));
			if (global::haxe.root.Reflect.hasField(value, "upgradeMapItemTo")) this._upgradeMapItemTo = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "upgradeMapItemTo", 1175768302, true));
			// Last key read. Each check touches only its own field, so the order of these
			// statements has no effect on the result.
			if (global::haxe.root.Reflect.hasField(value, "winBattle")) this._winBattle = new global::lanvetor.rambo.defData.ConditionDef_winBattle(global::haxe.lang.Runtime.getField(value, "winBattle", 1821564532, true));
		}
		
		
		#region addHeroSkill
		/// <summary>
		/// Raised by Dispatch after _addHeroSkill is written, with the new value, including null
		/// when a change clears the entry.
		/// </summary>
		public event Action<global::System.Nullable<bool>> addHeroSkillChanged;
		public global::System.Nullable<bool> addHeroSkill{
			get{
				return this._get_addHeroSkill();
			}
		}
		
		
		/// <summary>
		/// Null means the key was absent at construction or a change cleared it, which is distinct
		/// from an explicit false.
		/// </summary>
		protected global::System.Nullable<bool> _addHeroSkill;
		/// <summary>
		/// The public property reads through this method, which is not virtual, so the property and
		/// the field always agree.
		/// </summary>
		protected global::System.Nullable<bool> _get_addHeroSkill(){
			return this._addHeroSkill;
		}
		#endregion
		
		#region boostHero
		/// <summary>
		/// Fired from Dispatch only, once _boostHero already holds the new value.
		/// </summary>
		public event Action<global::System.Nullable<bool>> boostHeroChanged;
		public global::System.Nullable<bool> boostHero{
			get{
				return this._get_boostHero();
			}
		}
		
		
		/// <summary>
		/// Null when boostHero was absent from the source or later cleared.
		/// </summary>
		protected global::System.Nullable<bool> _boostHero;
		protected global::System.Nullable<bool> _get_boostHero(){
			return this._boostHero;
		}
		#endregion
		
		#region buildMapItem
		/// <summary>
		/// Handlers receive the stored array itself, so editing its elements changes this entry
		/// without any event firing.
		/// </summary>
		public event Action<string[]> buildMapItemChanged;
		public string[] buildMapItem{
			get{
				return this._get_buildMapItem();
			}
		}
		
		
		/// <summary>
		/// Null when the key was absent or a change cleared it; an empty array means the key was
		/// present with no items.
		/// </summary>
		protected string[] _buildMapItem;
		protected string[] _get_buildMapItem(){
			return this._buildMapItem;
		}
		#endregion
		
		#region captureCell
		/// <summary>
		/// Fires only when the whole captureCell object is replaced or cleared. Changes forwarded
		/// into the nested object by a deeper path do not raise it.
		/// </summary>
		public event Action<global::lanvetor.rambo.defData.ConditionDef_captureCell> captureCellChanged;
		public global::lanvetor.rambo.defData.ConditionDef_captureCell captureCell{
			get{
				return this._get_captureCell();
			}
		}
		
		
		/// <summary>
		/// Must be non-null before a deeper path that starts with captureCell is dispatched,
		/// because forwarding dereferences it directly.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_captureCell _captureCell;
		protected global::lanvetor.rambo.defData.ConditionDef_captureCell _get_captureCell(){
			return this._captureCell;
		}
		#endregion
		
		#region captureResource
		/// <summary>
		/// Receives the converted string, or null when a change clears captureResource.
		/// </summary>
		public event Action<string> captureResourceChanged;
		public string captureResource{
			get{
				return this._get_captureResource();
			}
		}
		
		
		/// <summary>
		/// Null when captureResource was absent or cleared.
		/// </summary>
		protected string _captureResource;
		protected string _get_captureResource(){
			return this._captureResource;
		}
		#endregion
		
		#region clearObstacle
		/// <summary>
		/// Fired after _clearObstacle is replaced. Dispatch does not compare old and new values, so
		/// a repeated identical value still raises it.
		/// </summary>
		public event Action<global::System.Nullable<bool>> clearObstacleChanged;
		public global::System.Nullable<bool> clearObstacle{
			get{
				return this._get_clearObstacle();
			}
		}
		
		
		protected global::System.Nullable<bool> _clearObstacle;
		protected global::System.Nullable<bool> _get_clearObstacle(){
			return this._clearObstacle;
		}
		#endregion
		
		#region collectContractReward
		/// <summary>
		/// Fired with the new nullable flag once _collectContractReward is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> collectContractRewardChanged;
		public global::System.Nullable<bool> collectContractReward{
			get{
				return this._get_collectContractReward();
			}
		}
		
		
		protected global::System.Nullable<bool> _collectContractReward;
		protected global::System.Nullable<bool> _get_collectContractReward(){
			return this._collectContractReward;
		}
		#endregion
		
		#region collectHeroTomb
		/// <summary>
		/// Raised when the whole collectHeroTomb object is replaced, not for changes dispatched
		/// into it.
		/// </summary>
		public event Action<global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb> collectHeroTombChanged;
		public global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb collectHeroTomb{
			get{
				return this._get_collectHeroTomb();
			}
		}
		
		
		/// <summary>
		/// Must be set before deeper paths under collectHeroTomb arrive, because forwarding does
		/// not check for null.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb _collectHeroTomb;
		protected global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb _get_collectHeroTomb(){
			return this._collectHeroTomb;
		}
		#endregion
		
		#region collectResource
		/// <summary>
		/// Receives the new collectResource string or null.
		/// </summary>
		public event Action<string> collectResourceChanged;
		public string collectResource{
			get{
				return this._get_collectResource();
			}
		}
		
		
		protected string _collectResource;
		protected string _get_collectResource(){
			return this._collectResource;
		}
		#endregion
		
		#region competitionGame
		/// <summary>
		/// Raised when competitionGame is replaced or cleared. Changes dispatched deeper stay
		/// inside the CompetitionGameConditionDef instance and do not raise it.
		/// </summary>
		public event Action<global::lanvetor.rambo.defData.CompetitionGameConditionDef> competitionGameChanged;
		public global::lanvetor.rambo.defData.CompetitionGameConditionDef competitionGame{
			get{
				return this._get_competitionGame();
			}
		}
		
		
		/// <summary>
		/// Forwarding into this field requires it to be non-null.
		/// </summary>
		protected global::lanvetor.rambo.defData.CompetitionGameConditionDef _competitionGame;
		protected global::lanvetor.rambo.defData.CompetitionGameConditionDef _get_competitionGame(){
			return this._competitionGame;
		}
		#endregion
		
		#region completeContract
		/// <summary>
		/// Fired after _completeContract is written by Dispatch.
		/// </summary>
		public event Action<global::System.Nullable<bool>> completeContractChanged;
		public global::System.Nullable<bool> completeContract{
			get{
				return this._get_completeContract();
			}
		}
		
		
		protected global::System.Nullable<bool> _completeContract;
		protected global::System.Nullable<bool> _get_completeContract(){
			return this._completeContract;
		}
		#endregion
		
		#region completeMission
		/// <summary>
		/// Receives the new completeMission string or null.
		/// </summary>
		public event Action<string> completeMissionChanged;
		public string completeMission{
			get{
				return this._get_completeMission();
			}
		}
		
		
		protected string _completeMission;
		protected string _get_completeMission(){
			return this._completeMission;
		}
		#endregion
		
		#region completeResearch
		/// <summary>
		/// Fired after _completeResearch is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> completeResearchChanged;
		public global::System.Nullable<bool> completeResearch{
			get{
				return this._get_completeResearch();
			}
		}
		
		
		protected global::System.Nullable<bool> _completeResearch;
		protected global::System.Nullable<bool> _get_completeResearch(){
			return this._completeResearch;
		}
		#endregion
		
		#region controlCell
		/// <summary>
		/// Receives the new controlCell string or null.
		/// </summary>
		public event Action<string> controlCellChanged;
		public string controlCell{
			get{
				return this._get_controlCell();
			}
		}
		
		
		protected string _controlCell;
		protected string _get_controlCell(){
			return this._controlCell;
		}
		#endregion
		
		#region craftEquipment
		/// <summary>
		/// Fired after _craftEquipment is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> craftEquipmentChanged;
		public global::System.Nullable<bool> craftEquipment{
			get{
				return this._get_craftEquipment();
			}
		}
		
		
		protected global::System.Nullable<bool> _craftEquipment;
		protected global::System.Nullable<bool> _get_craftEquipment(){
			return this._craftEquipment;
		}
		#endregion
		
		#region defendBase
		/// <summary>
		/// Fired after _defendBase is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> defendBaseChanged;
		public global::System.Nullable<bool> defendBase{
			get{
				return this._get_defendBase();
			}
		}
		
		
		protected global::System.Nullable<bool> _defendBase;
		protected global::System.Nullable<bool> _get_defendBase(){
			return this._defendBase;
		}
		#endregion
		
		#region donateClanResource
		/// <summary>
		/// Receives the new donateClanResource string or null.
		/// </summary>
		public event Action<string> donateClanResourceChanged;
		public string donateClanResource{
			get{
				return this._get_donateClanResource();
			}
		}
		
		
		protected string _donateClanResource;
		protected string _get_donateClanResource(){
			return this._donateClanResource;
		}
		#endregion
		
		#region finishClanWar
		/// <summary>
		/// Raised on replacement or clearing of the finishClanWar object only.
		/// </summary>
		public event Action<global::lanvetor.rambo.defData.ConditionDef_finishClanWar> finishClanWarChanged;
		public global::lanvetor.rambo.defData.ConditionDef_finishClanWar finishClanWar{
			get{
				return this._get_finishClanWar();
			}
		}
		
		
		/// <summary>
		/// Must be non-null before a deeper finishClanWar path is dispatched.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_finishClanWar _finishClanWar;
		protected global::lanvetor.rambo.defData.ConditionDef_finishClanWar _get_finishClanWar(){
			return this._finishClanWar;
		}
		#endregion
		
		#region finishMission
		/// <summary>
		/// Fired after _finishMission is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> finishMissionChanged;
		public global::System.Nullable<bool> finishMission{
			get{
				return this._get_finishMission();
			}
		}
		
		
		protected global::System.Nullable<bool> _finishMission;
		protected global::System.Nullable<bool> _get_finishMission(){
			return this._finishMission;
		}
		#endregion
		
		#region finishTournament
		/// <summary>
		/// Raised on replacement or clearing of the finishTournament object only.
		/// </summary>
		public event Action<global::lanvetor.rambo.defData.ConditionDef_finishTournament> finishTournamentChanged;
		public global::lanvetor.rambo.defData.ConditionDef_finishTournament finishTournament{
			get{
				return this._get_finishTournament();
			}
		}
		
		
		/// <summary>
		/// Must be non-null before a deeper finishTournament path is dispatched.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_finishTournament _finishTournament;
		protected global::lanvetor.rambo.defData.ConditionDef_finishTournament _get_finishTournament(){
			return this._finishTournament;
		}
		#endregion
		
		#region fuseHero
		/// <summary>
		/// Fired after _fuseHero is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> fuseHeroChanged;
		public global::System.Nullable<bool> fuseHero{
			get{
				return this._get_fuseHero();
			}
		}
		
		
		protected global::System.Nullable<bool> _fuseHero;
		protected global::System.Nullable<bool> _get_fuseHero(){
			return this._fuseHero;
		}
		#endregion
		
		#region gainHeroBoostConsumables
		/// <summary>
		/// Receives the new gainHeroBoostConsumables string or null.
		/// </summary>
		public event Action<string> gainHeroBoostConsumablesChanged;
		public string gainHeroBoostConsumables{
			get{
				return this._get_gainHeroBoostConsumables();
			}
		}
		
		
		protected string _gainHeroBoostConsumables;
		protected string _get_gainHeroBoostConsumables(){
			return this._gainHeroBoostConsumables;
		}
		#endregion
		
		#region gainHeroExperience
		/// <summary>
		/// Fired after _gainHeroExperience is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> gainHeroExperienceChanged;
		public global::System.Nullable<bool> gainHeroExperience{
			get{
				return this._get_gainHeroExperience();
			}
		}
		
		
		protected global::System.Nullable<bool> _gainHeroExperience;
		protected global::System.Nullable<bool> _get_gainHeroExperience(){
			return this._gainHeroExperience;
		}
		#endregion
		
		#region gainRating
		/// <summary>
		/// Fired after _gainRating is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> gainRatingChanged;
		public global::System.Nullable<bool> gainRating{
			get{
				return this._get_gainRating();
			}
		}
		
		
		protected global::System.Nullable<bool> _gainRating;
		protected global::System.Nullable<bool> _get_gainRating(){
			return this._gainRating;
		}
		#endregion
		
		#region gainReputation
		/// <summary>
		/// Receives the new gainReputation string or null.
		/// </summary>
		public event Action<string> gainReputationChanged;
		public string gainReputation{
			get{
				return this._get_gainReputation();
			}
		}
		
		
		protected string _gainReputation;
		protected string _get_gainReputation(){
			return this._gainReputation;
		}
		#endregion
		
		#region getHeroParts
		/// <summary>
		/// Fired after _getHeroParts is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> getHeroPartsChanged;
		public global::System.Nullable<bool> getHeroParts{
			get{
				return this._get_getHeroParts();
			}
		}
		
		
		protected global::System.Nullable<bool> _getHeroParts;
		protected global::System.Nullable<bool> _get_getHeroParts(){
			return this._getHeroParts;
		}
		#endregion
		
		#region getHeroes
		/// <summary>
		/// Fired after _getHeroes is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> getHeroesChanged;
		public global::System.Nullable<bool> getHeroes{
			get{
				return this._get_getHeroes();
			}
		}
		
		
		protected global::System.Nullable<bool> _getHeroes;
		protected global::System.Nullable<bool> _get_getHeroes(){
			return this._getHeroes;
		}
		#endregion
		
		#region haveRating
		/// <summary>
		/// Fired after _haveRating is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> haveRatingChanged;
		public global::System.Nullable<bool> haveRating{
			get{
				return this._get_haveRating();
			}
		}
		
		
		protected global::System.Nullable<bool> _haveRating;
		protected global::System.Nullable<bool> _get_haveRating(){
			return this._haveRating;
		}
		#endregion
		
		#region joinClan
		/// <summary>
		/// Fired after _joinClan is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> joinClanChanged;
		public global::System.Nullable<bool> joinClan{
			get{
				return this._get_joinClan();
			}
		}
		
		
		protected global::System.Nullable<bool> _joinClan;
		protected global::System.Nullable<bool> _get_joinClan(){
			return this._joinClan;
		}
		#endregion
		
		#region openCell
		/// <summary>
		/// Fired after _openCell is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> openCellChanged;
		public global::System.Nullable<bool> openCell{
			get{
				return this._get_openCell();
			}
		}
		
		
		protected global::System.Nullable<bool> _openCell;
		protected global::System.Nullable<bool> _get_openCell(){
			return this._openCell;
		}
		#endregion
		
		#region openChest
		/// <summary>
		/// Fired after _openChest is written.
		/// </summary>
		public event Action<global::System.Nullable<bool>> openChestChanged;
		public global::System.Nullable<bool> openChest{
			get{
				return this._get_openChest();
			}
		}
		
		
		protected global::System.Nullable<bool> _openChest;
		protected global::System.Nullable<bool> _get_openChest(){
			return this._openChest;
		}
		#endregion
		
		#region spendResource
		/// <summary>
		/// Receives the new spendResource string or null.
		/// </summary>
		public event Action<string> spendResourceChanged;
		public string spendResource{
			get{
				return this._get_spendResource();
			}
		}
		
		
		protected string _spendResource;
		protected string _get_spendResource(){
			return this._spendResource;
		}
		#endregion
		
		#region upgradeMapItemTo
		/// <summary>
		/// Receives the new upgradeMapItemTo string or null.
		/// </summary>
		public event Action<string> upgradeMapItemToChanged;
		public string upgradeMapItemTo{
			get{
				return this._get_upgradeMapItemTo();
			}
		}
		
		
		protected string _upgradeMapItemTo;
		protected string _get_upgradeMapItemTo(){
			return this._upgradeMapItemTo;
		}
		#endregion
		
		#region winBattle
		/// <summary>
		/// Raised on replacement or clearing of the winBattle object only, not for changes
		/// forwarded into it.
		/// </summary>
		public event Action<global::lanvetor.rambo.defData.ConditionDef_winBattle> winBattleChanged;
		public global::lanvetor.rambo.defData.ConditionDef_winBattle winBattle{
			get{
				return this._get_winBattle();
			}
		}
		
		
		/// <summary>
		/// Must be non-null before a deeper winBattle path is dispatched.
		/// </summary>
		protected global::lanvetor.rambo.defData.ConditionDef_winBattle _winBattle;
		protected global::lanvetor.rambo.defData.ConditionDef_winBattle _get_winBattle(){
			return this._winBattle;
		}
		#endregion
		
		/// <summary>
		/// Applies one change described by path. The top of the stack names an entry at this level,
		/// and any names below it name members deeper inside that entry, so a caller pushes names
		/// innermost first. Returns true when this level recognised the name, even if the change
		/// was forwarded, and false only for an unknown name. path must be non-empty, because
		/// Stack.Pop throws InvalidOperationException on an empty stack.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			// The name is removed before the switch. Only the default branch puts it back, so a
			// thrown exception leaves the stack one item shorter.
			string __dispatch_propName = path.Pop();
			// True when names remain below, meaning the change targets something inside this entry
			// rather than the entry itself. For example, a stack holding only "joinClan" gives
			// false and replaces the flag, while "joinClan" above any further name gives true and
			// throws.
			bool __dispatch_propExists = path.Count > 0;
			// Names are matched exactly and case-sensitively. Any name not listed goes to default.
			switch (__dispatch_propName){
				
				case "addHeroSkill":
				{
					if (! __dispatch_propExists) {
						// A null value clears the flag to an empty nullable. Anything else goes
						// through Runtime.toBool, so the stored value is true, false or null.
						this._addHeroSkill = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						// The handler runs after the field is written, so it and anything it calls
						// see the new value through the property.
						if (this.addHeroSkillChanged != null) {
							this.addHeroSkillChanged(this._addHeroSkill);
						}
						
					}
					else {
						// A flag has no members, so a deeper path is rejected with an exception
						// instead of being ignored. The popped name is not restored.
						throw new global::System.Exception("Invalid change dispatch: addHeroSkill");
					}
					
					break;
				}
				
				
				case "boostHero":
				{
					if (! __dispatch_propExists) {
						// Same null-clears-else-convert rule as every flag case.
						this._boostHero = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.boostHeroChanged != null) {
							this.boostHeroChanged(this._boostHero);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: boostHero");
					}
					
					break;
				}
				
				
				case "buildMapItem":
				{
					// A deeper path is rejected for the array too, so single elements cannot be
					// changed by index; the whole array is always replaced.
					if (! __dispatch_propExists) {
						string[] __temp_value2 = default(string[]);
						// Null clears the entry. Otherwise the value must be a Haxe Array for the
						// cast to succeed, and it is copied with the same back-to-front loop as in
						// the constructor.
						if (value is null) {
							__temp_value2 = null;
						}
						else {
							global::haxe.root.Array _this = ((global::haxe.root.Array) (value) ) ;
							int len = _this.length;
							string[] _this1 = new string[len];
							while ((  ( 0 != len ) )){
								_this1[( len - 1 )] = global::haxe.lang.Runtime.toString(_this.__get(( len - 1 )));
								 --len;
							}
							
							__temp_value2 = ((string[]) (_this1) );
						}
						
						// The field is written only after the copy completes, and the event
						// receives that same array instance.
						this._buildMapItem = ((string[]) (__temp_value2) );
						if (this.buildMapItemChanged != null) {
							this.buildMapItemChanged(this._buildMapItem);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: buildMapItem");
					}
					
					break;
				}
				
				
				case "captureCell":
				{
					if (! __dispatch_propExists) {
						// Replacing builds a fresh nested object from value, so references to the
						// previous instance held elsewhere no longer track this entry. Null clears
						// it.
						this._captureCell = ( value is null ) ? null : new global::lanvetor.rambo.defData.ConditionDef_captureCell(value);
						if (this.captureCellChanged != null) {
							this.captureCellChanged(this._captureCell);
						}
						
					}
					else {
						// Forwards the remaining stack to the nested object. The entry must
						// already be set, because the call goes through the property with no null
						// check. The nested result is ignored, so this method still returns true
						// even if the nested object did not recognise the name.
						this.captureCell.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "captureResource":
				{
					if (! __dispatch_propExists) {
						// Null clears the string; other values are converted with
						// Runtime.toString.
						this._captureResource = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.captureResourceChanged != null) {
							this.captureResourceChanged(this._captureResource);
						}
						
					}
					else {
						// Strings have no members, so a deeper path under captureResource throws.
						throw new global::System.Exception("Invalid change dispatch: captureResource");
					}
					
					break;
				}
				
				
				case "clearObstacle":
				{
					if (! __dispatch_propExists) {
						this._clearObstacle = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.clearObstacleChanged != null) {
							this.clearObstacleChanged(this._clearObstacle);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clearObstacle");
					}
					
					break;
				}
				
				
				case "collectContractReward":
				{
					if (! __dispatch_propExists) {
						this._collectContractReward = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.collectContractRewardChanged != null) {
							this.collectContractRewardChanged(this._collectContractReward);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: collectContractReward");
					}
					
					break;
				}
				
				
				case "collectHeroTomb":
				{
					if (! __dispatch_propExists) {
						// Same replace-or-clear rule as captureCell, building a new
						// ConditionDef_collectHeroTomb from value.
						this._collectHeroTomb = ( value is null ) ? null : new global::lanvetor.rambo.defData.ConditionDef_collectHeroTomb(value);
						if (this.collectHeroTombChanged != null) {
							this.collectHeroTombChanged(this._collectHeroTomb);
						}
						
					}
					else {
						// Hands the rest of the path to the existing collectHeroTomb instance; no
						// event fires at this level.
						this.collectHeroTomb.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "collectResource":
				{
					if (! __dispatch_propExists) {
						this._collectResource = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.collectResourceChanged != null) {
							this.collectResourceChanged(this._collectResource);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: collectResource");
					}
					
					break;
				}
				
				
				case "competitionGame":
				{
					if (! __dispatch_propExists) {
						// A new CompetitionGameConditionDef replaces the old one, or null clears
						// it.
						this._competitionGame = ( value is null ) ? null : new global::lanvetor.rambo.defData.CompetitionGameConditionDef(value);
						if (this.competitionGameChanged != null) {
							this.competitionGameChanged(this._competitionGame);
						}
						
					}
					else {
						// Deeper competitionGame changes are applied inside the current instance,
						// which must exist.
						this.competitionGame.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "completeContract":
				{
					if (! __dispatch_propExists) {
						this._completeContract = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.completeContractChanged != null) {
							this.completeContractChanged(this._completeContract);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: completeContract");
					}
					
					break;
				}
				
				
				case "completeMission":
				{
					if (! __dispatch_propExists) {
						// Null clears completeMission; anything else is stored as its converted
						// string.
						this._completeMission = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.completeMissionChanged != null) {
							this.completeMissionChanged(this._completeMission);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: completeMission");
					}
					
					break;
				}
				
				
				case "completeResearch":
				{
					if (! __dispatch_propExists) {
						this._completeResearch = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.completeResearchChanged != null) {
							this.completeResearchChanged(this._completeResearch);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: completeResearch");
					}
					
					break;
				}
				
				
				case "controlCell":
				{
					if (! __dispatch_propExists) {
						this._controlCell = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.controlCellChanged != null) {
							this.controlCellChanged(this._controlCell);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: controlCell");
					}
					
					break;
				}
				
				
				case "craftEquipment":
				{
					if (! __dispatch_propExists) {
						this._craftEquipment = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.craftEquipmentChanged != null) {
							this.craftEquipmentChanged(this._craftEquipment);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: craftEquipment");
					}
					
					break;
				}
				
				
				case "defendBase":
				{
					if (! __dispatch_propExists) {
						this._defendBase = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.defendBaseChanged != null) {
							this.defendBaseChanged(this._defendBase);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: defendBase");
					}
					
					break;
				}
				
				
				case "donateClanResource":
				{
					if (! __dispatch_propExists) {
						this._donateClanResource = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.donateClanResourceChanged != null) {
							this.donateClanResourceChanged(this._donateClanResource);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: donateClanResource");
					}
					
					break;
				}
				
				
				case "finishClanWar":
				{
					if (! __dispatch_propExists) {
						// Builds a new ConditionDef_finishClanWar, or clears the entry when value
						// is null.
						this._finishClanWar = ( value is null ) ? null : new global::lanvetor.rambo.defData.ConditionDef_finishClanWar(value);
						if (this.finishClanWarChanged != null) {
							this.finishClanWarChanged(this._finishClanWar);
						}
						
					}
					else {
						// Forwards deeper finishClanWar paths without raising
						// finishClanWarChanged.
						this.finishClanWar.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "finishMission":
				{
					if (! __dispatch_propExists) {
						this._finishMission = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.finishMissionChanged != null) {
							this.finishMissionChanged(this._finishMission);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: finishMission");
					}
					
					break;
				}
				
				
				case "finishTournament":
				{
					if (! __dispatch_propExists) {
						// Builds a new ConditionDef_finishTournament, or clears the entry when
						// value is null.
						this._finishTournament = ( value is null ) ? null : new global::lanvetor.rambo.defData.ConditionDef_finishTournament(value);
						if (this.finishTournamentChanged != null) {
							this.finishTournamentChanged(this._finishTournament);
						}
						
					}
					else {
						// Forwards deeper finishTournament paths; the nested result is not
						// checked.
						this.finishTournament.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "fuseHero":
				{
					if (! __dispatch_propExists) {
						this._fuseHero = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.fuseHeroChanged != null) {
							this.fuseHeroChanged(this._fuseHero);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: fuseHero");
					}
					
					break;
				}
				
				
				case "gainHeroBoostConsumables":
				{
					if (! __dispatch_propExists) {
						this._gainHeroBoostConsumables = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.gainHeroBoostConsumablesChanged != null) {
							this.gainHeroBoostConsumablesChanged(this._gainHeroBoostConsumables);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: gainHeroBoostConsumables");
					}
					
					break;
				}
				
				
				case "gainHeroExperience":
				{
					if (! __dispatch_propExists) {
						this._gainHeroExperience = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.gainHeroExperienceChanged != null) {
							this.gainHeroExperienceChanged(this._gainHeroExperience);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: gainHeroExperience");
					}
					
					break;
				}
				
				
				case "gainRating":
				{
					if (! __dispatch_propExists) {
						this._gainRating = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.gainRatingChanged != null) {
							this.gainRatingChanged(this._gainRating);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: gainRating");
					}
					
					break;
				}
				
				
				case "gainReputation":
				{
					if (! __dispatch_propExists) {
						this._gainReputation = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.gainReputationChanged != null) {
							this.gainReputationChanged(this._gainReputation);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: gainReputation");
					}
					
					break;
				}
				
				
				case "getHeroParts":
				{
					if (! __dispatch_propExists) {
						this._getHeroParts = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.getHeroPartsChanged != null) {
							this.getHeroPartsChanged(this._getHeroParts);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: getHeroParts");
					}
					
					break;
				}
				
				
				case "getHeroes":
				{
					if (! __dispatch_propExists) {
						this._getHeroes = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.getHeroesChanged != null) {
							this.getHeroesChanged(this._getHeroes);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: getHeroes");
					}
					
					break;
				}
				
				
				case "haveRating":
				{
					if (! __dispatch_propExists) {
						this._haveRating = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.haveRatingChanged != null) {
							this.haveRatingChanged(this._haveRating);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: haveRating");
					}
					
					break;
				}
				
				
				case "joinClan":
				{
					if (! __dispatch_propExists) {
						this._joinClan = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.joinClanChanged != null) {
							this.joinClanChanged(this._joinClan);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: joinClan");
					}
					
					break;
				}
				
				
				case "openCell":
				{
					if (! __dispatch_propExists) {
						this._openCell = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.openCellChanged != null) {
							this.openCellChanged(this._openCell);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: openCell");
					}
					
					break;
				}
				
				
				case "openChest":
				{
					if (! __dispatch_propExists) {
						this._openChest = ( value is null ) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.openChestChanged != null) {
							this.openChestChanged(this._openChest);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: openChest");
					}
					
					break;
				}
				
				
				case "spendResource":
				{
					if (! __dispatch_propExists) {
						// Null clears spendResource; other values are converted with
						// Runtime.toString.
						this._spendResource = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.spendResourceChanged != null) {
							this.spendResourceChanged(this._spendResource);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: spendResource");
					}
					
					break;
				}
				
				
				case "upgradeMapItemTo":
				{
					if (! __dispatch_propExists) {
						this._upgradeMapItemTo = ( value is null ) ? null : global::haxe.lang.Runtime.toString(value);
						if (this.upgradeMapItemToChanged != null) {
							this.upgradeMapItemToChanged(this._upgradeMapItemTo);
						}
						
					}
					else {
						// Like every string case, a deeper path under upgradeMapItemTo is an
						// error.
						throw new global::System.Exception("Invalid change dispatch: upgradeMapItemTo");
					}
					
					break;
				}
				
				
				case "winBattle":
				{
					if (! __dispatch_propExists) {
						// Builds a new ConditionDef_winBattle, or clears the entry when value is
						// null.
						this._winBattle = ( value is null ) ? null : new global::lanvetor.rambo.defData.ConditionDef_winBattle(value);
						if (this.winBattleChanged != null) {
							this.winBattleChanged(this._winBattle);
						}
						
					}
					else {
						// Forwards deeper winBattle paths to the current instance, which must be
						// non-null.
						this.winBattle.Dispatch(path, value);
					}
					
					break;
				}
				
				
				// Reached for any name this class does not own, at whatever depth the caller is
				// working.
				default:
				{
					// Pushing the name back restores the stack to its state on entry, so a caller
					// that gets false still holds the full, unchanged path.
					path.Push(__dispatch_propName);
					return false;
				}
				
			}
			
			// Reached after every matched case: leaf replacements, clears to null, and forwarded
			// changes alike.
			return true;
		}
	}
}
