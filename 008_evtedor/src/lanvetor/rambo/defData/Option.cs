/*
 * Accepts a raw option entry but reads and stores nothing from it.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class Option {
		public Option(object value ) {
		}
	}
}
