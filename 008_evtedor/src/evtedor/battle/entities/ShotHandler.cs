namespace evtedor.battle.entities {
	/// <summary>
	/// Is told by its Shooter when a burst starts and ends, and when to fire or miss a shot.
	/// </summary>
	public interface ShotHandler : global::haxe.lang.IHxObject {
		void burstStarted();
		
		void burstEnded();
		
		void shoot();
		
		void miss();
		
		void afterShot();
		
	}
}
