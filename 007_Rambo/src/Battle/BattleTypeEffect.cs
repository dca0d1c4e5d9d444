/*
 * Maps a unit battle type string to the effect types it can produce. Matching is on the constants'
 * string values, and an unknown string yields an empty array. Some types share a list: the two
 * flame guns get only Burn, and the tesla gun and neuro machinegun get Shock plus DamageStun. Each
 * call returns a new array, so callers may keep or change it freely. Tank appears in the lists of
 * several types through TankDestroyed.
 */
using Rambo.Battle.Fx;

namespace Rambo.Battle {
	public abstract class BattleTypeEffect {
		const string FlameGun = "FlameGun";
		const string FlameThrower = "FlameThrower";
		const string FireBuggy = "FireBuggy";
		const string HiddenFlameGun = "HiddenFlamethrower";
		const string Medic = "Medic";
		const string TeslaGun = "TeslaGun";
		const string NeuroMachinegun = "NeuroMachinegun";
		const string Tank = "Tank";
		const string ArmoredCar = "ArmoredCar";
		const string StunRemovingTurret = "StunRemovingTurret";
		const string ShieldGenerator = "ShieldGenerator";
		public static LocationEffectType[] GetEffects(string battleType) {
			switch (battleType) {
				case FlameThrower:
					return new LocationEffectType[] { LocationEffectType.Burn, LocationEffectType.HitHeal };

				case FlameGun:
				case HiddenFlameGun:
					return new LocationEffectType[] { LocationEffectType.Burn };

				case FireBuggy:
					return new LocationEffectType[] { LocationEffectType.Burn, LocationEffectType.TankDestroyed };

				case Medic:
					return new LocationEffectType[] { LocationEffectType.Healing };

				case TeslaGun:
				case NeuroMachinegun:
					return new LocationEffectType[] { LocationEffectType.Shock, LocationEffectType.DamageStun };

				case Tank:
					return new LocationEffectType[] { LocationEffectType.TankDestroyed };

				case ArmoredCar:
					return new LocationEffectType[] { LocationEffectType.TankDestroyed, LocationEffectType.SpawnUnits, LocationEffectType.Healing };

				case StunRemovingTurret:
					return new LocationEffectType[] { LocationEffectType.Target, LocationEffectType.ReflectStun };

				case ShieldGenerator:
					return new LocationEffectType[] { LocationEffectType.Shield };
			}
			return new LocationEffectType[] { };
		}
	}
}
