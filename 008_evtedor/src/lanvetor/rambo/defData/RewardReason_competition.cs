/*
 * Holds a reward reason with integer position and userScore and a string reasonSubType, all
 * required and read once in the constructor.
 */
namespace lanvetor.rambo.defData
{
	public class RewardReason_competition
	{
		public RewardReason_competition(object value)
		{
			unchecked
			{
				// getField_f yields a double and the int cast drops any fraction toward zero, so
				// 2.9 becomes 2; inside unchecked, an out-of-range value is not stopped by an
				// overflow check.
				this._position = ((int) (global::haxe.lang.Runtime.getField_f(value, "position", 1257939113, true)) );
				// reasonSubType is kept as text, and nothing here checks it against a fixed set of
				// values.
				this._reasonSubType = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "reasonSubType", 682615030, true)) ));
				this._userScore = ((int) (global::haxe.lang.Runtime.getField_f(value, "userScore", 581705991, true)) );
			}
		}
		
		protected int _position;
		
		protected string _reasonSubType;
		
		protected int _userScore;
		
		public int userScore
		{
			get
			{
				return ((int) this._get_userScore() );
			}
			
		}
		
		
		public string reasonSubType
		{
			get
			{
				return ((string) this._get_reasonSubType() );
			}
			
		}
		
		
		public int position
		{
			get
			{
				return ((int) this._get_position() );
			}
			
		}
		
		
		protected int _get_position()
		{
			return ((int) this._position );
		}
		
		
		protected string _get_reasonSubType()
		{
			return ((string) this._reasonSubType );
		}
		
		
		protected int _get_userScore()
		{
			return ((int) this._userScore );
		}
		
	}
}
