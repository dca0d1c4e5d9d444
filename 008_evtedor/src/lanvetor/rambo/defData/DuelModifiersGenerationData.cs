/*
 * Reads the modifier generation groups from a loosely typed object into a dictionary keyed by
 * group name, wrapping each entry in a DuelModifiersGenerationGroup; when the key is absent the
 * dictionary stays null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// How duel modifiers are generated: the modifier groups by name.
	/// </summary>
	public class DuelModifiersGenerationData
	{
		public DuelModifiersGenerationData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "generationGroups"))
			{
				// Keys are kept as given and each group is built eagerly here, so an exception
				// from a group's own constructor propagates out of this constructor.
				this._generationGroups = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.DuelModifiersGenerationGroup>(global::haxe.lang.Runtime.getField(value, "generationGroups", 1429134092, true), (k) => k, (x) => new global::lanvetor.rambo.defData.DuelModifiersGenerationGroup(x));
			}
		}
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DuelModifiersGenerationGroup> generationGroups { get { return this._get_generationGroups(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DuelModifiersGenerationGroup> _get_generationGroups() { return this._generationGroups; }
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.DuelModifiersGenerationGroup> _generationGroups;
	}
}
