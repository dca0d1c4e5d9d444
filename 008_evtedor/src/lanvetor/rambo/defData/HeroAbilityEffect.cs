/*
 * Turns a loosely typed object into a set of optional effect parts. After the HeroSkillEffectDef
 * constructor reads its keys from the same object, each key found here fills one field. Plain
 * numbers become nullable doubles and every other part is handed to its own definition class, so
 * whatever is absent stays null and callers test each property for null to learn which parts
 * apply. The constructor fills every key that is present, and nothing in it checks how many there
 * are.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The effect of a hero ability: one of its kinds is set, the others are left null. It can be
	/// any skill effect too (the client asks an ability effect whether it is a range building boost).
	/// </summary>
	public class HeroAbilityEffect : global::lanvetor.rambo.defData.HeroSkillEffectDef
	{
		/// <summary>
		/// The base constructor runs before any field here is read, so the inherited skill-effect
		/// values are already set when these are filled from the same value.
		/// </summary>
		public HeroAbilityEffect(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "boostAttack"))
			{
				// The field is fetched twice, once to see whether the stored value is null and
				// once to convert it. A null value gives null rather than 0, so a present but null
				// key reads the same as a missing one, while 0.25 gives 0.25 and 0 stays 0, not
				// null.
				this._boostAttack = ( (global::haxe.lang.Runtime.getField(value, "boostAttack", 1243812683, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "boostAttack", 1243812683, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boostHealth"))
			{
				// This uses the same null-keeping pattern as boostAttack, so a null boostHealth
				// and a boostHealth of 0 mean different things to callers.
				this._boostHealth = ( (global::haxe.lang.Runtime.getField(value, "boostHealth", 1729708063, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "boostHealth", 1729708063, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "crit"))
			{
				// Unlike the numeric parts, a present crit key always reaches the
				// HeroAbilityEffect_crit constructor, even when its value is null; what that
				// constructor makes of null is up to it.
				this._crit = new global::lanvetor.rambo.defData.HeroAbilityEffect_crit(global::haxe.lang.Runtime.getField(value, "crit", 1103559770, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "splash"))
			{
				// Splash and berserk use SplashEffectDef and BerserkEffectDef rather than a
				// HeroAbilityEffect_ class of their own, so their inner layout is set by those
				// classes, not here.
				this._splash = new global::lanvetor.rambo.defData.SplashEffectDef(global::haxe.lang.Runtime.getField(value, "splash", 1066959207, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "berserk"))
			{
				this._berserk = new global::lanvetor.rambo.defData.BerserkEffectDef(global::haxe.lang.Runtime.getField(value, "berserk", 1027709338, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "armor"))
			{
				// Armor follows the same null-keeping conversion as boostAttack: absent and null
				// both give null, and a stored 0 stays 0.
				this._armor = ( (global::haxe.lang.Runtime.getField(value, "armor", 629911167, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "armor", 629911167, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reflectDamage"))
			{
				// A present reflectDamage key is always wrapped in a new
				// HeroAbilityEffect_reflectDamage, so each HeroAbilityEffect holds its own object
				// for this part.
				this._reflectDamage = new global::lanvetor.rambo.defData.HeroAbilityEffect_reflectDamage(global::haxe.lang.Runtime.getField(value, "reflectDamage", 2050675852, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hitHeal"))
			{
				// hitHeal is the last plain number read here; every key below builds a nested
				// definition instead.
				this._hitHeal = ( (global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageStun"))
			{
				// damageStun, damageMissChance and damageAttackSlow each take their own nested
				// class. buildingDamageStun further down is a separate key and class, so a stun on
				// units and a stun on buildings are read independently.
				this._damageStun = new global::lanvetor.rambo.defData.HeroAbilityEffect_damageStun(global::haxe.lang.Runtime.getField(value, "damageStun", 874255689, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageMissChance"))
			{
				// Like every nested part, damageMissChance is read from its own key alone; no
				// value here is derived from another field.
				this._damageMissChance = new global::lanvetor.rambo.defData.HeroAbilityEffect_damageMissChance(global::haxe.lang.Runtime.getField(value, "damageMissChance", 115855199, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageAttackSlow"))
			{
				// HeroAbilityEffect_damageAttackSlow is also what
				// HeroAbilityEffect_boostParatroops builds for its own damageAttackSlow key. Both
				// readings therefore follow one format, and a change to that class affects both.
				this._damageAttackSlow = new global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow(global::haxe.lang.Runtime.getField(value, "damageAttackSlow", 1557569336, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "evasion"))
			{
				// evasion is a nested object rather than a number like armor, so its inner layout
				// lives in HeroAbilityEffect_evasion.
				this._evasion = new global::lanvetor.rambo.defData.HeroAbilityEffect_evasion(global::haxe.lang.Runtime.getField(value, "evasion", 1011239429, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boostArtillery"))
			{
				// boostArtillery, boostParatroops and boostEnrage use HeroAbilityEffect_ classes,
				// while boostMedkit and boostFreeze below use BoostMedkitDef and BoostFreezeDef.
				this._boostArtillery = new global::lanvetor.rambo.defData.HeroAbilityEffect_boostArtillery(global::haxe.lang.Runtime.getField(value, "boostArtillery", 509952739, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boostMedkit"))
			{
				// As with every nested part, a present boostMedkit or boostFreeze key means a new
				// object for this effect, built from that key's value.
				this._boostMedkit = new global::lanvetor.rambo.defData.BoostMedkitDef(global::haxe.lang.Runtime.getField(value, "boostMedkit", 1759307277, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boostFreeze"))
			{
				this._boostFreeze = new global::lanvetor.rambo.defData.BoostFreezeDef(global::haxe.lang.Runtime.getField(value, "boostFreeze", 423076314, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boostParatroops"))
			{
				// The paratroops part carries its own health bonus and attack slow, read by
				// HeroAbilityEffect_boostParatroops from the nested object and kept separate from
				// this class's damageAttackSlow.
				this._boostParatroops = new global::lanvetor.rambo.defData.HeroAbilityEffect_boostParatroops(global::haxe.lang.Runtime.getField(value, "boostParatroops", 727050372, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildingAttackBoost"))
			{
				// The building parts are read one key each, so an effect may carry any mix of
				// them; none depends on another being present.
				this._buildingAttackBoost = new global::lanvetor.rambo.defData.HeroAbilityEffect_buildingAttackBoost(global::haxe.lang.Runtime.getField(value, "buildingAttackBoost", 1341622311, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildingImmortality"))
			{
				// buildingImmortality is a nested part like the others; what it holds is read by
				// HeroAbilityEffect_buildingImmortality from the value of its key.
				this._buildingImmortality = new global::lanvetor.rambo.defData.HeroAbilityEffect_buildingImmortality(global::haxe.lang.Runtime.getField(value, "buildingImmortality", 1366161799, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildingHitHeal"))
			{
				// buildingHitHeal is a nested object, unlike the plain hitHeal number above, so
				// the two keys have different shapes in the data.
				this._buildingHitHeal = new global::lanvetor.rambo.defData.HeroAbilityEffect_buildingHitHeal(global::haxe.lang.Runtime.getField(value, "buildingHitHeal", 1586887943, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildingActionArmor"))
			{
				// buildingActionArmor also differs in shape from armor: armor takes a number,
				// while this key takes an object.
				this._buildingActionArmor = new global::lanvetor.rambo.defData.HeroAbilityEffect_buildingActionArmor(global::haxe.lang.Runtime.getField(value, "buildingActionArmor", 1765822677, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "militia"))
			{
				// militia reads a health threshold, a unit level and a unit count; inner keys that
				// are absent leave those values 0.
				this._militia = new global::lanvetor.rambo.defData.HeroAbilityEffect_militia(global::haxe.lang.Runtime.getField(value, "militia", 623043091, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resurrection"))
			{
				// resurrection goes to HeroAbilityEffect_resurrection, which reads its own inner
				// keys from the nested value.
				this._resurrection = new global::lanvetor.rambo.defData.HeroAbilityEffect_resurrection(global::haxe.lang.Runtime.getField(value, "resurrection", 360798471, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boostEnrage"))
			{
				// boostEnrage, like boostArtillery and boostParatroops, uses its own
				// HeroAbilityEffect_ class.
				this._boostEnrage = new global::lanvetor.rambo.defData.HeroAbilityEffect_boostEnrage(global::haxe.lang.Runtime.getField(value, "boostEnrage", 1842782201, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buildingDamageStun"))
			{
				// buildingDamageStun is the last key read. Adding a new effect part means adding a
				// key check here, a field and a property in the same pattern.
				this._buildingDamageStun = new global::lanvetor.rambo.defData.HeroAbilityEffect_buildingDamageStun(global::haxe.lang.Runtime.getField(value, "buildingDamageStun", 1556878557, true));
			}
		}
		
		/// <summary>
		/// Every property reads through a protected, non-virtual _get_ method that returns the
		/// stored field as is. There are no setters, so after construction the shown code never
		/// changes these values, and nested objects are returned by reference and shared with every
		/// caller.
		/// </summary>
		public double? boostAttack { get { return this._get_boostAttack(); } }
		protected double? _get_boostAttack() { return this._boostAttack; }
		
		public double? boostHealth { get { return this._get_boostHealth(); } }
		protected double? _get_boostHealth() { return this._boostHealth; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_crit crit { get { return this._get_crit(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_crit _get_crit() { return this._crit; }
		
		public global::lanvetor.rambo.defData.SplashEffectDef splash { get { return this._get_splash(); } }
		protected global::lanvetor.rambo.defData.SplashEffectDef _get_splash() { return this._splash; }
		
		public global::lanvetor.rambo.defData.BerserkEffectDef berserk { get { return this._get_berserk(); } }
		protected global::lanvetor.rambo.defData.BerserkEffectDef _get_berserk() { return this._berserk; }
		
		public double? armor { get { return this._get_armor(); } }
		protected double? _get_armor() { return this._armor; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_reflectDamage reflectDamage { get { return this._get_reflectDamage(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_reflectDamage _get_reflectDamage() { return this._reflectDamage; }
		
		public double? hitHeal { get { return this._get_hitHeal(); } }
		protected double? _get_hitHeal() { return this._hitHeal; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_damageStun damageStun { get { return this._get_damageStun(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageStun _get_damageStun() { return this._damageStun; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_damageMissChance damageMissChance { get { return this._get_damageMissChance(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageMissChance _get_damageMissChance() { return this._damageMissChance; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow damageAttackSlow { get { return this._get_damageAttackSlow(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow _get_damageAttackSlow() { return this._damageAttackSlow; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_evasion evasion { get { return this._get_evasion(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_evasion _get_evasion() { return this._evasion; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_boostArtillery boostArtillery { get { return this._get_boostArtillery(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_boostArtillery _get_boostArtillery() { return this._boostArtillery; }
		
		public global::lanvetor.rambo.defData.BoostMedkitDef boostMedkit { get { return this._get_boostMedkit(); } }
		protected global::lanvetor.rambo.defData.BoostMedkitDef _get_boostMedkit() { return this._boostMedkit; }
		
		public global::lanvetor.rambo.defData.BoostFreezeDef boostFreeze { get { return this._get_boostFreeze(); } }
		protected global::lanvetor.rambo.defData.BoostFreezeDef _get_boostFreeze() { return this._boostFreeze; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_boostParatroops boostParatroops { get { return this._get_boostParatroops(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_boostParatroops _get_boostParatroops() { return this._boostParatroops; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_buildingAttackBoost buildingAttackBoost { get { return this._get_buildingAttackBoost(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingAttackBoost _get_buildingAttackBoost() { return this._buildingAttackBoost; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_buildingImmortality buildingImmortality { get { return this._get_buildingImmortality(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingImmortality _get_buildingImmortality() { return this._buildingImmortality; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_buildingHitHeal buildingHitHeal { get { return this._get_buildingHitHeal(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingHitHeal _get_buildingHitHeal() { return this._buildingHitHeal; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_buildingActionArmor buildingActionArmor { get { return this._get_buildingActionArmor(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingActionArmor _get_buildingActionArmor() { return this._buildingActionArmor; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_militia militia { get { return this._get_militia(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_militia _get_militia() { return this._militia; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_resurrection resurrection { get { return this._get_resurrection(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_resurrection _get_resurrection() { return this._resurrection; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_boostEnrage boostEnrage { get { return this._get_boostEnrage(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_boostEnrage _get_boostEnrage() { return this._boostEnrage; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect_buildingDamageStun buildingDamageStun { get { return this._get_buildingDamageStun(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingDamageStun _get_buildingDamageStun() { return this._buildingDamageStun; }
		
		/// <summary>
		/// All fields start null, and only the constructor above writes them, one per key found.
		/// </summary>
		protected double? _boostAttack;
		protected double? _boostHealth;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_crit _crit;
		protected global::lanvetor.rambo.defData.SplashEffectDef _splash;
		protected global::lanvetor.rambo.defData.BerserkEffectDef _berserk;
		protected double? _armor;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_reflectDamage _reflectDamage;
		protected double? _hitHeal;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageStun _damageStun;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageMissChance _damageMissChance;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_damageAttackSlow _damageAttackSlow;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_evasion _evasion;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_boostArtillery _boostArtillery;
		protected global::lanvetor.rambo.defData.BoostMedkitDef _boostMedkit;
		protected global::lanvetor.rambo.defData.BoostFreezeDef _boostFreeze;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_boostParatroops _boostParatroops;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingAttackBoost _buildingAttackBoost;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingImmortality _buildingImmortality;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingHitHeal _buildingHitHeal;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingActionArmor _buildingActionArmor;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_militia _militia;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_resurrection _resurrection;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_boostEnrage _boostEnrage;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect_buildingDamageStun _buildingDamageStun;
	}
}
