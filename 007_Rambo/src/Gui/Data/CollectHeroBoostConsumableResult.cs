/*
 * Wraps a consumable id and count as an object parsed by haxe.Json from the formatted JSON text
 * {"defId":...,"count":...}.
 */
namespace Rambo.Gui.Data
{
	public class CollectHeroBoostConsumableResult
	{
		public object heroBoostConsumable { get; set; }

		public CollectHeroBoostConsumableResult(string consumableId, int count)
		{
			string json = string.Format("{{\"defId\":\"{0}\",\"count\":{1}}}", consumableId, count);
			this.heroBoostConsumable = haxe.Json.parse(json);
		}
	}
}
