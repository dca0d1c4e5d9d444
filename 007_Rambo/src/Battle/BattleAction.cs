/*
 * Turns a mode string into one of many small action objects, each giving the visual effect type,
 * an optional projectile and whether the action is touchable. Initialize stores the battle logic
 * state, a recording delegate and a result callback in static fields shared by every instance, and
 * Dispose clears them. Initialize must run before Create, because the artillery constructor reads
 * the stored state, and before any Click. A click checks the position and usually the energy cost.
 * It then runs the action on the logic state, passes it to the recording delegate and reports the
 * outcome through the callback.
 */
using haxe.root;
using Elravan.Log;
using evtedor.battle.actions;
using UnityEngine;

namespace Rambo.Battle {
	public abstract class BattleAction {
		/// <summary>
		/// Mode strings matched by Create; the same string becomes the action's Name and is what
		/// gets executed and priced.
		/// </summary>
		public const string StartRetreatName = "startRetreat";
		public const string RetreatName = "retreat";
		public const string DeployName = "deploy";
		public const string DeployMarkName = "deployMark";
		public const string FlareName = "flare";
		public const string ArtilleryName = "artillery";
		public const string MedkitName = "medkit";
		public const string NapalmName = "napalm";
		public const string NapalmExplosionName = "napalmExplosion";
		public const string FreezeName = "freeze";
		public const string EnrageName = "enrage";
		public const string SmokeName = "smoke";
		public const string ParatroopsName = "paratroops";
		public const string TouchName = "touch";
		public const string Win = "win";
		public const string ExplosionBullet = "explosionBullet";
		public const string FreezeBullet = "freezeBullet";
		public const string Target = "target";

		/// <summary>
		/// Its Click override does nothing, so no validation, execution or callback happens for
		/// this mode.
		/// </summary>
		private class StartRetreatAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.StartRetreat; }
			}

			public override void Click(Vector2 coords) {
				// nothing happens
			}
		}
		/// <summary>
		/// Skips both the position and the cost check: it always executes at (0, 0) with no arg and
		/// reports Success with -1.
		/// </summary>
		private class RetreatAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Retreat; }
			}

			public override void Click(Vector2 coords) {
				ExecuteBattleAction(RetreatName, 0, 0, null);
				_callback(this, BattleActionClickResult.Success, -1);	
			}
		}
		/// <summary>
		/// Deploys one or more squads at a single point; the squad ids come from SetArgs.
		/// </summary>
		private class DeployAction : BattleAction {
			private int[] _squadIds;

			public override Fx.LocationEffectType Effect {
				get {
					return Fx.LocationEffectType.Deploy;
				}
			}
			public override bool Touchable {
				get {
					return true;
				}
			}

			/// <summary>
			/// The position is checked once for the whole batch, but cost is checked per squad id.
			/// A failing id reports NotEnoughEnergy and the loop moves on to the next id instead of
			/// stopping, so ids {3, 7} can produce one Success and one NotEnoughEnergy callback.
			/// </summary>
			public override void Click(Vector2 coords) {
				Coords = coords;

				if (!CheckDeployPosition(coords)) {
					_callback(this, BattleActionClickResult.InvalidDeploy, -1);
					return;
				}

				foreach (int id in _squadIds) {

					if (!CheckActionCost(BattleAction.DeployName, id)) {
						_callback(this, BattleActionClickResult.NotEnoughEnergy, -1);
						continue;
					}

					ExecuteBattleAction(BattleAction.DeployName, coords.x, coords.y, id);
					_callback(this, BattleActionClickResult.Success, id);
				}
			}

			/// <summary>
			/// Each arg is turned into text and parsed. An arg that fails to parse is logged and
			/// leaves 0 in its slot, and that slot stays in the array.
			/// </summary>
			public override void SetArgs(params object[] args) {
				if (args.Length > 0) {
					_squadIds = new int[args.Length];
					for (int i = 0; i < args.Length; i++) {
						if (!int.TryParse(args[i].ToString(), out _squadIds[i])) {
							Tracer.LogError("Invalid squad id: " + args[i]);
						}
					}
				}
			}

			/// <summary>
			/// Any non-negative contour result counts as a valid deploy point; a negative one is
			/// rejected.
			/// </summary>
			bool CheckDeployPosition(Vector2 coords) {
				int contour = _battleState.getDeployCountour((double)coords.x, (double)coords.y);
				bool isDeployValid = contour >= 0;
				if (!isDeployValid) {
					Tracer.Log("Invalid deploy position");
				}
				return isDeployValid;
			}
		}
		private class DeployMarkAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.DeployMark; }
			}
		}
		/// <summary>
		/// Same squad-id handling as deploy, but validated against the general action contour and
		/// with no energy check before executing per id.
		/// </summary>
		private class FlareAction : BattleAction {
			private int[] _squadIds;
			
			public override bool Touchable {
				get {
					return true;
				}
			}

			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Flare; }
			}

			public override void Click(Vector2 coords) {
				Coords = coords;

				if (!CheckContourPosition(coords)) {
					_callback(this, BattleActionClickResult.InvalidContour, -1);
					return;
				}

				foreach (int id in _squadIds) {
					ExecuteBattleAction(Name, coords.x, coords.y, id);
					_callback(this, BattleActionClickResult.Success, id);
				}
			}

			public override void SetArgs(params object[] args) {
				if (args.Length > 0) {
					_squadIds = new int[args.Length];
					for (int i = 0; i < args.Length; i++) {
						if (!int.TryParse(args[i].ToString(), out _squadIds[i])) {
							Tracer.LogError("Invalid squad id: " + args[i]);
						}
					}
				}
			}
		}
		private class ArtilleryAction : BattleAction {
			/// <summary>
			/// Runs inside Create, so BoostRange is only set if Initialize already supplied a state
			/// with a non-null first boost entry. The range is converted to cells by dividing by
			/// CELL_SIZE, so a range of 300 with a cell size of 30 would give 10. Otherwise
			/// BoostRange stays null.
			/// </summary>
			public ArtilleryAction() {
				if (_battleState != null) {
					var artillaryBoost = _battleState.artilleryBoost;
					if (artillaryBoost != null && artillaryBoost.length > 0 && artillaryBoost[0] != null) {
						ArtilleryBoostStats stats = (ArtilleryBoostStats)artillaryBoost[0];
						BoostRange = (float)stats.range / evtedor.battle.Defs.CELL_SIZE;
					}
				}
			}

			/// <summary>
			/// The only variant that overrides Projectile; every other one reports None.
			/// </summary>
			public override LocationProjectileType Projectile {
				get { return LocationProjectileType.ArtilleryRocket; }
			}

			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Artillery; }
			}

			public override bool Touchable {
				get {
					return true;
				}
			}
		}
		/// <summary>
		/// Medkit, enrage, smoke, napalm and freeze differ only in effect type and all use the base
		/// Click: contour, then cost, then one execution with no arg.
		/// </summary>
		private class MedkitAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Medkit; }
			}

			public override bool Touchable {
				get {
					return true;
				}
			}
		}
		private class EnrageAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Enrage; }
			}

			public override bool Touchable {
				get {
					return true;
				}
			}
		}

		private class SmokeAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Smoke; }
			}

			public override bool Touchable {
				get {
					return true;
				}
			}
		}

		private class NapalmAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Napalm; }
			}

			public override bool Touchable {
				get {
					return true;
				}
			}
		}

		/// <summary>
		/// This and the later variants without a Touchable override keep the default of false.
		/// </summary>
		private class NapalmExplosionAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.NapalmExplosion; }
			}
		}

		private class FreezeAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Freeze; }
			}

			public override bool Touchable {
				get {
					return true;
				}
			}
		}

		private class ParatroopsAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Paratroops; }
			}
		}
		private class TouchAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Touch; }
			}
		}
		private class TargetAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.Target; }
			}
		}

		private class ExplosionBulletAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.ExplosionBullet; }
			}
		}

		private class FreezeBulletAction : BattleAction {
			public override Fx.LocationEffectType Effect {
				get { return Fx.LocationEffectType.FreezeBullet; }
			}
		}

		/// <summary>
		/// Replaces the shared static state for all instances, including ones created earlier.
		/// </summary>
		public static void Initialize(evtedor.battle.State battleLogicState, OnBattleAction onBattleAction, System.Action<BattleAction, BattleActionClickResult, int> callback) {
			_battleState = battleLogicState;
			_onBattleAction = onBattleAction;
			_callback = callback;
		}

		private static evtedor.battle.State _battleState;
		private static OnBattleAction _onBattleAction;
		private static System.Action<BattleAction, BattleActionClickResult, int> _callback;

		/// <summary>
		/// The logic state receives the nullable arg unchanged, while the delegate gets -1 in place
		/// of null. The time passed along is read after execute has run.
		/// </summary>
		private static void ExecuteBattleAction(string name, float posX, float posY, int? arg) {
			_battleState.execute(name, posX, posY, arg);
			_onBattleAction(name, posX, posY, arg != null ? (int)arg : -1, _battleState.time);
		}

		/// <summary>
		/// Energy and cost come from State.instance, not from the state given to Initialize. An arg
		/// of -1 is used for actions without a squad.
		/// </summary>
		protected bool CheckActionCost(string actionName, int arg = -1) {
			bool isEnough = evtedor.battle.State.instance.getEnergy() >= evtedor.battle.State.instance.getActionCost(actionName, arg);
			if (!isEnough) {
				Tracer.Log("Not enough energy for " + actionName);
			}
			return isEnough;
		}

		protected bool CheckContourPosition(Vector2 coords) {
			bool isValid = _battleState.isValidActionPos(coords.x, coords.y);
			if (!isValid) {
				Tracer.Log("Position " + coords + "is out of contour");
			}
			return isValid;
		}

		public delegate void OnBattleAction(string name, double x, double y, int arg, int time);
		/// <summary>
		/// Set by Create right after construction, so a constructor cannot read it.
		/// </summary>
		public string Name { get; protected set; }
		public abstract Fx.LocationEffectType Effect { get; }
		public virtual LocationProjectileType Projectile {
			get { return LocationProjectileType.None; }
		}
		/// <summary>
		/// Null until the first Click; Click assigns it before validating, so rejected clicks still
		/// leave the position here.
		/// </summary>
		public Vector2? Coords { get; protected set; }
		public virtual bool Touchable {
			get {
				return false;
			}
		}
		/// <summary>
		/// Null unless set by the artillery constructor.
		/// </summary>
		public float? BoostRange {
			get; protected set;
		}

		public static void Dispose() {
			_battleState = null;
			_onBattleAction = null;
			_callback = null;
		}

		/// <summary>
		/// Returns a new instance on every call; any string without a case throws.
		/// </summary>
		public static BattleAction Create(string mode) {
			switch (mode) {
				case StartRetreatName:
					return new StartRetreatAction() { Name = mode };
				case RetreatName:
					return new RetreatAction() { Name = mode };
				case DeployName:
					return new DeployAction() { Name = mode };
				case DeployMarkName:
					return new DeployMarkAction() { Name = mode };
				case FlareName:
					return new FlareAction() { Name = mode };
				case ArtilleryName:
					return new ArtilleryAction() { Name = mode };
				case MedkitName:
					return new MedkitAction() { Name = mode };
				case NapalmName:
					return new NapalmAction() { Name = mode };
				case NapalmExplosionName:
					return new NapalmExplosionAction() { Name = mode };
				case FreezeName:
					return new FreezeAction() { Name = mode };
				case EnrageName:
					return new EnrageAction() { Name = mode };
				case SmokeName:
					return new SmokeAction() { Name = mode };
				case ParatroopsName:
					return new ParatroopsAction() { Name = mode };
				case TouchName:
					return new TouchAction() { Name = mode };
				case ExplosionBullet:
					return new ExplosionBulletAction() { Name = mode };
				case FreezeBullet:
					return new FreezeBulletAction() { Name = mode };
				case Target:
					return new TargetAction() { Name = mode };
			}
			throw new System.Exception("Unknown action mode: " + mode);
		}

		/// <summary>
		/// The position is checked before the cost, and the first failure reports with arg -1 and
		/// stops. On success the action executes once with no arg.
		/// </summary>
		public virtual void Click(Vector2 coords) {
			Coords = coords;

			if (!CheckContourPosition(coords)) {
				_callback(this, BattleActionClickResult.InvalidContour, -1);
				return;
			}

			if (!CheckActionCost(Name)) {
				_callback(this, BattleActionClickResult.NotEnoughEnergy, -1);
				return;
			}

			ExecuteBattleAction(Name, coords.x, coords.y, null);
			_callback(this, BattleActionClickResult.Success, -1);
		}
		/// <summary>
		/// The base version ignores its arguments; only deploy and flare use them.
		/// </summary>
		public virtual void SetArgs(params object[] args) {

		}
	}
}
