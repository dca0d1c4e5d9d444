namespace evtedor.modules.npcChains.heroRestrictions
{
	/// <summary>
	/// Builds a hero restriction from its def, an object with one field: HeroLevelGreaterThanRestriction
	/// {level} or HeroRankGreaterThanRestriction {rank}, the rank being the hero's fusionCounter.
	/// </summary>
	public class HeroRestrictionFactory : global::haxe.lang.HxObject
	{
		public HeroRestrictionFactory(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public static global::evtedor.modules.npcChains.heroRestrictions.HeroRestriction createRestriction(object def)
		{
			string type = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(def).__get(0));
			object parameters = global::haxe.root.Reflect.field(def, type);
			switch (type)
			{
				case "HeroLevelGreaterThanRestriction":
				{
					return new global::evtedor.modules.npcChains.heroRestrictions.HeroRestriction(type, "level", ((int) (global::haxe.lang.Runtime.getField_f(parameters, "level", 1919096196, true)) ));
				}
				
				
				case "HeroRankGreaterThanRestriction":
				{
					return new global::evtedor.modules.npcChains.heroRestrictions.HeroRestriction(type, "fusionCounter", ((int) (global::haxe.lang.Runtime.getField_f(parameters, "rank", 1269058988, true)) ));
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Passes a hero whose field (level or fusionCounter) is greater than the limit.
	/// </summary>
	public class HeroRestriction : global::haxe.lang.HxObject
	{
		public HeroRestriction(string name, string heroField, int limit)
		{
			this.name = name;
			this.heroField = heroField;
			this.limit = limit;
		}
		
		
		public string name;
		
		public string heroField;
		
		public int limit;
		
		public virtual bool passes(object hero)
		{
			return ( global::haxe.lang.Runtime.getField_f(hero, this.heroField, global::haxe.lang.FieldLookup.hash(this.heroField), true) > this.limit );
		}
		
	}
	
	
	/// <summary>
	/// Checks the player's heroes against the hero restrictions of an npc chain event.
	/// </summary>
	public class HeroValidator : global::haxe.lang.HxObject
	{
		public HeroValidator(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public HeroValidator(global::evtedor.core.DataStorage storage)
		{
			this.storage = storage;
			this.restrictions = new global::haxe.root.Array(new object[]{});
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::haxe.root.Array restrictions;
		
		public virtual void addRestrinction(global::evtedor.modules.npcChains.heroRestrictions.HeroRestriction restriction)
		{
			this.restrictions.push(restriction);
		}
		
		
		/// <summary>
		/// null when the hero passes every restriction, else the name of the first it fails
		/// ("unknownHero" for an id the player does not have), as checkHeroes' readers take it.
		/// </summary>
		public virtual string validateHero(string heroId)
		{
			object hero = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", heroId}));
			if (( hero == null ))
			{
				return "unknownHero";
			}
			
			int i = 0;
			while (( i < this.restrictions.length ))
			{
				global::evtedor.modules.npcChains.heroRestrictions.HeroRestriction restriction = ((global::evtedor.modules.npcChains.heroRestrictions.HeroRestriction) (this.restrictions.__get(i++)) );
				if (( ! (restriction.passes(hero)) ))
				{
					return restriction.name;
				}
				
			}
			
			return null;
		}
		
		
		public virtual bool isHeroAllowed(string heroId)
		{
			return ( this.validateHero(heroId) == null );
		}
		
	}
}
