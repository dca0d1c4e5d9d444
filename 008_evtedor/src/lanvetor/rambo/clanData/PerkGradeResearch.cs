/*
 * Tracks one perk grade research: which tree and pack it belongs to, which grade index, and when
 * it ends. The constructor reads all four fields unconditionally from a raw object. Dispatch
 * updates one field at a time and raises the matching Changed event. Every field is a scalar, so a
 * path that goes deeper than a field name throws. An unknown name is pushed back and the method
 * returns false.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// The clan perk grade being researched.
	/// </summary>
	public class PerkGradeResearch : global::lanvetor.rambo.gameData.IDispatcher
	{
		public PerkGradeResearch(object value)
		{
			this._treeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "treeId", 1210281177, true));
			this._packId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "packId", 1670922004, true));
			// The grade index is read as a double and cast, which truncates toward zero; a raw 2.9
			// would become 2.
			this._gradeIndex = ((int) (global::haxe.lang.Runtime.getField_f(value, "gradeIndex", 1799625403, true)) );
			// endTime keeps the raw double unchanged; nothing here rounds it or checks it against
			// the current time.
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
		}
		
		public event global::System.Action<string> treeIdChanged;
		public string treeId { get { return this._get_treeId(); } }
		protected string _get_treeId() { return this._treeId; }
		
		public event global::System.Action<string> packIdChanged;
		public string packId { get { return this._get_packId(); } }
		protected string _get_packId() { return this._packId; }
		
		public event global::System.Action<int> gradeIndexChanged;
		public int gradeIndex { get { return this._get_gradeIndex(); } }
		protected int _get_gradeIndex() { return this._gradeIndex; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// The top of the stack is the field to change; the names beneath it, if any, would
			// address something inside that field.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "treeId":
				{
					if (!tmp)
					{
						this._treeId = global::haxe.lang.Runtime.toString(value);
						if (this.treeIdChanged != null)
						{
							this.treeIdChanged(this._treeId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: treeId");
					}
				}
				break;
				case "packId":
				{
					if (!tmp)
					{
						this._packId = global::haxe.lang.Runtime.toString(value);
						if (this.packIdChanged != null)
						{
							this.packIdChanged(this._packId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: packId");
					}
				}
				break;
				case "gradeIndex":
				{
					if (!tmp)
					{
						// Here the index is converted with toInt, not with the double cast used in
						// the constructor.
						this._gradeIndex = global::haxe.lang.Runtime.toInt(value);
						if (this.gradeIndexChanged != null)
						{
							this.gradeIndexChanged(this._gradeIndex);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: gradeIndex");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				default:
				{
					// Restoring the name keeps the stack intact for whatever handles the change
					// next.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _treeId;
		protected string _packId;
		protected int _gradeIndex;
		protected double _endTime;
	}
}
