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
		
		public global::lanvetor.rambo.gameData.BattleKind_carrier carrier { get { return this._get_carrier(); } }
		protected global::lanvetor.rambo.gameData.BattleKind_carrier _get_carrier() { return this._carrier; }
		
		public global::lanvetor.rambo.gameData.BattleKind_clanMember clanMember { get { return this._get_clanMember(); } }
		protected global::lanvetor.rambo.gameData.BattleKind_clanMember _get_clanMember() { return this._clanMember; }
		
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
			this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			this._attackStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "attackStage", 733686230, true));
		}
		
		public string clanId { get { return this._get_clanId(); } }
		protected string _get_clanId() { return this._clanId; }
		
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		public string attackStage { get { return this._get_attackStage(); } }
		protected string _get_attackStage() { return this._attackStage; }
		
		protected string _clanId;
		protected int _level;
		protected string _attackStage;
	}
	
	/// <summary>
	/// A clan member's base battle: the enemy player and the war's attack stage.
	/// </summary>
	public class BattleKind_clanMember
	{
		public BattleKind_clanMember(object value)
		{
			this._enemyId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "enemyId", 1394242627, true));
			this._attackStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "attackStage", 733686230, true));
		}
		
		public string enemyId { get { return this._get_enemyId(); } }
		protected string _get_enemyId() { return this._enemyId; }
		
		public string attackStage { get { return this._get_attackStage(); } }
		protected string _get_attackStage() { return this._attackStage; }
		
		protected string _enemyId;
		protected string _attackStage;
	}
}
