using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// The player's random sequence. Its seed is self.randomSeed, so the client and the server that
	/// run one command on one state draw the same numbers, and every draw is a change of the state.
	/// </summary>
	public class RandomModule : evtedor.core.Random {
		public evtedor.core.DataStorage storage;

		public RandomModule(evtedor.core.DataStorage storage) {
			this.storage = storage;
		}

		public override double getSeed() {
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object seed = (self != null) ? Runtime.getField(self, "randomSeed", 1009094932, true) : null;
			// A seed of 0 would stay 0 forever, so a missing or zero seed starts at 1.
			double value = (seed != null) ? Runtime.toDouble(seed) : 0;
			return (value > 0) ? value : 1;
		}

		public override void setSeed(double seed) {
			this.storage._set(new Array(new object[]{"self", "randomSeed"}), seed);
		}
	}
}
