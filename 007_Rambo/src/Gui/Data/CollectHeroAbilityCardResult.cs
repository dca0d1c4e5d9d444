/*
 * Wraps an ability id and level as an object made by formatting the JSON text
 * {"id":...,"level":...} and parsing it with haxe.Json.
 */
namespace Rambo.Gui.Data
{
    public class CollectHeroAbilityCardResult
    {
        public object heroAbilityCard { get; set; }

        public CollectHeroAbilityCardResult(string abilityId, int level)
        {
            // The doubled braces are format escapes and produce literal braces in the JSON text.
            string json = string.Format("{{\"id\":\"{0}\",\"level\":{1}}}", abilityId, level);
            this.heroAbilityCard = haxe.Json.parse(json);
        }
    }
}
