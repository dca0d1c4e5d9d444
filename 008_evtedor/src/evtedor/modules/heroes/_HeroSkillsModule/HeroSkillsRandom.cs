namespace evtedor.modules.heroes._HeroSkillsModule
{
	/// <summary>
	/// Random source for a hero's skill slot rolls. Its seed lives in the hero's stored state
	/// (self.heroes[heroId].skillSlotRandomSeed), so the sequence carries over between sessions and
	/// client and server roll the same skills.
	/// </summary>
	public class HeroSkillsRandom : global::evtedor.core.Random
	{
		public HeroSkillsRandom(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public HeroSkillsRandom(global::evtedor.core.DataStorage storage, int heroId)
		{
			global::evtedor.modules.heroes._HeroSkillsModule.HeroSkillsRandom.__hx_ctor_evtedor_modules_heroes__HeroSkillsModule_HeroSkillsRandom(this, storage, heroId);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_heroes__HeroSkillsModule_HeroSkillsRandom(global::evtedor.modules.heroes._HeroSkillsModule.HeroSkillsRandom __hx_this, global::evtedor.core.DataStorage storage, int heroId)
		{
			__hx_this.storage = storage;
			__hx_this.heroId = heroId;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public int heroId;
		
		/// <summary>
		/// A hero that has never rolled has no seed yet; it starts from the player's random seed.
		/// </summary>
		public override double getSeed()
		{
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ( (self != null) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object hero = ( (heroes != null) ? global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(this.heroId)) : null );
			if (( hero == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:463: characters 24-69)");
			}
			
			object seed = global::haxe.lang.Runtime.getField(hero, "skillSlotRandomSeed", 841318947, false);
			if (( seed != null ))
			{
				return global::haxe.lang.Runtime.toDouble(seed);
			}
			
			return ( global::haxe.lang.Runtime.getField_f(self, "randomSeed", 1009094932, true) + this.heroId );
		}
		
		
		public override void setSeed(double seed)
		{
			this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(this.heroId), "skillSlotRandomSeed"}), ((object) (seed) ));
		}
		
	}
}
