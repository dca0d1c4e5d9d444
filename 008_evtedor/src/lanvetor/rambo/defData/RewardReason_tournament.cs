/*
 * Stores a single required integer position; it is read as a double and truncated by the int cast,
 * so 4.0 gives 4.
 */
namespace lanvetor.rambo.defData
{
	public class RewardReason_tournament
	{
		public RewardReason_tournament(object value)
		{
			unchecked
			{
				this._position = ((int) (global::haxe.lang.Runtime.getField_f(value, "position", 1257939113, true)) );
			}
		}
		
		protected int _position;
		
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
		
	}
}
