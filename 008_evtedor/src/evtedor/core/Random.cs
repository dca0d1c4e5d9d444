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

		/// <summary>
		/// Picks one element of items with a chance proportional to getWeight(element); elements of
		/// weight 0 are never picked. Returns null for an empty list or a total weight of 0.
		/// </summary>
		public virtual object weightedRandom(object items, object getWeight) {
			haxe.root.Array list = (haxe.root.Array) items;
			Function weightOf = (Function) getWeight;
			double[] weights = new double[list.length];
			double total = 0.0;
			for (int i = 0; i < list.length; i++) {
				weights[i] = Runtime.toDouble(weightOf.__hx_invoke1_o(0.0, list.__get(i)));
				total += weights[i];
			}
			if (total <= 0.0) {
				return null;
			}
			double roll = this.random() * total;
			for (int i = 0; i < list.length; i++) {
				roll -= weights[i];
				if (roll < 0.0 && weights[i] > 0.0) {
					return list.__get(i);
				}
			}
			return list.__get(list.length - 1);
		}
	}
}
