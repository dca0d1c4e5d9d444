using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The acid gun tower: a tower whose hits leave damage over time (dotPercent of the hit); its levels
	/// are TimeTowerLevelDef.
	/// </summary>
	public class AcidGunDef : global::lanvetor.rambo.defData.TowerDef
	{
		public AcidGunDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "dotPercent"))
			{
				this._dotPercent = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "dotPercent", 1154147132, true));
			}
		}
		
		public int dotPercent { get { return this._get_dotPercent(); } }
		protected int _get_dotPercent() { return this._dotPercent; }
		
		/// <summary>
		/// The base constructor calls this override, so it must not rely on any fields of this class
		/// being set yet.
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array levelsSource = ((global::haxe.root.Array) (value) );
			int levelCount = levelsSource.length;
			global::lanvetor.rambo.defData.TimeTowerLevelDef[] levels = new global::lanvetor.rambo.defData.TimeTowerLevelDef[levelCount];
			while (((levelCount)-- > 0))
			{
				levels[levelCount] = new global::lanvetor.rambo.defData.TimeTowerLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
		
		protected int _dotPercent;
	}
}
