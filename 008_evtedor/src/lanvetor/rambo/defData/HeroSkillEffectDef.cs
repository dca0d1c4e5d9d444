/*
 * Turns a loosely typed data object into typed, read-only hero skill definitions.
 * HeroSkillEffectDef checks each of sixteen optional keys and builds a nested definition only for
 * the keys that are present, leaving the rest null. HeroSkillUpgradeLevelDef reads two required
 * keys and one optional restriction. Only the constructors assign fields; each public property
 * reads through a protected getter that returns the stored field unchanged.
 */
using System;

namespace lanvetor.rambo.defData {
/// <summary>
/// Each field stays null unless its key was present in the data, so any mix of the sixteen effects
/// can be represented, including none at all; callers must null-check every property before use.
/// </summary>
public class HeroSkillEffectDef  {
	
	/// <summary>
	/// Keys are tested one at a time and in a fixed order, and an absent key is simply skipped. An
	/// object with no matching keys gives an instance whose properties are all null. Any exception
	/// from a nested constructor propagates, and no instance is returned.
	/// </summary>
	public HeroSkillEffectDef(object value) {
		if (haxe.root.Reflect.hasField(value, "abilAddBoost")) {
			this._abilAddBoost =  new lanvetor.rambo.defData.AbilAddSkillDef(haxe.lang.Runtime.getField(value, "abilAddBoost", 622336102, true));
		}
		if (haxe.root.Reflect.hasField(value, "abilMultBoost")) {
			this._abilMultBoost =  new lanvetor.rambo.defData.AbilMultSkillDef(haxe.lang.Runtime.getField(value, "abilMultBoost", 1629511023, true));
		}
		if (haxe.root.Reflect.hasField(value, "armorReducingExplosion")) {
			this._armorReducingExplosion =  new lanvetor.rambo.defData.ArmorReducingExplosionSkillDef(haxe.lang.Runtime.getField(value, "armorReducingExplosion", 479171891, true));
		}
		if (haxe.root.Reflect.hasField(value, "energyGainIncrease")) {
			// energyGainIncrease is not built with new but through ChildClassFactory by type name,
			// then cast. If the factory returns an object of another type, the cast throws
			// InvalidCastException; a null result leaves the field null.
			this._energyGainIncrease =  ((lanvetor.rambo.defData.MultiplierSkillDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.MultiplierSkillDef", haxe.lang.Runtime.getField(value, "energyGainIncrease", 2084962377, true))) );
		}
		if (haxe.root.Reflect.hasField(value, "explodeOnDeathBoost")) {
			this._explodeOnDeathBoost =  new lanvetor.rambo.defData.ExplodeOnDeathSkillDef(haxe.lang.Runtime.getField(value, "explodeOnDeathBoost", 1938023119, true));
		}
		if (haxe.root.Reflect.hasField(value, "explosionBullet")) {
			this._explosionBullet =  new lanvetor.rambo.defData.ExplosionBulletSkillDef(haxe.lang.Runtime.getField(value, "explosionBullet", 1151612855, true));
		}
		if (haxe.root.Reflect.hasField(value, "freezeBullet")) {
			this._freezeBullet =  new lanvetor.rambo.defData.FreezeBulletSkillDef(haxe.lang.Runtime.getField(value, "freezeBullet", 1595436025, true));
		}
		if (haxe.root.Reflect.hasField(value, "rangeActionArmor")) {
			this._rangeActionArmor =  new lanvetor.rambo.defData.RangeActionArmorSkillDef(haxe.lang.Runtime.getField(value, "rangeActionArmor", 710914092, true));
		}
		if (haxe.root.Reflect.hasField(value, "rangeBuildingBoost")) {
			this._rangeBuildingBoost =  new lanvetor.rambo.defData.RangeBuildingBoostSkillDef(haxe.lang.Runtime.getField(value, "rangeBuildingBoost", 1528064018, true));
		}
		if (haxe.root.Reflect.hasField(value, "rangeUnitArmor")) {
			this._rangeUnitArmor =  new lanvetor.rambo.defData.RangeUnitArmorSkillDef(haxe.lang.Runtime.getField(value, "rangeUnitArmor", 1551880158, true));
		}
		if (haxe.root.Reflect.hasField(value, "resGenIncrease")) {
			// resGenIncrease, rewardIncrease and safeboxIncrease all share RewardIncreaseSkillDef,
			// so only the key, not the type, tells these three effects apart.
			this._resGenIncrease =  new lanvetor.rambo.defData.RewardIncreaseSkillDef(haxe.lang.Runtime.getField(value, "resGenIncrease", 664142578, true));
		}
		if (haxe.root.Reflect.hasField(value, "rewardIncrease")) {
			this._rewardIncrease =  new lanvetor.rambo.defData.RewardIncreaseSkillDef(haxe.lang.Runtime.getField(value, "rewardIncrease", 1266981457, true));
		}
		if (haxe.root.Reflect.hasField(value, "safeboxIncrease")) {
			this._safeboxIncrease =  new lanvetor.rambo.defData.RewardIncreaseSkillDef(haxe.lang.Runtime.getField(value, "safeboxIncrease", 741397696, true));
		}
		if (haxe.root.Reflect.hasField(value, "temporaryBuffCellConsumableIncrease")) {
			// Same factory-and-cast path as energyGainIncrease, and it also yields a
			// MultiplierSkillDef.
			this._temporaryBuffCellConsumableIncrease =  ((lanvetor.rambo.defData.MultiplierSkillDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.MultiplierSkillDef", haxe.lang.Runtime.getField(value, "temporaryBuffCellConsumableIncrease", 1229996267, true))) );
		}
		if (haxe.root.Reflect.hasField(value, "timeLimitedBoost")) {
			this._timeLimitedBoost =  new lanvetor.rambo.defData.TimeLimitedBoostDef(haxe.lang.Runtime.getField(value, "timeLimitedBoost", 590744598, true));
		}
		if (haxe.root.Reflect.hasField(value, "unitBoost")) {
			this._unitBoost =  new lanvetor.rambo.defData.UnitBoostSkillDef(haxe.lang.Runtime.getField(value, "unitBoost", 903556607, true));
		}
	}
	
	
	/// <summary>
	/// Null when the data had no unitBoost key. The same holds for every property below: each
	/// returns its field through the matching protected getter.
	/// </summary>
	public UnitBoostSkillDef unitBoost {
		get { return this._get_unitBoost(); }
	}
	
	public TimeLimitedBoostDef timeLimitedBoost {
		get { return this._get_timeLimitedBoost(); }
	}
	
	public MultiplierSkillDef temporaryBuffCellConsumableIncrease {
		get { return this._get_temporaryBuffCellConsumableIncrease(); }
	}
	
	public RewardIncreaseSkillDef safeboxIncrease {
		get { return this._get_safeboxIncrease(); }
	}
	
	public RewardIncreaseSkillDef rewardIncrease {
		get { return this._get_rewardIncrease(); }
	}
	
	public RewardIncreaseSkillDef resGenIncrease {
		get { return this._get_resGenIncrease(); }
	}
	
	public RangeUnitArmorSkillDef rangeUnitArmor {
		get { return this._get_rangeUnitArmor(); }
	}
	
	public RangeBuildingBoostSkillDef rangeBuildingBoost {
		get { return this._get_rangeBuildingBoost(); }
	}
	
	public RangeActionArmorSkillDef rangeActionArmor {
		get { return this._get_rangeActionArmor(); }
	}
	
	public FreezeBulletSkillDef freezeBullet {
		get { return this._get_freezeBullet(); }
	}
	
	public ExplosionBulletSkillDef explosionBullet {
		get { return this._get_explosionBullet(); }
	}
	
	public ExplodeOnDeathSkillDef explodeOnDeathBoost {
		get { return this._get_explodeOnDeathBoost(); }
	}
	
	public MultiplierSkillDef energyGainIncrease {
		get { return this._get_energyGainIncrease(); }
	}
	
	public ArmorReducingExplosionSkillDef armorReducingExplosion {
		get { return this._get_armorReducingExplosion(); }
	}
	
	public AbilMultSkillDef abilMultBoost {
		get { return this._get_abilMultBoost(); }
	}
	
	public AbilAddSkillDef abilAddBoost {
		get { return this._get_abilAddBoost(); }
	}
	
	
	/// <summary>
	/// These getters are not virtual, so a subclass can change what the public properties return
	/// only by assigning the protected fields, not by redefining a getter.
	/// </summary>
	protected AbilAddSkillDef _get_abilAddBoost() {
		return this._abilAddBoost;
	}
	
	protected AbilMultSkillDef _get_abilMultBoost() {
		return this._abilMultBoost;
	}
	
	protected ArmorReducingExplosionSkillDef _get_armorReducingExplosion() {
		return this._armorReducingExplosion;
	}
	
	protected MultiplierSkillDef _get_energyGainIncrease() {
		return this._energyGainIncrease;
	}
	
	protected ExplodeOnDeathSkillDef _get_explodeOnDeathBoost() {
		return this._explodeOnDeathBoost;
	}
	
	protected ExplosionBulletSkillDef _get_explosionBullet() {
		return this._explosionBullet;
	}
	
	protected FreezeBulletSkillDef _get_freezeBullet() {
		return this._freezeBullet;
	}
	
	protected RangeActionArmorSkillDef _get_rangeActionArmor() {
		return this._rangeActionArmor;
	}
	
	protected RangeBuildingBoostSkillDef _get_rangeBuildingBoost() {
		return this._rangeBuildingBoost;
	}
	
	protected RangeUnitArmorSkillDef _get_rangeUnitArmor() {
		return this._rangeUnitArmor;
	}
	
	protected RewardIncreaseSkillDef _get_resGenIncrease() {
		return this._resGenIncrease;
	}
	
	protected RewardIncreaseSkillDef _get_rewardIncrease() {
		return this._rewardIncrease;
	}
	
	protected RewardIncreaseSkillDef _get_safeboxIncrease() {
		return this._safeboxIncrease;
	}
	
	protected MultiplierSkillDef _get_temporaryBuffCellConsumableIncrease() {
		return this._temporaryBuffCellConsumableIncrease;
	}
	
	protected TimeLimitedBoostDef _get_timeLimitedBoost() {
		return this._timeLimitedBoost;
	}
	
	protected UnitBoostSkillDef _get_unitBoost() {
		return this._unitBoost;
	}
	
	/// <summary>
	/// The fields have no setters; in this class only the constructor assigns them, and only for
	/// keys found in the data.
	/// </summary>
	protected AbilAddSkillDef _abilAddBoost;
	
	protected AbilMultSkillDef _abilMultBoost;
	
	protected ArmorReducingExplosionSkillDef _armorReducingExplosion;
	
	protected MultiplierSkillDef _energyGainIncrease;
	
	protected ExplodeOnDeathSkillDef _explodeOnDeathBoost;
	
	protected ExplosionBulletSkillDef _explosionBullet;
	
	protected FreezeBulletSkillDef _freezeBullet;
	
	protected RangeActionArmorSkillDef _rangeActionArmor;
	
	protected RangeBuildingBoostSkillDef _rangeBuildingBoost;
	
	protected RangeUnitArmorSkillDef _rangeUnitArmor;
	
	protected RewardIncreaseSkillDef _resGenIncrease;
	
	protected RewardIncreaseSkillDef _rewardIncrease;
	
	protected RewardIncreaseSkillDef _safeboxIncrease;
	
	protected MultiplierSkillDef _temporaryBuffCellConsumableIncrease;
	
	protected TimeLimitedBoostDef _timeLimitedBoost;
	
	protected UnitBoostSkillDef _unitBoost;
	
}
/// <summary>
/// Reads one upgrade-level entry: consumableId and count are read unconditionally, and restriction
/// only when its key exists.
/// </summary>
public class HeroSkillUpgradeLevelDef  {
	
	public HeroSkillUpgradeLevelDef(object value) {
		// consumableId has no presence check; its value is converted with Runtime.toString before
		// it is stored.
		this._consumableId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "consumableId", 103682910, true));
		// The number is read as a double and cast to int, which drops any fraction toward zero,
		// e.g. 3.7 becomes 3 and -1.5 becomes -1.
		this._count = (int) haxe.lang.Runtime.getField_f(value, "count", 1248019663, true);
		// Without a restriction key the field stays null, so callers of restriction must
		// null-check it.
		if (haxe.root.Reflect.hasField(value, "restriction")) {
			this._restriction =  new lanvetor.rambo.defData.HeroRestrictionDef(haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
		}
	}
	
	
	public HeroRestrictionDef restriction {
		get { return this._get_restriction(); }
	}
	
	public int count {
		get { return this._get_count(); }
	}
	
	public String consumableId {
		get { return this._get_consumableId(); }
	}
	
	
	protected String _get_consumableId() {
		return this._consumableId;
	}
	
	protected int _get_count() {
		return this._count;
	}
	
	protected HeroRestrictionDef _get_restriction() {
		return this._restriction;
	}
	
	protected String _consumableId;
	
	protected int _count;
	
	protected HeroRestrictionDef _restriction;
	
}
}
