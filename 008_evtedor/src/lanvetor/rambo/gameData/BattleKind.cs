namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A battle's kind: the rules store it as an object with one field, whose name says the kind
	/// (carrier, clanMember, cellId, ...). The kinds the client reads are wrapped here; the others stay null.
	/// </summary>
	public class BattleKind
	{
		public BattleKind(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "carrier"))
			{
				this._carrier = new global::lanvetor.rambo.gameData.BattleKind_carrier(global::haxe.lang.Runtime.getField(value, "carrier", 1287874040, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanMember"))
			{
				this._clanMember = new global::lanvetor.rambo.gameData.BattleKind_clanMember(global::haxe.lang.Runtime.getField(value, "clanMember", 507855568, true));
			}
			
		}
		
		public global::lanvetor.rambo.gameData.BattleKind_carrier carrier { get { return this._carrier; } }
		
		public global::lanvetor.rambo.gameData.BattleKind_clanMember clanMember { get { return this._clanMember; } }
		
		protected global::lanvetor.rambo.gameData.BattleKind_carrier _carrier;
		
		protected global::lanvetor.rambo.gameData.BattleKind_clanMember _clanMember;
		
	}
	
	/// <summary>
	/// A clan carrier battle: the carrier's clan, its level and the war's attack stage.
	/// </summary>
	public class BattleKind_carrier
	{
		public BattleKind_carrier(object value)
		{
			this.clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			this.level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			this.attackStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "attackStage", 733686230, true));
		}
		
		public readonly string clanId;
		
		public readonly int level;
		
		public readonly string attackStage;
		
	}
	
	/// <summary>
	/// A clan member's base battle: the enemy player and the war's attack stage.
	/// </summary>
	public class BattleKind_clanMember
	{
		public BattleKind_clanMember(object value)
		{
			this.enemyId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "enemyId", 1394242627, true));
			this.attackStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "attackStage", 733686230, true));
		}
		
		public readonly string enemyId;
		
		public readonly string attackStage;
		
	}
}
