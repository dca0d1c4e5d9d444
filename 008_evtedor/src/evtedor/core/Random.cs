using haxe.lang;

namespace evtedor.core {
	/// <summary>
	/// A seeded random sequence whose seed a subclass keeps in the state, so that the client and the
	/// server draw the same numbers. It is the Park-Miller generator: seed = seed * 16807 mod
	/// (2^31 - 1), and the number drawn is the new seed over 2^31 - 1.
	/// </summary>
	public class Random : HxObject, RandomProvider {
		public Random(EmptyObject empty) {
		}

		public Random() {
		}

		public virtual double getSeed() {
			throw HaxeException.wrap("Random.getSeed is not implemented");
		}

		public virtual void setSeed(double seed) {
			throw HaxeException.wrap("Random.setSeed is not implemented");
		}

		public virtual double random() {
			double seed = (this.getSeed() * 16807.0) % 2147483647.0;
			this.setSeed(seed);
			return seed / 2147483647.0;
		}
	}
}
