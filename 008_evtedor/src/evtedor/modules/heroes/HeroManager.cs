/*
 * Builds a hero record, stores it in the player's data under the next free id, and then lets the
 * hero abilities module set its ability slots. Everything it touches comes through the shared
 * Context: defs for the hero check, storage for the id counter and the hero record, and the heroes
 * queries and heroAbilities modules. The def check runs before the counter moves, so an unknown
 * def id uses up no id.
 */
namespace evtedor.modules.heroes
{
	/// <summary>
	/// Creates heroes in the player's state under increasing ids (self.lastHeroId): level 0 with
	/// no experience or fusion, unless a boost names its level, fusion, expertise points and skill
	/// slots.
	/// </summary>
	public class HeroManager : global::haxe.lang.HxObject
	{
		public HeroManager(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public HeroManager(global::evtedor.Context context)
		{
			global::evtedor.modules.heroes.HeroManager.__hx_ctor_rambo_modules_heroes_HeroManager(this, context);
		}
		
		
		/// <summary>
		/// The only setup is storing the context. An instance built through the EmptyObject
		/// constructor has no context until one is assigned.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_heroes_HeroManager(global::evtedor.modules.heroes.HeroManager __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// The hero's skill rolls are seeded from randomSeed (the time it was added).
		/// </summary>
		public virtual object addHero(string heroDefId, double randomSeed, object boost, object rentData)
		{
			if (( this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId})) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого героя: ", heroDefId));
			}
			
			object lastHeroId = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastHeroId"}));
			// A missing counter counts as 0, so the first hero gets id 1. Each call raises the
			// counter by one and writes it back before the hero record exists.
			int heroId = ( ( (( lastHeroId != null )) ? (global::haxe.lang.Runtime.toInt(lastHeroId)) : (0) ) + 1 );
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "lastHeroId"}), ((object) (heroId) ));
			// The numeric fields start at zero except the id and the seed. The seed is the
			// absolute randomSeed floored, taken modulo 2147483646 and raised by one, so it lies
			// in 1 to 2147483646. For example, -12.7 gives 12 % 2147483646 + 1 = 13, and 0 gives
			// 1.
			object hero = new global::haxe.lang.DynamicObject(new int[]{1095891606, 1461859584}, new object[]{true, heroDefId}, new int[]{5049501, 138734197, 245947224, 841318947, 1282674068, 1578832691, 1919096196}, new double[]{0, heroId, 0, ( ( global::System.Math.Floor(global::System.Math.Abs(randomSeed)) % 2147483646.0 ) + 1 ), 0, 0, 0});
			// Each boost field overrides its default only when present, so a boost without level
			// keeps level 0.
			if (( boost != null ))
			{
				object level = global::haxe.lang.Runtime.getField(boost, "level", 1919096196, false);
				if (( level != null )) global::haxe.lang.Runtime.setField(hero, "level", 1919096196, level);
				object fusionCounter = global::haxe.lang.Runtime.getField(boost, "fusionCounter", 245947224, false);
				if (( fusionCounter != null )) global::haxe.lang.Runtime.setField(hero, "fusionCounter", 245947224, fusionCounter);
				object expertisePoints = global::haxe.lang.Runtime.getField(boost, "expertisePoints", 1282674068, false);
				if (( expertisePoints != null ))
				{
					global::haxe.lang.Runtime.setField(hero, "expertisePoints", 1282674068, expertisePoints);
					// expertiseLevel is derived from the new points rather than taken from the
					// boost, so the two always agree. For example, 180 points against
					// requiredPoints 0, 100 and 250 give level 1.
					global::haxe.lang.Runtime.setField(hero, "expertiseLevel", 1578832691, ((object) (this.context.modules.heroes.queries.getExpertiseLevel(global::haxe.lang.Runtime.toInt(expertisePoints))) ));
				}
				
				object skillSlots = global::haxe.lang.Runtime.getField(boost, "skillSlots", 1302228324, false);
				// The slots are stored as returned by CopyObject.copyObjectDynamic, not as the
				// boost's own object.
				if (( skillSlots != null )) global::haxe.lang.Runtime.setField(hero, "skillSlots", 1302228324, global::evtedor.core.CopyObject.copyObjectDynamic(skillSlots));
			}
			
			if (( rentData != null ))
			{
				global::haxe.lang.Runtime.setField(hero, "rent", 1269257913, rentData);
			}
			
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}), hero);
			// Runs only after the hero is stored, because it is given nothing but the id.
			this.context.modules.heroAbilities.updateHeroAbilitySlots(heroId);
			// Reads the hero back from storage, so the caller sees any change
			// updateHeroAbilitySlots made rather than the local object.
			return this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
		}
		
	}
}
