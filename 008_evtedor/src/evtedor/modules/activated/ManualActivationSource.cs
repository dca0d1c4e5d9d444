/*
 * Treats every key under activatedFeatures.activeByDefault in defs as an active feature at any
 * time, and uses its value as the tier level. The time argument is not used, and getFeatureHistory
 * returns null.
 */
using evtedor.core;

namespace evtedor.modules.activated
{
	public class ManualActivationSource : haxe.lang.HxObject, haxe.lang.IHxObject, IActivationSource
	{
		public DefStorage defs;

		public ManualActivationSource(DefStorage definitions)
		{
			defs = definitions;
		}

		public virtual haxe.root.Array getActiveFeaturesIds(double time)
		{
			return haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defs._get(new haxe.root.Array(new object[]
			{
				"activatedFeatures",
				"activeByDefault"
			})));
		}

		/// <summary>
		/// Activity depends only on the key being present, and defs are read again on each call.
		/// </summary>
		public virtual bool isFeatureActive(string featureId, double time)
		{
			return getActiveFeaturesIds(time).indexOf(featureId, null) > -1;
		}

		public virtual haxe.root.Array getFeatureHistory(string featureId)
		{
			return null;
		}

		/// <summary>
		/// Returns the listed value as an int, or 0 when the feature is absent. For example, {
		/// freeRecruiting: 1 } gives 1.
		/// </summary>
		public virtual int getFeatureTierLevel(string featureId, double time)
		{
			object activeByDefault = defs._get(new haxe.root.Array(new object[]
			{
				"activatedFeatures",
				"activeByDefault"
			}));
			if (haxe.root.Reflect.hasField(activeByDefault, featureId))
			{
				return haxe.lang.Runtime.toInt(haxe.root.Reflect.field(activeByDefault, featureId));
			}
			return 0;
		}
	}
}
