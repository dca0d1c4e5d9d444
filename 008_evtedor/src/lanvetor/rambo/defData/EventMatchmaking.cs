/*
 * Extends score-based matchmaking with three optional clauses, level, levelStages and payment,
 * each built only when its field is present in the input and left null otherwise. Dispatch first
 * lets the inherited matchmaking fields try a change and handles these three clauses only when the
 * base declines. A path ending at a clause replaces it and raises that clause's changed event,
 * while a longer path is passed to the existing clause's own Dispatch.
 */
namespace lanvetor.rambo.defData {
	public class EventMatchmaking : lanvetor.rambo.defData.ScoreBasedMatchmaking, lanvetor.rambo.gameData.IDispatcher{
		protected LevelClause _level;
		protected LevelStagesClause _levelStages;
		protected PaymentClause _payment;
		public EventMatchmaking(object value) : base(value) {
			if (haxe.root.Reflect.hasField(value, "level")) {
				this._level = new LevelClause(haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			if (haxe.root.Reflect.hasField(value, "levelStages")) {
				this._levelStages = new LevelStagesClause(haxe.lang.Runtime.getField(value, "levelStages", 1291354265, true));
			}
			if (haxe.root.Reflect.hasField(value, "payment")) {
				this._payment = new PaymentClause(haxe.lang.Runtime.getField(value, "payment", 1842834182, true));
			}
		}
		public event System.Action<PaymentClause> paymentChanged;
		public event System.Action<LevelStagesClause> levelStagesChanged;
		public event System.Action<LevelClause> levelChanged;
		public PaymentClause payment {
			get {
				return this._get_payment();
			}
		}
		public LevelStagesClause levelStages {
			get {
				return this._get_levelStages();
			}
		}
		public LevelClause level {
			get {
				return this._get_level();
			}
		}
		protected LevelClause _get_level() {
			return this._level;
		}
		protected LevelStagesClause _get_levelStages() {
			return this._levelStages;
		}
		protected PaymentClause _get_payment() {
			return this._payment;
		}
		public override bool Dispatch(System.Collections.Generic.Stack<string> path, object value) {
			// Relies on base.Dispatch leaving the field name on top of path when it returns false,
			// because the name is popped again just below.
			if (base.Dispatch(path, value)) {
				return true;
			} else {
				string field = path.Pop();
				bool hasPath = path.Count > 0;
				switch (field) {
				case "level":
					{
						if (!hasPath) {
							// A null value clears the clause. Any other value builds a new object,
							// so handlers attached to the old clause's own events stop hearing
							// changes.
							this._level = (value == null ? null : new LevelClause(value));
							if (this.levelChanged != null) {
								this.levelChanged(this._level);
							}
						} else {
							// A deeper path needs level to be set at this point, and levelChanged
							// is not raised for nested changes.
							this.level.Dispatch(path, value);
						}
						break;
					}
				case "levelStages":
					{
						if (!hasPath) {
							this._levelStages = (value == null ? null : new LevelStagesClause(value));
							if (this.levelStagesChanged != null) {
								this.levelStagesChanged(this._levelStages);
							}
						} else {
							this.levelStages.Dispatch(path, value);
						}
						break;
					}
				case "payment":
					{
						if (!hasPath) {
							this._payment = (value == null ? null : new PaymentClause(value));
							if (this.paymentChanged != null) {
								this.paymentChanged(this._payment);
							}
						} else {
							this.payment.Dispatch(path, value);
						}
						break;
					}
				default:
					{
						// Pushing the name back leaves path as it arrived, so whoever receives
						// false can still read the unhandled name.
						path.Push(field);
						return false;
					}
				}
			}
			return true;
		}
	}
}
