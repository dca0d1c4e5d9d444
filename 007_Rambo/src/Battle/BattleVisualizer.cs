/*
 * Turns battle simulation callbacks into Unity scene objects and location effects: creating,
 * moving, shooting, destroying and changing the look of map objects and units, and starting
 * effects through the LocationEffectManager. Scene objects are tracked in id-keyed dictionaries.
 * Each create handler first reserves its id with a null placeholder, so later handlers look ids up
 * and usually skip null entries. Init must receive a BattleTool before deploy zones exist and tool
 * events are handled. Effects from ObjectDestroy and ObjectReflectStun start only after Init has
 * run. Uninit destroys every tracked object, the effect manager's object and the tool
 * subscriptions. State.instance supplies defs, squads and the clock.
 */
using Rambo.Battle.Fx;
using Rambo.Battle.Initialization;
using Rambo.Battle.View;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Utils;
using evtedor.battle;
using System;
using System.Collections.Generic;
using haxe.root;
using RSG;
using Elravan.Common;
using Elravan.Log;
using Elravan.Resources;
using Array = haxe.root.Array;

namespace Rambo.Battle {
	public class BattleVisualizer : IEventHandler {

        /// <summary>
        /// Raised by EndBattle, after every unit animation has been stopped and battle actions have
        /// been locked on the tool.
        /// </summary>
        public event Action BattleEnded;
        /// <summary>
        /// Raised at the end of ObjectDestroy with the destroyed object's definition id and its
        /// object id.
        /// </summary>
        public event Action<string, int> OnObjectDestroyed;

		/// <summary>
		/// Built in Init from the map's deploy data. It is set to null by DestroyDeployZones, so
		/// every user checks it for null first.
		/// </summary>
		private ActionZone _deployZones;
		private LocationEffectManager _effectManager;
		private BattleTool _battleTool;
        /// <summary>
        /// Squad ids parsed from the last tool selection. Set to null once any action executes.
        /// UnitCreate reads it so that units spawned while a selection is open get the same
        /// selected state.
        /// </summary>
        private List<int> _selectedSquadIds;

		/// <summary>
		/// Keyed by GenerateEffectIdentifier (object id plus effect type). Holds the shared
		/// ExternalEffectState of each persistent object effect, so an effect that is already
		/// active is not created twice.
		/// </summary>
		private readonly Dictionary<string, ExternalEffectState> _effectStates = new Dictionary<string, ExternalEffectState>();
		private readonly Dictionary<int, Elravan.Common.Resources.IResource<UnityEngine.Object>> _loaders = new Dictionary<int, Elravan.Common.Resources.IResource<UnityEngine.Object>>();
		/// <summary>
		/// Values may be null: a placeholder set before instantiation or a failed prefab load.
		/// After ObjectDestroy, the value is the destroyed-state variant, or null if the object has
		/// none. Lookups therefore check for null.
		/// </summary>
		private readonly Dictionary<int, MapItem> _mapItems = new Dictionary<int, MapItem>();
		/// <summary>
		/// Destroyed-state instances made inactive in ObjectCreate and shown by ObjectDestroy in
		/// place of the live object.
		/// </summary>
		private readonly Dictionary<int, MapItem> _deadMapItems = new Dictionary<int, MapItem>();
		/// <summary>
		/// Extra instances per object id. Each one is destroyed and removed when its object is
		/// destroyed.
		/// </summary>
		private readonly Dictionary<int, UnityEngine.GameObject> _extraMapObjects = new Dictionary<int, UnityEngine.GameObject>();
		/// <summary>
		/// Holds a null placeholder until the unit prefab is instantiated. Entries are removed when
		/// a unit dies or retreats.
		/// </summary>
		private readonly Dictionary<int, UnitView> _units = new Dictionary<int, UnitView>();

        /// <summary>
        /// Simulation time recorded when a pause starts.
        /// </summary>
        private int _startPauseTime;
        /// <summary>
        /// Set when a pause ends to the pause start time plus the sleep duration. UnitMove
        /// subtracts a move's start time from it. Example: a pause at 1000 with a sleep of 500
        /// gives 1500.
        /// </summary>
        private int _endPauseTime;
        /// <summary>
        /// Becomes true at the end of Init. Until then, destruction and reflect-stun effects are
        /// not created.
        /// </summary>
        private bool _initializationDone;

		private readonly string _locationId;
		/// <summary>
		/// Prefab sets indexed by definition id, then level, then state id. ObjectCreate checks all
		/// three keys before it reads a set.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, MapItemPrefabs>>> _mapItemPrefabs;
        /// <summary>
        /// External squad ids whose creation sound has already been requested, so each squad asks
        /// for it once.
        /// </summary>
        private System.Collections.Generic.List<int> _squadCreateSoundPlayed = new System.Collections.Generic.List<int>();

		private MapDef _mapDef;
        /// <summary>
        /// Maps an action's projectile type to the type that StartFX fires instead. Types without
        /// an entry are fired unchanged.
        /// </summary>
        private Dictionary<LocationProjectileType, LocationProjectileType> _projectileTypesSubstitutions;
        /// <summary>
        /// Position given to the LockedArea object in CreateObject.
        /// </summary>
        private UnityEngine.Vector3 _lockedAreaPosition;

		/// <summary>
		/// The effect manager is told the location id at construction, before any effect is
		/// created.
		/// </summary>
		public BattleVisualizer(string locationId, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, MapItemPrefabs>>> mapItemPrefabs, LocationEffectManager effectManager, Dictionary<LocationProjectileType, LocationProjectileType> projectileTypesSubstitutions)
		{
            _projectileTypesSubstitutions = projectileTypesSubstitutions;
			_locationId = locationId;
			this._mapItemPrefabs = mapItemPrefabs;
			_effectManager = effectManager;
			
			_effectManager.SetLocation(locationId);
		}

		/// <summary>
		/// Loaded from State.instance map defs by location id on first access and cached. A null
		/// result is fetched again on the next access.
		/// </summary>
		private MapDef MapDef {
			get {
				if(_mapDef == null)
				{
					_mapDef = State.instance.defs.maps.get(_locationId) as MapDef;
				}
				return _mapDef;
			}
		}

		public BattleTool BattleTool {
			get { return _battleTool; }
		}

		public UnityEngine.Vector3 LockedAreaPosition {
			get { return _lockedAreaPosition; }
		}

		/// <summary>
		/// Subscribes to the tool's selection and execution events and builds the deploy zones with
		/// their fill and border materials. Uninit removes these subscriptions.
		/// </summary>
		public void Init(BattleTool battleTool)
		{
			_battleTool = battleTool;
			_battleTool.ActionSelected += OnBattleToolSelected;
			_battleTool.ActionExecuted += OnActionExecuted;

			_deployZones = ActionZone.Create(MapDef.deploy,
                Elravan.Resources.ResourceStorage.Instance.Get<UnityEngine.Material>("Materials/DeployZone").Asset, 
                Elravan.Resources.ResourceStorage.Instance.Get<UnityEngine.Material>("Materials/DeployZoneBorder").Asset);
			// Pulsing starts only once the zones report that they are initialized.
			_deployZones.Initialized += () => _deployZones.Pulse(UnityEngine.Color.white, UnityEngine.Color.white * 0.6f, 0.8f);

            // Set last, so that effects gated on it only start once the tool and the zones are in
            // place.
            _initializationDone = true;
		}

        /// <summary>
        /// A pause records the current simulation time. A resume computes the end time from that
        /// recorded start. Both calls are passed to every tracked unit.
        /// </summary>
        public void Pause(bool pause, int sleepDuration) {
            if (pause) {
                _startPauseTime = State.instance.time;
            }
            else {
                // Uses the start time from the most recent pause call. A resume with no earlier
                // pause counts from zero.
                _endPauseTime = _startPauseTime + sleepDuration;
            }

            if (_units != null) {
                foreach (var unit in _units.Values) {
                    unit.Pause(pause, sleepDuration);
                }
            }
        }

		/// <summary>
		/// Tears down in order: loaders, deploy zones, live map objects, units, extra objects,
		/// destroyed variants, then the dictionaries, the effect manager and the tool events. Do
		/// not call any handler after this, because the effect manager is gone.
		/// </summary>
		public void Uninit()
		{
			// destroy loaders
			foreach (var pair in _loaders) {
				pair.Value.Dispose();
			}
			_loaders.Clear();

			// destroy zones
			DestroyDeployZones();

			// destroy mapitems
			foreach (var pair in _mapItems) {
				if (pair.Value != null) {
					// The entry may be a null placeholder or the null left by a destroyed object
					// that has no variant.
					UnityEngine.Object.Destroy(pair.Value.gameObject);
				}
			}

			// destroy units
			foreach (var pair in _units) {
				if (pair.Value != null) {
					if (pair.Value.Animator != null) {
						// Unhooks the LocalIsland camera's level-of-detail event, so the camera
						// stops calling SwitchToLow on animators of destroyed units.
						CameraManager.Instance.GetCamera(CameraType.LocalIsland).SwithToLow -= pair.Value.Animator.SwitchToLow;
					}
					UnityEngine.Object.Destroy(pair.Value.gameObject);
				}
			}

			foreach (var pair in _extraMapObjects.Values) {
				if (pair != null) {
					UnityEngine.Object.Destroy(pair);
				}
			}

			// destroy deadmapitems
			foreach (var pair in _deadMapItems.Values) {
				if (pair != null) {
					UnityEngine.Object.Destroy(pair.gameObject);
				}
			}
			_deadMapItems.Clear();

			// clear dictionaries
			_mapItems.Clear();
			_units.Clear();
            _extraMapObjects.Clear();
			_effectStates.Clear();

			// destroy eff manager
			if (_effectManager != null) {
				UnityEngine.Object.Destroy(_effectManager.gameObject);
				// Nulled after destruction, so a second Uninit skips this step.
				_effectManager = null;
			}

			// disconnect previous listening event
			if (this._battleTool != null) {
				this._battleTool.ActionSelected -= this.OnBattleToolSelected;
				this._battleTool.ActionExecuted -= this.OnActionExecuted;
				this._battleTool = null;
			}

		}


		/// <summary>
		/// Each argument is turned into a string and parsed as an int. Non-numeric arguments are
		/// skipped. Units are selected only for the "flare" action and only when their squad is in
		/// the list. Example: "flare" with ("3", "x", 5) selects the units of squads 3 and 5 and
		/// deselects all others. Any other action with parsed ids deselects every unit. With no
		/// parsed ids, no unit changes.
		/// </summary>
		private void OnBattleToolSelected(string action, object[] args) {
            _selectedSquadIds = new List<int>();
            int result = -1;
            foreach (object arg in args) {
                if (int.TryParse(arg.ToString(), out result)) {
                    _selectedSquadIds.Add(result);
                }
            }
            if (_selectedSquadIds.Count > 0) {
                foreach (var uw in _units.Values) {
                    uw.Select(action == "flare" && _selectedSquadIds.Contains(uw.SquadId));
                }
            }
		}

        /// <summary>
        /// Clears the squad selection first, then reacts by action name. Any touchable action that
        /// succeeded at known coordinates also shows a touch effect there.
        /// </summary>
        private void OnActionExecuted(BattleAction action, BattleActionClickResult result, int arg) {
            _selectedSquadIds = null;
            if (action.Name == "retreat") {
                var squads = State.instance.squads;
                for (var i = 0; i < squads.length; i++) {
                    // Every squad whose dead count equals its total count gets a retreat effect,
                    // with the squad id passed as the argument.
                    var sq = squads.__unsafe_get(i) as Squad;
                    if (sq.deadCount == sq.totalCount) {
                        var cmdId = sq.id;
                        StartFX("retreat", -1, null, null, new Array(new object[]{cmdId}));
                    }
                }
            } else if (action.Name == "flare") {
                foreach (var uw in _units.Values) {
                    uw.Select(false);
                }
            } else if (action.Name == "deploy" && result == BattleActionClickResult.Success) {
                var squads = State.instance.squads;
                var allDeployed = true;
                for (var i = 0; i < squads.length; i++) {
                    var squad = squads.__unsafe_get(i) as Squad;
                    if (!squad.deployed) {
                        allDeployed = false;
                        break;
                    }
                }
                if (allDeployed) {
                    Timer.Create(5f, FadeDeployZones, false);
                } else {
                    this._deployZones.SetDefault();
                }
            }

            if (action.Touchable && result == BattleActionClickResult.Success) {
                if (action.Coords != null) {
                    var touchAction = BattleAction.Create("touch");
                    // The touch effect is placed on the ground plane at the click coordinates and
                    // is given the action's boost range as its argument.
                    CreateEffect(touchAction.Effect, Converter.Vector2ToVector3(action.Coords.Value), state: State.instance, args: new Array(new object[] { action.BoostRange }));    
                }
            }
        }
        
		/// <summary>
		/// Forwards every argument to the effect manager and starts the effect when the manager's
		/// promise resolves. Callers such as StartFX can chain more setup on the returned promise.
		/// </summary>
		private RSG.IPromise<LocationEffect> CreateEffect(LocationEffectType effectType, UnityEngine.Vector3 position, State state = null, Dictionary<int, MapItem> mapItems = null, Dictionary<int, UnitView> units = null, Array args = null, IFxDataProvider def = null, ExternalEffectState externalEffectState = null) {
            return _effectManager.CreateEffect(effectType, position, state, mapItems, units, args, def, externalEffectState).Then(effect => {
				effect.StartEffect();
			});

		}

		/// <summary>
		/// Throws on a duplicate id. Reserves the id with null before anything else, so a missing
		/// prefab set or asset leaves a null entry. Builds the live object, then an inactive
		/// destroyed-state variant, then any extra object, all at the same ground position.
		/// </summary>
		public void ObjectCreate(string def, int objId, int level, string stateId, Vec2f pos)
		{
			if (_mapItems.ContainsKey(objId)) {
				throw new ArgumentException("building already created id: " + objId);
			}
			_mapItems.Add(objId, null);

            // Any of the three keys may be missing. The object then exists only as a null entry.
            if (!_mapItemPrefabs.ContainsKey(def) || !_mapItemPrefabs[def].ContainsKey(level) || !_mapItemPrefabs[def][level].ContainsKey(stateId)) {
                Tracer.LogError("No prefabs for def=" + def + ", level=" + level + ", state=" + stateId);
                return;
            }
			MapItemPrefabs prefabs = _mapItemPrefabs[def][level][stateId];
			MapObjectDef definition = State.instance.defs.objects.get(def) as MapObjectDef;
			CreateObject(objId, prefabs.PrefabId, definition, level, stateId, this.ToVector3(pos));

			if (prefabs.DestroyedPrefabId != null) {
				UnityEngine.Object loadedPrefab = ResourceStorage.Instance.Get<UnityEngine.Object>(prefabs.DestroyedPrefabId).Asset;
				if (loadedPrefab != null) {
					// The variant is placed at simulation x on the x axis and simulation y on the
					// z axis, with height 0.
					UnityEngine.GameObject deadMapItem = UnityEngine.Object.Instantiate(loadedPrefab, new UnityEngine.Vector3((float)pos.x, 0, (float)pos.y), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
					MapItem mapItem = deadMapItem.GetComponent<View.MapItem>();
					if (mapItem == null) mapItem = deadMapItem.AddComponent<MapItem>();
					_deadMapItems [objId] = mapItem;
					GameObjectManager.Instance.MoveToParent(GoType.Battle, deadMapItem.transform);
					// Stays hidden until ObjectDestroy activates it.
					deadMapItem.SetActive (false);
				}
			}

            if (prefabs.ExtraPrefabId != null) {
                var ruinsPrefab = ResourceStorage.Instance.Get<UnityEngine.GameObject>(prefabs.ExtraPrefabId).Asset;
                if (ruinsPrefab != null) {
                    var ruins = UnityEngine.Object.Instantiate(ruinsPrefab, new UnityEngine.Vector3((float)pos.x, 0, (float)pos.y), UnityEngine.Quaternion.identity);
                    _extraMapObjects[objId] = ruins;
                    GameObjectManager.Instance.MoveToParent(GoType.Battle, ruins.transform);
                }
            }

		}

        /// <summary>
        /// The indexer throws for an unknown id. The effect is placed at pos when it is given,
        /// otherwise at the object's current position.
        /// </summary>
        public void ObjectReflectStun(int objId, Vec2f pos = null) {
            var mapItem = _mapItems[objId];
            if (_initializationDone) {
                var p = pos == null ? mapItem.gameObject.transform.position : ToVector3(pos);
                CreateEffect(LocationEffectType.ReflectStun, p, null, _mapItems, _units);
            }
        }

        /// <summary>
        /// Shows the destroyed variant and aligns its ground plane with the live object's. Calls
        /// Dead on the live object and replaces the dictionary entry with the variant, or null.
        /// Removes any extra object, adds an explosion after Init, and raises OnObjectDestroyed.
        /// </summary>
        public void ObjectDestroy(int objId) {
            var mapItem = _mapItems[objId];
            MapItem deadMapItem = _deadMapItems.ContainsKey(objId) ? _deadMapItems[objId] : null;
            if (deadMapItem != null) {
                deadMapItem.gameObject.SetActive(true);
                deadMapItem.ViewData.UpdatePlane(mapItem.ViewData.GroundPlane, true);
            }
            mapItem.Dead(_initializationDone);
            // Keeps the id mapped to the destroyed variant, so targeting, highlighting and healing
            // by this id now reach the variant.
            _mapItems[objId] = deadMapItem;

            UnityEngine.GameObject extraMapObject;
            if (_extraMapObjects.TryGetValue(objId, out extraMapObject)) {
                UnityEngine.Object.Destroy(extraMapObject);
                _extraMapObjects.Remove(objId);
            }

            if (_initializationDone) {
                // The position is read from the live object that Dead was just called on, not from
                // the variant.
                CreateEffect(LocationEffectType.MapItemExplosion, mapItem.gameObject.transform.position, null, _mapItems, _units);
            }

            if (OnObjectDestroyed != null) {
                OnObjectDestroyed(mapItem.Definition.defId, objId);
            }
        }
        /// <summary>
        /// Returns quietly if the asset is missing, which leaves the placeholder null. Throws if
        /// the instance is not a GameObject. Obstacle objects go under the Foreground parent and
        /// all others under Battle.
        /// </summary>
        private void CreateObject(int objId, string prefabId, MapObjectDef def, int level, string stateId, UnityEngine.Vector3 position)
		{
			// instantiate prefab depending on pos, def, level, state
			UnityEngine.GameObject prefab = Elravan.Resources.ResourceStorage.Instance.Get<UnityEngine.GameObject>(prefabId).Asset;
			if (prefab == null) {
                return;
            }
			
			UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(prefab, position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			if (obj == null) {
				throw new System.Exception("Can't instantiate object");
			}
			MapItem mapItem = obj.GetComponent<MapItem>();
			if (mapItem == null) mapItem = obj.AddComponent<MapItem>();
			_mapItems[objId] = mapItem;

			mapItem.ObjectId = objId;
			// The name is the battle type and the id joined by an underscore, or "destroyed" in
			// place of the battle type when there is no definition. Example: "Obstacle_12".
			mapItem.name = (def != null ? def.battleType : "destroyed") + "_" + objId;
			if (def != null && def.battleType == "LockedArea") {
                // A LockedArea ignores the given position and is placed at the map contour's
                // minimum real x, with y and z set to 0. Example: a minimum x of -40 gives (-40,
                // 0, 0).
                obj.transform.position = new UnityEngine.Vector3((float)MapDef.contour.getRealMin().x, 0, 0);
                _lockedAreaPosition = obj.transform.position;
			}

			mapItem.ViewData.SetTerrainType(MapDef.terrainType);
			mapItem.ViewData.LoadTerrain(null);

            // When the prefab has a Healthbar link point, a health bar is instantiated there and
            // parented to it, and the full Init overload receives it. Otherwise the short Init
            // runs.
            if (mapItem.ViewData.Links.ContainsKey(EffectType.Healthbar)) {
                Elravan.Common.Resources.IResource<UnityEngine.GameObject> healthbarPrefab = Elravan.Resources.ResourceStorage.Instance.Get<UnityEngine.GameObject>(mapItem.ViewData.Links[EffectType.Healthbar].EffectPrefabName.Name);
                UnityEngine.GameObject healthbarInstance = UnityEngine.Object.Instantiate(healthbarPrefab.Asset, mapItem.ViewData.Links[EffectType.Healthbar].EffectPoint.transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                healthbarInstance.transform.parent = mapItem.ViewData.Links[EffectType.Healthbar].EffectPoint.transform;
                HealthBar healthbar = healthbarInstance.GetComponent<HealthBar>();

                _mapItems[objId].Init(_effectManager, healthbar, def, level, stateId, true);
            } else {
                mapItem.Init(def, level);
            }


			// Deploy edges are given only while the zones exist, so defense objects created after
			// the zones are destroyed get none.
			if (_deployZones != null && mapItem is DefenseMapItem) {
				((DefenseMapItem)mapItem).SetDeployEdges (_deployZones.LeftEdge, _deployZones.RightEdge);
			}

			obj.layer = UnityEngine.LayerMask.NameToLayer("Default");
			GameObjectManager.Instance.MoveToParent(def != null && def.battleType == "Obstacle" ? GoType.Foreground : GoType.Battle, obj.transform);
		}


		/// <summary>
		/// A negative entity id clears the target. Unit ids are checked before map object ids, so a
		/// unit wins when an id is in both. An id that is unknown or null leaves the current target
		/// unchanged.
		/// </summary>
		public void ObjectTarget(int objId, int entityId)
		{
			MapItem mapItem = _mapItems[objId];
			if (entityId < 0) {
				mapItem.SetTarget(null);
				return;
			}
			if (_units.ContainsKey(entityId) && _units[entityId] != null) {
				mapItem.SetTarget(_units[entityId].transform);
			} else if (_mapItems.ContainsKey(entityId) && _mapItems[entityId] != null) {
				mapItem.SetTarget(_mapItems[entityId].transform);
			}
		}

		public void ObjectAttack(int objId, int unitId)
		{
			
		}

		public void ObjectFireStart(int objId)
		{
			
		}

		public void ObjectFireEnd(int objId)
		{

		}

		public void ObjectShotOn(int objId, int unitId, int hitDelay)
		{
			// The shooting object must be a DefenseMapItem, because the cast throws for any other
			// type.
			if (_units.TryGetValue(unitId, out UnitView unit) && _mapItems.ContainsKey(objId)) {
				DefenseMapItem targetMapItem = (DefenseMapItem)_mapItems[objId];
				targetMapItem.MakeShot(unit.gameObject, LocationEffectDamageType.Unit, hitDelay);
			}
		}

		public void ObjectShotAt(int objId, Vec2f pos, int hitDelay)
		{
			if (_mapItems.ContainsKey(objId)) {
				DefenseMapItem targetMapItem = (DefenseMapItem)_mapItems[objId];
				targetMapItem.MakeShot(ToVector3(pos), LocationEffectDamageType.Ground, hitDelay);
			}
		}

		/// <summary>
		/// The miss effect is placed at the object's own transform position.
		/// </summary>
		public void ObjectMiss(int objId, Vec2f pos)
		{
			if (_mapItems.ContainsKey(objId)) {
				MapItem mapItem = _mapItems[objId];
                CreateEffect(LocationEffectType.Miss, mapItem.transform.position);
			}
		}

        /// <summary>
        /// Skips null entries, so placeholders and destroyed objects without a variant ignore
        /// health updates.
        /// </summary>
        public void ObjectHealthChange(int objId, double health) {
            if (_mapItems.ContainsKey(objId) && _mapItems[objId] != null) {
                MapItem mapItem = _mapItems[objId];
                mapItem.Health = (float)health;
            }
        }
        
        /// <summary>
        /// Throws on a duplicate id and reserves the id with null. The definition comes from units
        /// if it exists there, otherwise from heroes. If instantiation does not yield a GameObject,
        /// the placeholder stays null.
        /// </summary>
        public void UnitCreate(string defId, int unitId, Vec2f pos, int extSquadId, bool isAttacker) {
            if (_units.ContainsKey(unitId)) {
                throw new ArgumentException("building already created id: " + unitId);
            }
            _units.Add(unitId, null);
            Defs defs = State.instance.defs;
            bool containUnit = defs.units.exists(defId);
            UnitDef definition = (containUnit? defs.units.get(defId) : defs.heroes.get(defId)) as UnitDef;

            UnityEngine.Object loadedPrefab = ResourceStorage.Instance.Get<UnityEngine.Object>(definition.prefab).Asset;
            UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(loadedPrefab, ToVector3(pos), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            if (obj != null) {
                obj.name = defId + "_" + unitId;
                obj.layer = UnityEngine.LayerMask.NameToLayer("Default");
                UnitView unitView = obj.GetComponent<UnitView>();
                _units[unitId] = unitView;
                if (unitView.Animator != null) {
                    GameCamera gameCamera = CameraManager.Instance.GetCamera(CameraType.LocalIsland);
                    // Starts in the camera's current level of detail and follows later switches.
                    // DestroyUnit and Uninit undo this subscription.
                    unitView.Animator.SwitchToLow(gameCamera.IsHiLod == false);
                    gameCamera.SwithToLow += unitView.Animator.SwitchToLow;
                }
                Squad squad = GetSquad(extSquadId);
                // A unit counts as the hero when its squad, found by external id, has a hero whose
                // def equals this unit's def id.
                bool heroUnit = (squad != null && squad.hero != null && squad.hero.def == defId);
                // Example: squad 7 creates units A and B. A requests the sound, B does not. A hero
                // never requests it, and neither does a unit with squad id -1.
                bool needSound = extSquadId != -1 && !heroUnit && !_squadCreateSoundPlayed.Contains(extSquadId);
                if (needSound) {
                    _squadCreateSoundPlayed.Add(extSquadId);
                }
                unitView.Init(_effectManager, defId, extSquadId, unitId, needSound, isAttacker);
                if (_selectedSquadIds != null && _selectedSquadIds.Count > 0) {
                    unitView.Select( _selectedSquadIds.Contains(extSquadId));
                }
                GameObjectManager.Instance.MoveToParent(GoType.Battle, obj.transform);

                if (heroUnit && squad.selfdeployed) {
                    ActionDef deployActionDef = defs.actions.get("deploy") as ActionDef;
                    if (deployActionDef != null) {
                        // The deploy action's delay is in milliseconds. Example: 1500 gives a 1.5
                        // second fade-in.
                        unitView.FadeIn(deployActionDef.delay / 1000f);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by external id. Returns null when no squad matches.
        /// </summary>
        private Squad GetSquad(int extSquadId) {
            for (int i = 0; i < State.instance.squads.length; ++i) {
                Squad squad = State.instance.squads[i] as Squad;
                if (squad.extId == extSquadId) {
                    return squad;
                }
            }
            return null;
        }

		public void UnitDestroy(int unitId)
		{
			DestroyUnit(unitId, false);
		}

        public void UnitRetreat(int unitId) {
            DestroyUnit(unitId, true);
        }

		/// <summary>
		/// Logs an unknown id and returns. Otherwise unhooks the camera's level-of-detail event,
		/// calls Dead with the retreat flag and drops the unit from tracking.
		/// </summary>
		private void DestroyUnit(int unitId, bool retreat) {

			UnitView unit;
			if (!_units.TryGetValue(unitId, out unit)) {
				Tracer.LogError("Try to destroy bad unit : " + unitId + " retreat : " + retreat);
				return;
			}
			
            if (unit.Animator != null) {
                GameCamera gameCamera = CameraManager.Instance.GetCamera(CameraType.LocalIsland);
		        gameCamera.SwithToLow -=unit.Animator.SwitchToLow;
            }
			unit.Dead(retreat);
			_units.Remove(unitId);
		}

		public void UnitMove(int unitId, Vec2f start, int startAt, Vec2f end, int endAt)
		{
			if (_units.ContainsKey(unitId) && _units[unitId] != null) {
				UnitView unit = _units[unitId];
                // The duration is endAt minus startAt. The last argument is the pause end minus
                // the move start. Example: startAt 1200, endAt 2000 and a pause end of 1500 give a
                // duration of 800 and an offset of 300.
                unit.Move(ToVector3(start), ToVector3(end), (float)(endAt - startAt), _endPauseTime - startAt);
            }
		}

        public void UnitStop(int unitId, Vec2f at) {
            if (_units.ContainsKey(unitId) && _units[unitId] != null) {
                UnitView unit = _units[unitId];
                // Passes the centre of the first deploy zone, or the origin once the zones are
                // destroyed.
                unit.Stop(ToVector3(at), _deployZones != null ? _deployZones.GetCenterOfFirstDeployZone() : UnityEngine.Vector3.zero);
            }
        }

		public void UnitTargetUnit(int unitId, int targetId) {
            UnitView unit, target;
			if (_units.TryGetValue(unitId, out unit) && unit != null && _units.TryGetValue(targetId, out target) && target != null) {
				// A unit is a moving target, unlike a map item.
				unit.SetTarget(target.transform, true);
			}
		}

		public void UnitTargetObject(int unitId, int targetId) {
			UnitView unit;
			MapItem target;
			// The entry may be a destroyed-state variant, which can then be targeted. Null entries
			// are skipped.
			if (_units.TryGetValue(unitId, out unit) && unit != null && _mapItems.TryGetValue(targetId, out target) && target != null) {
				unit.SetTarget(target.transform, false);
			}
		}

		public void UnitCancelTarget(int unitId) {
			UnitView unit;
			if (_units.TryGetValue(unitId, out unit) && unit != null) {
				unit.CancelTarget();
			}
		}

		public void UnitAttack(int unitId)
		{
			_units[unitId].BeginAttack();
		}

        public void UnitFireStart(int objId) {

        }

		public void UnitFireEnd(int unitId)
		{
			// Switches to the after-burst idle animation when a burst ends.
			if (_units.ContainsKey(unitId) && _units[unitId] != null)
				_units[unitId].Animator.PlayAnimation(AnimationType.AfterBurstIdle);
		}

        /// <summary>
        /// Targets are looked up among units first and map objects second. When neither matches, no
        /// shot is made, but a critical hit effect still appears at the shooter's position.
        /// </summary>
        public void UnitShotOn(int unitId, int targetId, int hitDelay, bool crit) {
            if (!_units.ContainsKey(unitId)) {
                return;
            }
			UnitView unit = _units[unitId];
			UnitView target;
			if (_units.TryGetValue(targetId, out target)) {
				unit.MakeShot(target.gameObject, LocationEffectDamageType.Unit, hitDelay);
			} else {
				MapItem platform;
				if (_mapItems.TryGetValue(targetId, out platform)) {
					unit.MakeShot(platform.gameObject, LocationEffectDamageType.Building, hitDelay);
				}
			}

            if (crit) {
                CreateEffect(LocationEffectType.Crit, unit.transform.position);
            }
		}

		public void UnitShotAt(int unitId, Vec2f pos, int hitDelay)
		{
			if (_units.ContainsKey(unitId)) {
				UnitView unit = _units[unitId];
				unit.MakeShot(ToVector3(pos), LocationEffectDamageType.Ground, hitDelay);
			}
		}

		public void UnitMiss(int unitId, Vec2f pos)
		{
			if (_units.ContainsKey(unitId)) {
				UnitView unit = _units[unitId];
                CreateEffect(LocationEffectType.Miss, unit.transform.position);
			}
		}

		public void UnitReflectDamage(int unitId)
		{
			if (_units.ContainsKey(unitId)) {
				UnitView unit = _units[unitId];
                CreateEffect(LocationEffectType.ReflectDamage, unit.transform.position);
			}
		}

		public void UnitEvade(int unitId)
		{
			if (_units.ContainsKey(unitId)) {
				UnitView unit = _units[unitId];
                CreateEffect(LocationEffectType.Evade, unit.transform.position);
			}
		}

		public void UnitSplash(int unitId)
		{
			if (_units.ContainsKey(unitId)) {
				UnitView unit = _units[unitId];
                CreateEffect(LocationEffectType.Splash, unit.transform.position);
			}
		}

		public void UnitHealthChange(int unitId, double health) {
			if (_units.ContainsKey(unitId)) {
				UnitView unit = _units[unitId];
				unit.SetHealth((float)health);
			}
		}

		public void UnitMoveSpeedup(int unitId, double coef) {
			if (_units.ContainsKey(unitId)) {
				var unit = _units[unitId];
				// The coefficient scales only the walk animation.
				unit.Animator.SetAnimationSpeed(AnimationType.Walk, (float)coef);
			}
		}

		/// <summary>
		/// One coefficient is applied to every fire-related animation and to the after-burst idle.
		/// </summary>
		public void UnitAttackSpeedup(int unitId, double coef) {
			if (_units.ContainsKey(unitId)) {
				var unit = _units[unitId];
                var c = (float)coef;
				unit.Animator.SetAnimationSpeed(AnimationType.Fire, c);
				unit.Animator.SetAnimationSpeed(AnimationType.FirePrepare, c);
				unit.Animator.SetAnimationSpeed(AnimationType.FireLeft, c);
				unit.Animator.SetAnimationSpeed(AnimationType.FireRight, c);
				unit.Animator.SetAnimationSpeed(AnimationType.FireBack, c);
				unit.Animator.SetAnimationSpeed(AnimationType.AfterBurstIdle, c);
			}
		}



		/// <summary>
		/// Shows a resurrect effect on the casting unit. Every healed unit and map object gets a
		/// ResurrectHeal effect with the flag true, and the same effect with false one second
		/// later. The arrays must hold boxed ints, because each element is cast to int.
		/// </summary>
		public void UnitResurrect(int unitId, Array healedUnits, Array healedMapItems) {
			if (_units.ContainsKey (unitId)) {
				var unitView = _units[unitId];
			
				CreateEffect(LocationEffectType.Resurrect, unitView.transform.position);

				for (int i = 0; i < healedUnits.length; i++) {
					int healedUnitId = (int)healedUnits [i];
					// No position is passed. The target is given by its id in the arguments
					// together with the dictionary to look it in.
					CreateEffect(LocationEffectType.ResurrectHeal, UnityEngine.Vector3.zero, units: _units, args: new Array(new object[]{healedUnitId, true}));
				}
				for (int i = 0; i < healedMapItems.length; i++) {
					int healedMapItemId = (int)healedMapItems [i];
					CreateEffect(LocationEffectType.ResurrectHeal, UnityEngine.Vector3.zero, state: null, mapItems: _mapItems, args: new Array(new object[]{healedMapItemId, true}));
				}
				Elravan.Common.Timer.Create(1.0f, () => {
					for (int i = 0; i < healedUnits.length; i++) {
						int healedUnitId = (int)healedUnits [i];
						CreateEffect(LocationEffectType.ResurrectHeal, UnityEngine.Vector3.zero, units: _units, args: new Array(new object[]{healedUnitId, false}));
					}
					for (int i = 0; i < healedMapItems.length; i++) {
						int healedMapItemId = (int)healedMapItems [i];
						CreateEffect(LocationEffectType.ResurrectHeal, UnityEngine.Vector3.zero, state: null, mapItems: _mapItems, args: new Array(new object[]{healedMapItemId, false}));
					}
				}, false);
			}
		}

        public void DoAction(string actionName, Vec2f pos, int arg, int cdEnd) {

        }
        
		/// <summary>
		/// Returns when the name is empty or its action has no effect. The delay comes from the
		/// data provider when one is given. A projectile is fired when the action defines one,
		/// using any type substitution. The effect receives the state, both dictionaries and the
		/// arguments, and is tagged with the id so StopFX can find it.
		/// </summary>
		public void StartFX(string actionName, int id, IFxDataProvider battleAction, Vec2f pos, Array args) {
			if (string.IsNullOrEmpty(actionName)) return;
			var action = BattleAction.Create(actionName);
			if (action == null || action.Effect == LocationEffectType.None) return;

            var delay = 0;
            if(battleAction != null) {
				delay = battleAction.getDelay();
			}
			
			// A null position becomes the origin.
			var toPos = ToVector3(pos);

			if (action.Projectile != LocationProjectileType.None) {
                LocationProjectileType projectileType = _projectileTypesSubstitutions.ContainsKey(action.Projectile) ? _projectileTypesSubstitutions[action.Projectile] : action.Projectile;
				// Projectiles start 100 units along the positive x axis, at (100, 0, 0), and fly
				// to the target point.
				_effectManager.ApplyProjectileAttackEffects(UnityEngine.Vector3.right * 100f, toPos, delay, projectileType, LocationEffectDamageType.Ground, args);
			}

			CreateEffect(action.Effect, toPos, State.instance, _mapItems, _units, args, battleAction).Then(effect => effect.Id = id);
		}

		public void StopFX(int id) {
            _effectManager.StopEffect(id);
        }
        public void BattleEnd() {
            EndBattle();
        }

        /// <summary>
        /// Stops unit animations before locking actions and notifying listeners.
        /// </summary>
        private void EndBattle() {
            foreach (var unit in _units.Values) {
                if (unit.Animator != null)
                    unit.Animator.StopAnimation();
            }
            _battleTool.LockBattleActions = true;
            if (BattleEnded != null) {
                BattleEnded();
            }
        }

		/// <summary>
		/// Moves a 2D simulation point onto the ground plane: simulation x becomes x and simulation
		/// y becomes z. Example: (3, 7) gives (3, 0, 7). Null gives the origin.
		/// </summary>
		private UnityEngine.Vector3 ToVector3(Vec2f vec2)
		{
			return vec2 != null ? new UnityEngine.Vector3((float)vec2.x, 0, (float)vec2.y) : UnityEngine.Vector3.zero;
		}

		/// <summary>
		/// Fades the zones over 1.5 seconds, then destroys them.
		/// </summary>
		private void FadeDeployZones()
		{
			if (_deployZones != null) {
				_deployZones.Fade(1.5f, DestroyDeployZones);
			}
		}

		/// <summary>
		/// Setting the field to null makes every later zone check skip.
		/// </summary>
		private void DestroyDeployZones()
		{
			if (_deployZones != null && _deployZones.gameObject != null) {
				UnityEngine.Object.Destroy(_deployZones.gameObject);
			}
			_deployZones = null;
		}

		private UnityEngine.GameObject _arrow;
		/// <summary>
		/// Removes any previous arrow first, so only one is shown. The rotation is written to the
		/// "_Direction" float of the first child renderer's material, with -90 as the default.
		/// </summary>
		public void ShowArrow(UnityEngine.Vector3 position, float rotation = -90)
		{
			HideArrow();

			UnityEngine.GameObject loadedPrefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Tutorial/BuildingTutorialArrow/BuildingTutorialArrow");
			UnityEngine.GameObject instance = UnityEngine.Object.Instantiate(loadedPrefab, position, UnityEngine.Quaternion.identity);

			UnityEngine.Renderer renderer = instance.GetComponentInChildren<UnityEngine.Renderer>();
			renderer.material.SetFloat("_Direction", rotation);

			GameObjectManager.Instance.MoveToParent(GoType.Battle, instance.transform);

			_arrow = instance;
		}


		public void HideArrow()
		{
			if (_arrow != null)
				UnityEngine.Object.Destroy(_arrow);
		}

		/// <summary>
		/// Ids that are unknown or hold null are ignored.
		/// </summary>
		public void HighlightMapItem(int id, bool value)
		{
			if (this._mapItems.ContainsKey(id)) {
				if (value) {
					this._mapItems[id].Hilight();
				}
				else {
					this._mapItems[id].Unhilight();
				}
			}
		}

		public UnityEngine.Vector3 GetCenterOfFirstDeployZone()
		{
			if (_deployZones != null) {
				return _deployZones.GetCenterOfFirstDeployZone();
			}
			return UnityEngine.Vector3.zero;
		}

		/// <summary>
		/// Each add/remove pair creates the same effect type for one target id, with true to show
		/// it and false to remove it.
		/// </summary>
		private void AddUnitStateEffect(int unitId, LocationEffectType effectType) {
			CreateEffect(effectType, UnityEngine.Vector3.zero, state: State.instance, units: _units, args: new Array(new object[]{unitId, true}));
		}

		private void RemoveUnitStateEffect(int unitId, LocationEffectType effectType) {
			CreateEffect(effectType, UnityEngine.Vector3.zero, state: State.instance, units: _units, args: new Array(new object[]{unitId, false}));
		}

		private void AddObjectStateEffect(int objId, LocationEffectType effectType) {
			CreateEffect(effectType, UnityEngine.Vector3.zero, state: State.instance, mapItems: _mapItems, args: new Array(new object[]{objId, true}));
		}

		private void RemoveObjectStateEffect(int objId, LocationEffectType effectType) {
			CreateEffect(effectType, UnityEngine.Vector3.zero, state: State.instance, mapItems: _mapItems, args: new Array(new object[]{objId, false}));
		}

        /// <summary>
        /// Example: id 12 and Shield give "12_Shield".
        /// </summary>
        private static string GenerateEffectIdentifier(int objId, LocationEffectType effectType) {
			return string.Format("{0}_{1}", objId, effectType);
		}

		/// <summary>
		/// Does nothing if this object and effect type are already active. Otherwise it records a
		/// new ExternalEffectState and hands it to the created effect, so the state can be switched
		/// off later.
		/// </summary>
		private void ActivateObjectStateEffect(int objId, LocationEffectType effectType) {
			string mapItemEffectId = GenerateEffectIdentifier(objId, effectType);
			if (_effectStates.ContainsKey(mapItemEffectId)) {
				return;
			}

			var externalEffectState = new ExternalEffectState();
			_effectStates.Add(mapItemEffectId, externalEffectState);
			CreateEffect(effectType, UnityEngine.Vector3.zero, state: State.instance, mapItems: _mapItems, args: new Array(new object[]{objId, false}), externalEffectState: externalEffectState);
		}

		/// <summary>
		/// Clears the shared flag and forgets the key, so a later activation creates a fresh
		/// effect.
		/// </summary>
		private void DeactivateObjectStateEffect(int objId, LocationEffectType effectType) {
			string mapItemEffectId = GenerateEffectIdentifier(objId, effectType);
			ExternalEffectState externalEffectState;
			if (!_effectStates.TryGetValue(mapItemEffectId, out externalEffectState)) {
				return;
			}
			externalEffectState.IsActive = false;
			_effectStates.Remove(mapItemEffectId);
		}

        /// <summary>
        /// Ignores unknown units. Smoke only sets the unit's InSmoke flag, and Shield does nothing.
        /// StopAttack shows the damage stun effect. Any state not listed is logged.
        /// </summary>
        public void UnitEnterEffectState(int unitId, evtedor.battle.EffectState state) {
            if (!_units.ContainsKey(unitId)) {
                return;
			}

            switch (state) {
                case evtedor.battle.EffectState.Freeze:
                    AddUnitStateEffect(unitId, LocationEffectType.FreezeStun);
                    break;
                case evtedor.battle.EffectState.Burn:
                    AddUnitStateEffect(unitId, LocationEffectType.Burn);
                    break;
                case evtedor.battle.EffectState.Heal:
                    AddUnitStateEffect(unitId, LocationEffectType.Healing);
                    break;
                case evtedor.battle.EffectState.Shock:
                    AddUnitStateEffect(unitId, LocationEffectType.Shock);
                    break;
                case evtedor.battle.EffectState.HitHeal:
                    AddUnitStateEffect(unitId, LocationEffectType.HitHeal);
                    break;
                case evtedor.battle.EffectState.ArmorIncrease:
                    AddUnitStateEffect(unitId, LocationEffectType.ArmorIncrease);
                    break;
                case evtedor.battle.EffectState.ArmorDecrease:
                    AddUnitStateEffect(unitId, LocationEffectType.ArmorDecrease);
                    break;
                case evtedor.battle.EffectState.StopAttack:
                    AddUnitStateEffect(unitId, LocationEffectType.DamageStun);
                    break;
                case evtedor.battle.EffectState.MissChance:
                    AddUnitStateEffect(unitId, LocationEffectType.MissChance);
                    break;
                case evtedor.battle.EffectState.ResurrectActive:
                    AddUnitStateEffect(unitId, LocationEffectType.ResurrectActive);
                    break;
                case evtedor.battle.EffectState.AttackIncrease:
                    AddUnitStateEffect(unitId, LocationEffectType.AttackIncrease);
                    break;
                case evtedor.battle.EffectState.AttackDecrease:
                    AddUnitStateEffect(unitId, LocationEffectType.AttackDecrease);
                    break;
                case evtedor.battle.EffectState.Smoke:
                    _units[unitId].InSmoke = true;
                    break;
                case evtedor.battle.EffectState.Shield:
                    break;
                case evtedor.battle.EffectState.TimeLimitedBoost:
                    AddUnitStateEffect(unitId, LocationEffectType.TimeLimitedBoost);
                    break;
                case evtedor.battle.EffectState.SpawnUnits:
                    AddUnitStateEffect(unitId, LocationEffectType.SpawnUnits);
                    break;
                case evtedor.battle.EffectState.AttackFreeze:
                    AddUnitStateEffect(unitId, LocationEffectType.AttackFreeze);
                    break;
                default:
                    Tracer.LogError("Unhandled effect state: " + state);
                    break;
            }
        }

        /// <summary>
        /// Mirrors UnitEnterEffectState state by state, so entering and leaving the same state
        /// create and remove the same effect type.
        /// </summary>
        public void UnitLeaveEffectState(int unitId, evtedor.battle.EffectState state) {
            if (!_units.ContainsKey(unitId)) {
                return;
            }
            switch (state) {
                case evtedor.battle.EffectState.Freeze:
                    RemoveUnitStateEffect(unitId, LocationEffectType.FreezeStun);
                    break;
                case evtedor.battle.EffectState.Burn:
                    RemoveUnitStateEffect(unitId, LocationEffectType.Burn);
                    break;
                case evtedor.battle.EffectState.Heal:
                    RemoveUnitStateEffect(unitId, LocationEffectType.Healing);
                    break;
                case evtedor.battle.EffectState.Shock:
                    RemoveUnitStateEffect(unitId, LocationEffectType.Shock);
                    break;
                case evtedor.battle.EffectState.HitHeal:
                    RemoveUnitStateEffect(unitId, LocationEffectType.HitHeal);
                    break;
                case evtedor.battle.EffectState.ArmorIncrease:
                    RemoveUnitStateEffect(unitId, LocationEffectType.ArmorIncrease);
                    break;
                case evtedor.battle.EffectState.ArmorDecrease:
                    RemoveUnitStateEffect(unitId, LocationEffectType.ArmorDecrease);
                    break;
                case evtedor.battle.EffectState.StopAttack:
                    RemoveUnitStateEffect(unitId, LocationEffectType.DamageStun);
                    break;
                case evtedor.battle.EffectState.MissChance:
                    RemoveUnitStateEffect(unitId, LocationEffectType.MissChance);
                    break;
                case evtedor.battle.EffectState.ResurrectActive:
                    RemoveUnitStateEffect(unitId, LocationEffectType.ResurrectActive);
                    break;
                case evtedor.battle.EffectState.AttackIncrease:
                    RemoveUnitStateEffect(unitId, LocationEffectType.AttackIncrease);
                    break;
                case evtedor.battle.EffectState.AttackDecrease:
                    RemoveUnitStateEffect(unitId, LocationEffectType.AttackDecrease);
                    break;
                case evtedor.battle.EffectState.TimeLimitedBoost:
                    RemoveUnitStateEffect(unitId, LocationEffectType.TimeLimitedBoost);
                    break;
                case evtedor.battle.EffectState.AttackFreeze:
                    RemoveUnitStateEffect(unitId, LocationEffectType.AttackFreeze);
                    break;
                case evtedor.battle.EffectState.Smoke:
                    _units[unitId].InSmoke = false;
                    break;
                case evtedor.battle.EffectState.Shield:
                    break;
                case evtedor.battle.EffectState.SpawnUnits:
                    RemoveUnitStateEffect(unitId, LocationEffectType.SpawnUnits);
                    break;
                default:
                    Tracer.LogError("Unhandled effect state: " + state);
                    break;
            }
        }

		/// <summary>
		/// Has no check that the object exists. Heal, Shock, Smoke and Shield do nothing.
		/// ShieldActive goes through the tracked activation path, while every other state creates a
		/// plain start effect.
		/// </summary>
		public void ObjectEnterEffectState(int objId, evtedor.battle.EffectState state) {
			switch (state) {
				case evtedor.battle.EffectState.Freeze:
					AddObjectStateEffect(objId, LocationEffectType.FreezeStun);
					break;
				case evtedor.battle.EffectState.Burn:
					AddObjectStateEffect(objId, LocationEffectType.Burn);
					break;
				case evtedor.battle.EffectState.Heal:
					break;
				case evtedor.battle.EffectState.Shock:
					break;
				case evtedor.battle.EffectState.HitHeal:
					AddObjectStateEffect(objId, LocationEffectType.HitHeal);
					break;
				case evtedor.battle.EffectState.BuildingShield:
					AddObjectStateEffect(objId, LocationEffectType.BuildingShield);
					break;
				case evtedor.battle.EffectState.BuildingShieldActive:
					AddObjectStateEffect(objId, LocationEffectType.BuildingShieldActive);
					break;
				case evtedor.battle.EffectState.ArmorIncrease:
					AddObjectStateEffect(objId, LocationEffectType.ArmorIncrease);
					break;
				case evtedor.battle.EffectState.ArmorDecrease:
					AddObjectStateEffect(objId, LocationEffectType.ArmorDecrease);
					break;
				case evtedor.battle.EffectState.StopAttack:
					AddObjectStateEffect (objId, LocationEffectType.DamageStun);
					break;
                case evtedor.battle.EffectState.MissChance:
                    AddObjectStateEffect(objId, LocationEffectType.MissChance);
                    break;
                case evtedor.battle.EffectState.ActionArmorIncrease:
					AddObjectStateEffect(objId, LocationEffectType.ActionArmorIncrease);
					break;
                case evtedor.battle.EffectState.AttackIncrease:
                    AddObjectStateEffect(objId, LocationEffectType.AttackIncrease);
                    break;
                case evtedor.battle.EffectState.AttackDecrease:
                    AddObjectStateEffect(objId, LocationEffectType.AttackDecrease);
                    break;
                case evtedor.battle.EffectState.ActionStunBullet:
                    AddObjectStateEffect(objId, LocationEffectType.ActionStunBullet);
                    break;
                case evtedor.battle.EffectState.Smoke:
					break;
				case evtedor.battle.EffectState.Shield:
					break;
				case evtedor.battle.EffectState.ShieldActive:
					ActivateObjectStateEffect(objId, LocationEffectType.Shield);
					break;
                default:
					Tracer.LogError("Unhandled effect state: " + state);
					break;
			}
		}
		/// <summary>
		/// Mirrors ObjectEnterEffectState. ShieldActive is switched off through its shared state,
		/// while every other state creates a plain removal effect.
		/// </summary>
		public void ObjectLeaveEffectState(int objId, evtedor.battle.EffectState state) {
			switch (state) {
				case evtedor.battle.EffectState.Freeze:
					RemoveObjectStateEffect(objId, LocationEffectType.FreezeStun);
					break;
				case evtedor.battle.EffectState.Burn:
					RemoveObjectStateEffect(objId, LocationEffectType.Burn);
					break;
				case evtedor.battle.EffectState.Heal:
					break;
				case evtedor.battle.EffectState.Shock:
					break;
				case evtedor.battle.EffectState.HitHeal:
					RemoveObjectStateEffect(objId, LocationEffectType.HitHeal);
					break;
				case evtedor.battle.EffectState.BuildingShield:
					RemoveObjectStateEffect(objId, LocationEffectType.BuildingShield);
					break;
				case evtedor.battle.EffectState.BuildingShieldActive:
					RemoveObjectStateEffect(objId, LocationEffectType.BuildingShieldActive);
					break;
				case evtedor.battle.EffectState.ArmorIncrease:
					RemoveObjectStateEffect(objId, LocationEffectType.ArmorIncrease);
					break;
				case evtedor.battle.EffectState.ArmorDecrease:
					RemoveObjectStateEffect(objId, LocationEffectType.ArmorDecrease);
					break;
				case evtedor.battle.EffectState.StopAttack:
					RemoveObjectStateEffect (objId, LocationEffectType.DamageStun);
					break;
                case evtedor.battle.EffectState.MissChance:
                    RemoveObjectStateEffect(objId, LocationEffectType.MissChance);
                    break;
                case evtedor.battle.EffectState.ActionArmorIncrease:
					RemoveObjectStateEffect(objId, LocationEffectType.ActionArmorIncrease);
					break;
                case evtedor.battle.EffectState.AttackIncrease:
                    RemoveObjectStateEffect(objId, LocationEffectType.AttackIncrease);
                    break;
                case evtedor.battle.EffectState.AttackDecrease:
                    RemoveObjectStateEffect(objId, LocationEffectType.AttackDecrease);
                    break;
                case evtedor.battle.EffectState.ActionStunBullet:
                    RemoveObjectStateEffect(objId, LocationEffectType.ActionStunBullet);
                    break;
				case evtedor.battle.EffectState.Smoke:
					break;
				case evtedor.battle.EffectState.Shield:
					break;
				case evtedor.battle.EffectState.ShieldActive:
					DeactivateObjectStateEffect(objId, LocationEffectType.Shield);
					break;
                default:
					Tracer.LogError("Unhandled effect state: " + state);
					break;
			}
		}
    }
}
