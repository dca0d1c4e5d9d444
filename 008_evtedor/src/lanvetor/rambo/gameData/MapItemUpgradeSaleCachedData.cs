/*
 * Adds two arrays to UpgradesSaleCachedData, integer item ids and string map items, read from a
 * loosely typed source object and then kept current by path-based change dispatch. The constructor
 * fills each array only when its field is present, so an absent one stays null. Dispatch offers
 * every change to the base class first and handles the path itself only when the base declines.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	public class MapItemUpgradeSaleCachedData : global::lanvetor.rambo.gameData.UpgradesSaleCachedData, global::lanvetor.rambo.gameData.IDispatcher
	{
		public MapItemUpgradeSaleCachedData(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "itemIds"))
			{
				this._itemIds = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "itemIds", 1601184997, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mapItems"))
			{
				this._mapItems = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "mapItems", 961485764, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		public event global::System.Action<int[]> itemIdsChanged;
		public int[] itemIds { get { return this._get_itemIds(); } }
		protected int[] _get_itemIds() { return this._itemIds; }
		
		public event global::System.Action<string[]> mapItemsChanged;
		public string[] mapItems { get { return this._get_mapItems(); } }
		protected string[] _get_mapItems() { return this._mapItems; }
		
		/// <summary>
		/// Base fields win: this override pops the path only after base.Dispatch returns false, so
		/// it needs the base to leave the stack as it found it in that case. Any name below itemIds
		/// or mapItems throws, because the arrays are only replaced whole.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "itemIds":
				{
					if (!tmp)
					{
						// A null value clears the array instead of converting it, and the event
						// still fires, carrying null.
						this._itemIds = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<int>(value, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.itemIdsChanged != null)
						{
							this.itemIdsChanged(this._itemIds);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: itemIds");
					}
				}
				break;
				case "mapItems":
				{
					if (!tmp)
					{
						this._mapItems = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.mapItemsChanged != null)
						{
							this.mapItemsChanged(this._mapItems);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: mapItems");
					}
				}
				break;
				default:
				{
					// Pushing the name back leaves the stack intact for whichever caller tries the
					// path next.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int[] _itemIds;
		protected string[] _mapItems;
	}
}
