using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class Statue : global::lanvetor.rambo.gameData.IDispatcher {
		
		/// <summary>
		/// The server value is ignored, and this type holds no fields.
		/// </summary>
		public Statue(object @value){
		}
		
		
		/// <summary>
		/// Nothing is popped, so the path reaches the caller unchanged. False means this object
		/// applies no changes.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				return false;
			}
		}
		
	}
}
