/*
 * A building that, while alive and not under construction or upgrade, adds its level's shield
 * power to the shield armour of nearby buildings of one def type. init collects the targets first
 * and then switches the shield on. onDestroyed switches it off again, removing the same power from
 * each target.
 */
using System;
using System.Collections.Generic;
namespace evtedor.battle.entities.objects{
	public class ShieldGenerator : Building{
		public bool shieldActivated;
		public List<Building> targets;
		public ShieldGenerator(MapObjectDef def, ObjectState desc, int id) : base( def,  desc,  id){
			this.targets = new List<Building>();
			this.shieldActivated = false;
		}
		public virtual void setActive(bool active){
			// Re-activating a shield that is already active is skipped, so the bonus is not added
			// twice.
			if (this.shieldActivated && active){
				return;
			}
			this.shieldActivated = active;
			int power = ((MapObjectLevelDef)(this.def.levels).get(level)).shieldPower;
			int i = 0;
			List<Building> list = this.targets;
			while (i < list.Count){
				Building b = list[i];
				++i;
				if (active){
					b.shieldArmor.addBonus(power, true);
				}
				else {
					b.shieldArmor.removeBonus(power, true);
				}
			}
		}
		public virtual void initTargets(){
			// Buildings still being built or upgraded collect no targets, so activating them
			// changes nothing.
			if (this.stateId == "building" || this.stateId == "upgrade"){
				return;
			}
			State.instance.queryObjects(this.posX, this.posY, this.def.rangeMin, this.def.rangeMax, delegate(MapObject mapObject){
				// Among the objects the range query returns, only buildings whose defId matches
				// shieldTarget are kept.
				if (mapObject.def.defId != this.def.shieldTarget){
					return;
				}
				Building building = mapObject as Building;
				if (building == null){
					return;
				}
				this.targets.Add(building);
			});
		}
		public override void init(){
			base.init();
			if (this.health <= 0){
				return;
			}
			this.initTargets();
			this.setActive(true);
		}
		public override void onDestroyed(){
			base.onDestroyed();
			this.setActive(false);
		}
	}
}
