/*
 * Specializes MapItemDef only in how its levels are built. The override casts the raw levels value
 * to a Haxe array and makes one MapItemLevelDef per element through ChildClassFactory, keeping
 * source order.
 */
namespace lanvetor.rambo.defData {
	public class HeroPlaceDef : lanvetor.rambo.defData.MapItemDef {
		public HeroPlaceDef(global::System.Object value) : base(value) {
		}
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			global::haxe.root.Array levelsSource = (global::haxe.root.Array)value;
			int levelsCount = levelsSource.length;
			lanvetor.rambo.defData.MapItemLevelDef[] levelsResult = new lanvetor.rambo.defData.MapItemLevelDef[levelsCount];
			while(levelsCount-- > 0) {
				levelsResult[levelsCount] = (lanvetor.rambo.defData.MapItemLevelDef) global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", levelsSource.__get(levelsCount));
			}
			return levelsResult;
		}
	}
}
