/*
 * Immutable carousel entry holding a map item def id, its def and the headquarters level it
 * requires, which is -1 when not given.
 */
using Rambo;
using Rambo.Gui;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Data
{
	public class MarketElementData : CarouselContentData
	{
		public MarketElementData(string defId = null, MapItemDef mapItemDef = null, int requiredLevel = -1)
		{
			this.DefId = defId;
			this.Def = mapItemDef;
			this.RequiredLevel = requiredLevel;
		}

		/// <summary>
		/// An overload, not an override of object.Equals: it matches on DefId, and null never
		/// matches.
		/// </summary>
		public virtual bool Equals(string data)
		{
			if (data == null)
			{
				return false;
			}
			return this.DefId == data;
		}

		public readonly string DefId;

		public readonly MapItemDef Def;

		public readonly int RequiredLevel;
	}
}
