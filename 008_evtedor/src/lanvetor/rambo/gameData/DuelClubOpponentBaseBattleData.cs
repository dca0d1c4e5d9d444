/*
 * Extends DuelClubBattleData with an opponent string that is read at construction and updated
 * through Dispatch. Dispatch gives the base class the first try and handles the opponent name only
 * when the base returns false.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	public class DuelClubOpponentBaseBattleData:global::lanvetor.rambo.gameData.DuelClubBattleData, global::lanvetor.rambo.gameData.IDispatcher{
		
		
		public DuelClubOpponentBaseBattleData(object value):base(value){
			this._opponent = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "opponent", 2025372061, true));
		}
		
		
		protected string _opponent;
		
		public event global::System.Action<string> opponentChanged;
		
		public string opponent{
			get{
				return this._get_opponent();
			}
		}
		
		
		protected string _get_opponent(){
			return this._opponent;
		}
		
		
		/// <summary>
		/// The Pop below expects a false base result to leave the stack as it came, which the
		/// Dispatch methods here ensure by pushing their segment back.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			if (base.Dispatch(path, value)) {
				return true;
			}
			
			string property = path.Pop();
			bool hasNext = path.Count > 0;
			string tmp = property;
			if (tmp != null) {
				if (tmp == "opponent") {
					if (! hasNext) {
						this._opponent = global::haxe.lang.Runtime.toString(value);
						if (this.opponentChanged != null) {
							this.opponentChanged(this._opponent);
						}
						
						return true;
					}
					 else {
						// A path that continues past opponent is rejected, since a string has no
						// children.
						throw new global::System.Exception("Invalid change dispatch: opponent");
					}
					
				}
				
			}
			
			path.Push(property);
			return false;
		}
		
		
	}
}
