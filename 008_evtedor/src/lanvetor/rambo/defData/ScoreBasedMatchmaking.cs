/*
 * Holds an optional averageScore clause and applies change updates addressed by a stack of field
 * names. Dispatch pops the next name. A final "averageScore" replaces the clause and raises
 * averageScoreChanged. A longer path is forwarded to the current clause's own Dispatch.
 */
namespace lanvetor.rambo.defData
{
	using System;
	using System.Collections.Generic;
	public class ScoreBasedMatchmaking : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ScoreBasedMatchmaking(object value)
		{
			unchecked
			{
				if (global::haxe.root.Reflect.hasField(value, "averageScore"))
				{
					this._averageScore = new global::lanvetor.rambo.defData.ScoreClause(((object) (global::haxe.lang.Runtime.getField(value, "averageScore", 1916952757, true)) ));
				}
				
			}
		}
		
		protected global::lanvetor.rambo.defData.ScoreClause _averageScore;
		
		public global::lanvetor.rambo.defData.ScoreClause averageScore
		{
			get
			{
				return ((global::lanvetor.rambo.defData.ScoreClause) this._get_averageScore() );
			}
			
		}
		
		
		protected global::lanvetor.rambo.defData.ScoreClause _get_averageScore()
		{
			return ((global::lanvetor.rambo.defData.ScoreClause) this._averageScore );
		}
		
		
		/// <summary>
		/// Returns true when the top segment names averageScore; otherwise the popped segment is
		/// pushed back and false is returned. The first segment must be on top, so pushing
		/// "historyLength" and then "averageScore" targets averageScore.historyLength.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked
			{
				// Stack.Pop throws InvalidOperationException on an empty stack, so path must hold
				// at least one segment.
				string a = ((string) (path.Pop()) );
				bool b = path.Count > 0;
				if (((string) (a) ) == "averageScore")
				{
					if (! (b))
					{
						// A null value clears the clause instead of building one from null; in
						// both cases the event fires with the new value.
						this._averageScore = ((global::lanvetor.rambo.defData.ScoreClause) (((object) (value) ) == null ? default(global::lanvetor.rambo.defData.ScoreClause) : new global::lanvetor.rambo.defData.ScoreClause(value)) );
						if (this.averageScoreChanged != default(global::System.Action<global::lanvetor.rambo.defData.ScoreClause>))
						{
							this.averageScoreChanged(this._averageScore);
						}
						
					}
					else
					{
						// Forwarding needs averageScore to be set already, and true is returned
						// here whatever the nested Dispatch reports.
						this.averageScore.Dispatch(path, value);
					}
					
				}
				else
				{
					path.Push(a);
					return false;
				}
				
				return true;
			}
		}
		
		/// <summary>
		/// Raised only when averageScore is replaced as a whole; updates routed below it do not
		/// raise this event.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.defData.ScoreClause> averageScoreChanged;
	}
}
