/*
 * Holds the single startTime number, read without a presence check and stored as a double that its
 * getter returns unchanged.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivityParameters_startType_single
    {
        public ActivityParameters_startType_single(object value)
        {
            this._startTime = ((double) (haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true)) );
        }

        
        protected double _startTime;
        
        public double startTime
        {
            get
            {
                return this._get_startTime();
            }
            
        }
        
        
        protected double _get_startTime()
        {
            return this._startTime;
        }
        
    }
}
