/*
 * Holds the units of a squad: a count, a definition id, an optional array of saved health values
 * and an optional training count. The constructor reads count and defId unconditionally and the
 * other two only when present. Dispatch replaces one field per message, rebuilding the saved
 * health list as a fresh int array, and raises that field's Changed event. None of the fields
 * accepts a nested path.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	/** <summary>
	Код сгенерирован автоматически. Кодом можно поделиться
	</summary> */
	public class SquadUnits : global::lanvetor.rambo.gameData.IDispatcher {
		
		public SquadUnits(object @value){
			unchecked {
				// count is read as a double and cast to int, which truncates any fractional part.
				// Dispatch instead converts it with Runtime.toInt.
				this._count = ((int) (global::haxe.lang.Runtime.getField_f(@value, "count", 1248019663, true)) );
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "defId", 1461859584, true));
				if (global::haxe.root.Reflect.hasField(@value, "savedHealthes")) {
					global::haxe.root.Array source = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(@value, "savedHealthes", 742213041, true)) );
					int index = source.length;
					int[] healthes = new int[index];
					// Copies from the last index down. For a source of length 3, the
					// post-decrement test lets the body run with index 2, 1 and 0, and the loop
					// stops once index is 0 before the test. A zero-length source yields an empty
					// array, not null.
					while (index-- > 0) {
						// Each element goes through Runtime.toInt into a new int[], so later
						// changes to the source array do not reach _savedHealthes.
						healthes[index] = global::haxe.lang.Runtime.toInt(source.__get(index));
					}
					
					this._savedHealthes = healthes;
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "trainingCount")) {
					this._trainingCount = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(@value, "trainingCount", 423710805, true))) );
				}
				
			}
		}
		
		
		public event global::System.Action<int?> trainingCountChanged;
		public event global::System.Action<int[]> savedHealthesChanged;
		public event global::System.Action<string> defIdChanged;
		public event global::System.Action<int> countChanged;
		
		
		protected int? _trainingCount;
		public int? trainingCount {
			get { return this._get_trainingCount(); }
		}
		
		
		protected int[] _savedHealthes;
		public int[] savedHealthes {
			get { return this._get_savedHealthes(); }
		}
		
		
		protected string _defId;
		public string defId {
			get { return this._get_defId(); }
		}
		
		
		protected int _count;
		public int count {
			get { return this._get_count(); }
		}
		
		
		/// <summary>
		/// Every field here is a leaf, so any name with more path below it throws. Unmatched names
		/// are pushed back and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				string id = path.Pop();
				bool _tmp = path.Count > 0;
				switch (id) {
					case "count":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: count");
						} else {
							this._count = global::haxe.lang.Runtime.toInt(@value);
							if (( this.countChanged != default(global::System.Action<int>) )) {
								unchecked {
									this.countChanged(this._count);
								}
							}
							
						}
						
					}
					break;
					
					
					case "defId":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: defId");
						} else {
							this._defId = global::haxe.lang.Runtime.toString(@value);
							if (( this.defIdChanged != default(global::System.Action<string>) )) {
								unchecked {
									this.defIdChanged(this._defId);
								}
							}
							
						}
						
					}
					break;
					
					
					case "savedHealthes":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: savedHealthes");
						} else {
							int[] healthes = null;
							// A null value leaves healthes null, so _savedHealthes becomes null
							// and subscribers receive null rather than an empty array.
							if (( @value != null )) {
								global::haxe.root.Array source = ((global::haxe.root.Array) (@value) );
								int index = source.length;
								healthes = new int[index];
								while (index-- > 0) {
									healthes[index] = global::haxe.lang.Runtime.toInt(source.__get(index));
								}
								
							}
							
							this._savedHealthes = healthes;
							if (( this.savedHealthesChanged != default(global::System.Action<int[]>) )) {
								unchecked {
									// The handler receives the same array instance that the
									// savedHealthes property returns, so any element it changes is
									// visible through that property.
									this.savedHealthesChanged(this._savedHealthes);
								}
							}
							
						}
						
					}
					break;
					
					
					case "trainingCount":{
						if (_tmp) {
							throw new global::System.Exception("Invalid change dispatch: trainingCount");
						} else {
							this._trainingCount = ((@value == null)) ? ((int?) (default(int?))) : ((int?) (global::haxe.lang.Runtime.toInt(@value)) );
							if (( this.trainingCountChanged != default(global::System.Action<int?>) )) {
								unchecked {
									this.trainingCountChanged(this._trainingCount);
								}
							}
							
						}
						
					}
					break;
					
					
					default:{
						path.Push(id);
						 return false;
					}
					
				}
				
				return true;
			}
		}
		
		
		protected int _get_count() {
			unchecked {
				return this._count;
			}
		}
		
		
		protected string _get_defId() {
			unchecked {
				return this._defId;
			}
		}
		
		
		protected int[] _get_savedHealthes() {
			unchecked {
				return this._savedHealthes;
			}
		}
		
		
		protected int? _get_trainingCount() {
			unchecked {
				return this._trainingCount;
			}
		}
		
	}
}
