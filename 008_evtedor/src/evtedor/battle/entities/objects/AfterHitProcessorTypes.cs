namespace evtedor.battle.entities.objects {
	/// <summary>
	/// The order the after-hit processors of a turret run in: the higher first, so an explosion
	/// bullet has damaged the units around the target before a freeze or stun bullet reaches
	/// them.
	/// </summary>
	public class AfterHitProcessorTypes : global::haxe.lang.HxObject {
		public AfterHitProcessorTypes(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public AfterHitProcessorTypes() {
		}
		
		
		public static int getOrder(global::evtedor.battle.entities.objects.AfterHitProcessorType type) {
			switch (type._hx_index) {
				case 0:
				{
					return 2;
				}
				
				
				case 1:
				{
					return 1;
				}
				
				
				default:
				{
					return 0;
				}
				
			}
			
		}
		
		
	}
}
