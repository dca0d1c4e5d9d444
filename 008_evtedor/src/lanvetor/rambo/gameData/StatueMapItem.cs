using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class StatueMapItem : global::lanvetor.rambo.gameData.MapItem, global::lanvetor.rambo.gameData.IDispatcher {
		
		/// <summary>
		/// All fields and the dispatch come from MapItem.
		/// </summary>
		public StatueMapItem(object @value) : base(@value){
		}
		
	}
}
