/*
 * Keeps a typed snapshot of six values read from a dynamic Haxe object and applies later updates
 * addressed by a path of field names. The constructor copies every field once; gameId and statue
 * are optional. Dispatch replaces one field at a time and raises the matching Changed event, or
 * hands a deeper path to the nested CompetitionData_statue. The properties expose getters only, so
 * within this class only Dispatch writes the fields after construction. Callers learn of changes
 * by subscribing to the events.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class CompetitionData : IDispatcher {
		
		
		#pragma warning disable 109
		/// <summary>
		/// Each event fires after Dispatch overwrites its field, even when the new value equals the
		/// old one. The constructor raises none of them.
		/// </summary>
		public event global::System.Action<CompetitionData_statue> statueChanged;
		public event global::System.Action<double> notificationTimeChanged;
		public event global::System.Action<string> gameIdChanged;
		public event global::System.Action<double> eventStartTimeChanged;
		public event global::System.Action<string> eventIdChanged;
		public event global::System.Action<bool> commonRewardCollectedChanged;
		#pragma warning restore 109
		
		protected bool _commonRewardCollected;
		
		protected string _eventId;
		
		protected double _eventStartTime;
		
		protected string _gameId;
		
		protected double _notificationTime;
		
		/// <summary>
		/// Stays null when the source object has no statue field, and becomes null again when a
		/// null value is dispatched to it.
		/// </summary>
		protected CompetitionData_statue _statue;
		
		public CompetitionData_statue statue {
			get {
				return this._get_statue();
			}
			
		}
		
		public double notificationTime {
			get {
				return this._get_notificationTime();
			}
			
		}
		
		public string gameId {
			get {
				return this._get_gameId();
			}
			
		}
		
		public double eventStartTime {
			get {
				return this._get_eventStartTime();
			}
			
		}
		
		public string eventId {
			get {
				return this._get_eventId();
			}
			
		}
		
		public bool commonRewardCollected {
			get {
				return this._get_commonRewardCollected();
			}
			
		}
		
		public CompetitionData(object value) {
			// Only gameId and statue are checked for presence first. When either is absent it
			// keeps its default of null.
			this._commonRewardCollected = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "commonRewardCollected", 1987884591, true));
			this._eventId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "eventId", 110805653, true));
			// getField_f returns a double directly, so this field needs no conversion step, unlike
			// the string and bool fields.
			this._eventStartTime = global::haxe.lang.Runtime.getField_f(value, "eventStartTime", 246778389, true);
			if (global::haxe.root.Reflect.hasField(value, "gameId")) {
				this._gameId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "gameId", 1358533741, true));
			}
			
			this._notificationTime = global::haxe.lang.Runtime.getField_f(value, "notificationTime", 1119764632, true);
			if (global::haxe.root.Reflect.hasField(value, "statue")) {
				this._statue = new global::lanvetor.rambo.gameData.CompetitionData_statue(global::haxe.lang.Runtime.getField(value, "statue", 100394788, true));
			}
			
		}
		
		/// <summary>
		/// Pops the top name from path. last is true when more names remain beneath it. With no
		/// names left, the field itself is replaced. With names left, only statue can forward them,
		/// and the other fields throw. For example, a stack holding statue on top of id pops
		/// statue, sees one name remaining, and calls statue.Dispatch, which pops id and sets it.
		/// An unknown name is pushed back and false is returned, so the caller sees the stack
		/// unchanged. True means the update was applied here or below.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "commonRewardCollected":
				{
					if (!last) {
						this._commonRewardCollected = global::haxe.lang.Runtime.toBool(value);
						if (this.commonRewardCollectedChanged != null) {
							this.commonRewardCollectedChanged.Invoke(this._commonRewardCollected);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: commonRewardCollected");
					}
					
					
					break;
				}
				
				
				case "eventId":
				{
					if (!last) {
						this._eventId = global::haxe.lang.Runtime.toString(value);
						if (this.eventIdChanged != null) {
							this.eventIdChanged.Invoke(this._eventId);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: eventId");
					}
					
					
					break;
				}
				
				
				case "eventStartTime":
				{
					if (!last) {
						this._eventStartTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.eventStartTimeChanged != null) {
							this.eventStartTimeChanged.Invoke(this._eventStartTime);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: eventStartTime");
					}
					
					
					break;
				}
				
				
				case "gameId":
				{
					if (!last) {
						// A null value clears gameId rather than being converted, which matches
						// its optional status in the constructor.
						this._gameId = ((value == null) ? default(string) : global::haxe.lang.Runtime.toString(value));
						if (this.gameIdChanged != null) {
							this.gameIdChanged.Invoke(this._gameId);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: gameId");
					}
					
					
					break;
				}
				
				
				case "notificationTime":
				{
					if (!last) {
						this._notificationTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.notificationTimeChanged != null) {
							this.notificationTimeChanged.Invoke(this._notificationTime);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: notificationTime");
					}
					
					
					break;
				}
				
				
				case "statue":
				{
					if (!last) {
						// The whole statue object is rebuilt from the raw value. Handlers attached
						// to the old instance's events therefore no longer receive its updates.
						this._statue = ((value == null) ? default(global::lanvetor.rambo.gameData.CompetitionData_statue) : new global::lanvetor.rambo.gameData.CompetitionData_statue(value));
						if (this.statueChanged != null) {
							this.statueChanged.Invoke(this._statue);
						}
						
					} else {
						// Nested changes go to the existing statue instance, which keeps its
						// identity and fires its own events. statueChanged is not raised here.
						this.statue.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				default:
				{
					// Restoring the popped name keeps the path intact for whoever tries it next.
					path.Push(tname);
					return false;
				}
				
			}
			
			
			return true;
		}
		
		protected double _get_eventStartTime() {
			return this._eventStartTime;
		}
		
		
		protected string _get_gameId() {
			return this._gameId;
		}
		
		
		protected double _get_notificationTime() {
			return this._notificationTime;
		}
		
		
		protected bool _get_commonRewardCollected() {
			return this._commonRewardCollected;
		}
		
		
		protected string _get_eventId() {
			return this._eventId;
		}
		
		
		protected CompetitionData_statue _get_statue() {
			return this._statue;
		}
	}
}
