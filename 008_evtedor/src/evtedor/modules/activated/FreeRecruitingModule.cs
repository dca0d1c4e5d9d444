/*
 * Runs the free recruiting feature: each action instantly and freely restores squads, then spends
 * one use of the "UnitsRecruiting" restorable resource. The constructor registers the module as
 * that resource's limit provider, so the daily limit comes from getLimit. Each of the three
 * actions runs ensureFeatureIsAvailable first. It then does its free instant work and lists the
 * heroes of the player's squads that have a deathEndTime, and speeds up their death. Spending the
 * tier cost always comes last. The limit, the cost and the promo cooldown are all read from the
 * freeRecruiting feature definition, and the tier level picks an entry of its tiers array.
 */
using System;
using evtedor.core;
using evtedor.modules.heroes;

namespace evtedor.modules.activated
{
	public class FreeRecruitingModule : haxe.lang.HxObject, haxe.lang.IHxObject, IRestorableResourceLimitProvider
	{
		public ActivatedFeaturesModule activatedFeatures;
		public DataStorage dataStorage;
		public DefStorage defs;
		public UnitsModule units;
		public HeroesModule heroesModule;
		public StateMapStorage mapStorage;
		public RestorableResourcesExpensesModule restorableResources;

		public FreeRecruitingModule(ActivatedFeaturesModule activatedFeatures, DataStorage dataStorage, DefStorage defs, UnitsModule units, RestorableResourcesExpensesModule restorableResources, HeroesModule heroesModule, StateMapStorage mapStorage)
		{
			this.activatedFeatures = activatedFeatures;
			this.dataStorage = dataStorage;
			this.defs = defs;
			this.units = units;
			this.restorableResources = restorableResources;
			this.heroesModule = heroesModule;
			this.mapStorage = mapStorage;
			// Registering under "UnitsRecruiting" ties getLimit to the same key that spend and
			// getCount use below, so the three must stay in sync.
			this.restorableResources.registerProvider("UnitsRecruiting", this);
		}

		/// <summary>
		/// Reads promoTooltipCooldown from the freeRecruiting definition, and throws when the
		/// definition is missing.
		/// </summary>
		public virtual double getPromoCooldown()
		{
			object def = defs._get(new haxe.root.Array(new object[]
			{
				"activatedFeatures",
				"features",
				"freeRecruiting"
			}));
			if (def == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/FreeRecruitingModule.hx:37: characters 16-89)");
			}
			return haxe.lang.Runtime.getField_f(CastTools.as_FreeRecruitingDef(def), "promoTooltipCooldown", 1276629951, true);
		}

		/// <summary>
		/// The checks run in order: the feature is available, then active at time, then the current
		/// map is the player's primary owned map. The first one that fails throws, before any
		/// action has changed state.
		/// </summary>
		public virtual void ensureFeatureIsAvailable(double time)
		{
			if (!isAvailable())
			{
				throw haxe.lang.HaxeException.wrap("Free recruitment module not available");
			}
			if (!isActive(time))
			{
				throw haxe.lang.HaxeException.wrap("Free recruitment module not active");
			}
			if (!mapStorage.queries.isPrimaryOwnedMap())
			{
				throw haxe.lang.HaxeException.wrap("Нельзя обновлять отряды на несвоей карте");
			}
		}

		/// <summary>
		/// Recruitment comes before the hero scan, so the scan reads the squads as they are after
		/// recruiting.
		/// </summary>
		public virtual void instantRecruitUnitsAndHeroes(bool spendReal, double time)
		{
			ensureFeatureIsAvailable(time);
			units.recruitUnitsToAllSquads(spendReal, InstantType.Free, time);
			// Hero ids are gathered during the squad scan and sped up only afterwards, so no hero
			// is changed while squads are still being scanned.
			haxe.root.Array recentlyDeadHeroesIds = new haxe.root.Array();
			object self = haxe.lang.Runtime.getField(dataStorage.data, "self", 1280347020, true);
			object squads = self != null ? haxe.lang.Runtime.getField(self, "squads", 1492251769, true) : null;
			if (squads != null)
			{
				// orderedKeys gives a fixed key order, so heroes are sped up in squad key order.
				haxe.root.Array squadKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				int keyIndex = 0;
				while (keyIndex < squadKeys.length)
				{
					object squad = haxe.root.Reflect.field(squads, haxe.lang.Runtime.toString(squadKeys.__get(keyIndex++)));
					object heroIdValue = haxe.lang.Runtime.getField(squad, "heroId", 138734197, true);
					if (heroIdValue != null)
					{
						int heroId = haxe.lang.Runtime.toInt(heroIdValue);
						object heroSelf = haxe.lang.Runtime.getField(dataStorage.data, "self", 1280347020, true);
						object heroes = heroSelf != null ? haxe.lang.Runtime.getField(heroSelf, "heroes", 138740456, true) : null;
						object hero = heroes != null ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string((object)heroId)) : null;
						// Only whether deathEndTime is present matters, not its value. A hero
						// whose deathEndTime is 0 still counts, because the boxed 0 is not null.
						if ((hero != null ? haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) : null) != null)
						{
							recentlyDeadHeroesIds.push((object)heroId);
						}
					}
				}
			}
			int heroIndex = 0;
			while (heroIndex < recentlyDeadHeroesIds.length)
			{
				heroesModule.speedUpHeroDeath(time, haxe.lang.Runtime.toInt(recentlyDeadHeroesIds.__get(heroIndex++)), InstantType.Free);
			}
			// Spending runs last, so if any step above throws, this call spends nothing.
			restorableResources.spend("UnitsRecruiting", getSpeedUpCost(time), time);
		}

		/// <summary>
		/// Unlike instantRecruitUnitsAndHeroes, the squads and heroes come from the supplied
		/// buffer. Every squad in it must hold units, or the call throws before recruiting.
		/// </summary>
		public virtual void instantRecruitTroopsAndHeroes(object buffer, bool spendReal, double time)
		{
			ensureFeatureIsAvailable(time);
			TroopBuffer troopBuffer = new TroopBuffer(buffer);
			if (!troopBuffer.get_allSquadsHasUnits())
			{
				throw haxe.lang.HaxeException.wrap("All squads must have units");
			}
			units.recruitTroop(troopBuffer, spendReal, InstantType.Free, time);
			haxe.root.Array recentlyDeadHeroesIds = new haxe.root.Array();
			object squadIterator = troopBuffer.iterator();
			while (haxe.lang.Runtime.toBool(haxe.lang.Runtime.callField(squadIterator, "hasNext", 407283053, (object[])null)))
			{
				SquadBuffer squad = (SquadBuffer)haxe.lang.Runtime.callField(squadIterator, "next", 1224901875, (object[])null);
				// The squad's current hero is moved to storage first. Then the buffer's hero, if
				// there is one, is pulled to storage and set on the squad, so the squad ends up
				// holding the buffer's hero.
				heroesModule.moveSquadHeroToStorage(squad.squadId, time);
				if (squad.get_hasHero())
				{
					// default(Null<int>) passes no value for the optional third argument.
					heroesModule.moveHeroToStorage(time, haxe.lang.Runtime.toInt(squad.heroId), default(haxe.lang.Null<int>));
					heroesModule.setHeroToSquad(time, squad.squadId, haxe.lang.Runtime.toInt(squad.heroId));
					object self = haxe.lang.Runtime.getField(dataStorage.data, "self", 1280347020, true);
					object heroes = self != null ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null;
					object hero = heroes != null ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string((object)haxe.lang.Runtime.toInt(squad.heroId))) : null;
					// The death check runs after the hero is assigned, so it looks at the hero now
					// in the squad.
					if ((hero != null ? haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) : null) != null)
					{
						recentlyDeadHeroesIds.push(squad.heroId);
					}
				}
			}
			int heroIndex = 0;
			while (heroIndex < recentlyDeadHeroesIds.length)
			{
				heroesModule.speedUpHeroDeath(time, haxe.lang.Runtime.toInt(recentlyDeadHeroesIds.__get(heroIndex++)), InstantType.Free);
			}
			restorableResources.spend("UnitsRecruiting", getSpeedUpCost(time), time);
		}

		/// <summary>
		/// Every squad key is matched to a map item with the same id. Squads whose item is in the
		/// "training" state have their training sped up, and dead heroes are handled as in the
		/// other actions.
		/// </summary>
		public virtual void speedUpSquadsAndHeroes(double time)
		{
			ensureFeatureIsAvailable(time);
			haxe.root.Array recentlyDeadHeroesIds = new haxe.root.Array();
			haxe.root.Array trainingSquadsIds = new haxe.root.Array();
			object self = haxe.lang.Runtime.getField(dataStorage.data, "self", 1280347020, true);
			object squads = self != null ? haxe.lang.Runtime.getField(self, "squads", 1492251769, true) : null;
			if (squads != null)
			{
				haxe.root.Array squadKeys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				int keyIndex = 0;
				while (keyIndex < squadKeys.length)
				{
					string squadId = haxe.lang.Runtime.toString(squadKeys.__get(keyIndex));
					keyIndex++;
					object map = haxe.lang.Runtime.getField(dataStorage.data, "map", 5442204, true);
					object items = map != null ? haxe.lang.Runtime.getField(map, "items", 1108126720, true) : null;
					object mapItem = items != null ? haxe.root.Reflect.field(items, squadId) : null;
					if (mapItem == null)
					{
						// A squad with no map item aborts the whole action, before any training or
						// hero is sped up and before anything is spent.
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/FreeRecruitingModule.hx:120: characters 30-73)");
					}
					object state = haxe.lang.Runtime.getField(CastTools.to_TrainingGround(mapItem), "state", 67859985, true);
					if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(state, "stateId", 912399436, true)) == "training")
					{
						// Squad keys are strings, so they are parsed to int for speedUpTraining.
						// For example, key "3" becomes 3.
						trainingSquadsIds.push((object)haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(squadId)));
					}
					object heroIdValue = haxe.lang.Runtime.getField(haxe.root.Reflect.field(squads, squadId), "heroId", 138734197, true);
					if (heroIdValue != null)
					{
						int heroId = haxe.lang.Runtime.toInt(heroIdValue);
						object heroSelf = haxe.lang.Runtime.getField(dataStorage.data, "self", 1280347020, true);
						object heroes = heroSelf != null ? haxe.lang.Runtime.getField(heroSelf, "heroes", 138740456, true) : null;
						object hero = heroes != null ? haxe.root.Reflect.field(heroes, haxe.root.Std.@string((object)heroId)) : null;
						if ((hero != null ? haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, true) : null) != null)
						{
							recentlyDeadHeroesIds.push((object)heroId);
						}
					}
				}
			}
			// All training speed-ups run before any hero death speed-up.
			int squadIndex = 0;
			while (squadIndex < trainingSquadsIds.length)
			{
				units.speedUpTraining(haxe.lang.Runtime.toInt(trainingSquadsIds.__get(squadIndex++)), time, InstantType.Free);
			}
			int heroIndex = 0;
			while (heroIndex < recentlyDeadHeroesIds.length)
			{
				heroesModule.speedUpHeroDeath(time, haxe.lang.Runtime.toInt(recentlyDeadHeroesIds.__get(heroIndex++)), InstantType.Free);
			}
			restorableResources.spend("UnitsRecruiting", getSpeedUpCost(time), time);
		}

		/// <summary>
		/// When the feature is active, returns dailyLimit of the tier at the current tier level,
		/// and 0 otherwise. For example, a tier level of 2 reads tiers[2].dailyLimit.
		/// </summary>
		public virtual int getLimit(double time)
		{
			if (isActive(time))
			{
				int tierNumber = activatedFeatures.getFeatureTierLevel("freeRecruiting", time);
				object def = defs._get(new haxe.root.Array(new object[]
				{
					"activatedFeatures",
					"features",
					"freeRecruiting"
				}));
				if (def == null)
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/FreeRecruitingModule.hx:37: characters 16-89)");
				}
				haxe.root.Array tiers = (haxe.root.Array)haxe.lang.Runtime.getField(CastTools.as_FreeRecruitingDef(def), "tiers", 271563025, true);
				return (int)haxe.lang.Runtime.getField_f(tiers.__get(tierNumber), "dailyLimit", 1957412002, true);
			}
			return 0;
		}

		public virtual bool isActive(double time)
		{
			return activatedFeatures.isFeatureActive("freeRecruiting", time);
		}

		public virtual bool isAvailable()
		{
			return activatedFeatures.isFeatureAvailable("freeRecruiting");
		}

		/// <summary>
		/// Reports the current count of the shared "UnitsRecruiting" resource at time.
		/// </summary>
		public virtual int getSpeedUpAttempts(double time)
		{
			return restorableResources.getCount("UnitsRecruiting", time);
		}

		/// <summary>
		/// Unlike getLimit, it does not check isActive. It always reads tiers[tierLevel].cost,
		/// which is the amount each action spends.
		/// </summary>
		public virtual int getSpeedUpCost(double time)
		{
			int tierNumber = activatedFeatures.getFeatureTierLevel("freeRecruiting", time);
			object def = defs._get(new haxe.root.Array(new object[]
			{
				"activatedFeatures",
				"features",
				"freeRecruiting"
			}));
			if (def == null)
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/FreeRecruitingModule.hx:37: characters 16-89)");
			}
			haxe.root.Array tiers = (haxe.root.Array)haxe.lang.Runtime.getField(CastTools.as_FreeRecruitingDef(def), "tiers", 271563025, true);
			return (int)haxe.lang.Runtime.getField_f(tiers.__get(tierNumber), "cost", 1103412813, true);
		}
	}
}
