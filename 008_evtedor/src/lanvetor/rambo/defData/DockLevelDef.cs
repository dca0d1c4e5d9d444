/*
 * Dock level definition that reads everything ResourceStorageLevelDef reads, then the
 * "boatPrefabId" field as a string exposed through a read-only property.
 */
namespace lanvetor.rambo.defData{
	public class DockLevelDef : lanvetor.rambo.defData.ResourceStorageLevelDef{
		public DockLevelDef(object value) : base(value){
			this._boatPrefabId = haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField(value, "boatPrefabId", 1056501663, true)) ));
			;
		}
		protected string _boatPrefabId;
		public string boatPrefabId{
			get{
				return this._get_boatPrefabId();
			}
			
		}
		
		protected string _get_boatPrefabId(){
			return this._boatPrefabId;
		}
		
	}
}
