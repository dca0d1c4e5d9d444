/*
 * Extends MatchmakingClause with a required integer historyLength and joins the same path-based
 * update chain. Dispatch offers the path to the base class first and checks for historyLength only
 * if the base reports no match.
 */
namespace lanvetor.rambo.defData
{
	using System;
	using haxe.lang;
	using System.Collections.Generic;
	public class ScoreClause : global::lanvetor.rambo.defData.MatchmakingClause, global::lanvetor.rambo.gameData.IDispatcher
	{
		public ScoreClause(object value) : base(value)
		{
			unchecked
			{
				this._historyLength = ((int) (global::haxe.lang.Runtime.getField_f(value, "historyLength", 1036252506, true)) );
			}
		}
		
		protected int _historyLength;
		
		public event global::System.Action<int> historyLengthChanged;
		
		public int historyLength
		{
			get
			{
				return ((int) this._get_historyLength() );
			}
			
		}
		
		
		protected int _get_historyLength()
		{
			return ((int) this._historyLength );
		}
		
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked
			{
				// Base fields take priority: once base.Dispatch handles the path, historyLength is
				// never checked.
				if (base.Dispatch(path, value))
				{
					return true;
				}
				
				string a = ((string) (path.Pop()) );
				bool b = path.Count > 0;
				if (((string) (a) ) == "historyLength")
				{
					if (! (b))
					{
						// toInt converts the incoming value, and the field is updated before the
						// event fires, so handlers see the new value as the argument and through
						// historyLength.
						this._historyLength = ((int) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
						if (this.historyLengthChanged != default(global::System.Action<int>))
						{
							this.historyLengthChanged(this._historyLength);
						}
						
					}
					else
					{
						// historyLength is a plain int with no child fields, so a path going below
						// it throws instead of returning false.
						throw new global::System.Exception("Invalid change dispatch: historyLength");
					}
					
				}
				else
				{
					// Pushes the segment back before reporting no match, so the caller can try the
					// path elsewhere.
					path.Push(a);
					return false;
				}
				
				return true;
			}
		}
		
	}
}
