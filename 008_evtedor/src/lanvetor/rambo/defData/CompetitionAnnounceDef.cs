/*
 * Reads an announcement's description, duration and poster from a dynamic object, with no presence
 * check on any of the three. The values then stay fixed behind read-only properties.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CompetitionAnnounceDef
	{
		public CompetitionAnnounceDef(object value)
		{
			_description = Runtime.toString(Runtime.getField(value, "description", 1595738364, true));
			// getField_f yields the number directly as a double, with no int cast, so fractional
			// durations are kept.
			_duration = Runtime.getField_f(value, "duration", 344854356, true);
			_poster = Runtime.toString(Runtime.getField(value, "poster", 2110698701, true));
		}
		protected string _description = null;
		protected double _duration = default(double);
		protected string _poster = null;
	    public string poster { get {return _get_poster();}}
	    public double duration { get {return _get_duration();}}
	    public string description { get {return _get_description();}}
		
		protected string _get_description() {return _description;}
		
		protected double _get_duration() {return _duration;}
		
		protected string _get_poster() {return _poster;}
	
	}
}
