/*
 * Extends a map item level with an optional ability string, which stays null when its key is
 * missing, and a required energy number.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CommandPostLevelDef : MapItemLevelDef
	{
		public CommandPostLevelDef(object value): base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "ability"))
				_ability = Runtime.toString(Runtime.getField(value, "ability", 761356714, true));
				
			// The cast truncates toward zero, so a configured 4.9 is stored as 4.
			_energy = ((int) (Runtime.getField_f(value, "energy", 2067310792, true)) );
		}
		protected string _ability = null;
		protected int _energy = default(int);
	    public int energy { get {return _get_energy();}}
	    public string ability { get {return _get_ability();}}
		
		protected string _get_ability() {return _ability;}
		
		protected int _get_energy() {return _energy;}
	
	}
}
