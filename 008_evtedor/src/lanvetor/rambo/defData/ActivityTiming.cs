/*
 * Wraps the required offset value of a dynamic Haxe object in a FormattedTimePeriod built during
 * construction, and returns that same instance from its getter.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivityTiming
    {
        public ActivityTiming(object value)
        {
            this._offset = new lanvetor.rambo.defData.FormattedTimePeriod(haxe.lang.Runtime.getField(value, "offset", 1614780307, true));
        }

        
        protected lanvetor.rambo.defData.FormattedTimePeriod _offset;
        
        public lanvetor.rambo.defData.FormattedTimePeriod offset
        {
            get
            {
                return this._get_offset();
            }
            
        }
        
        
        protected lanvetor.rambo.defData.FormattedTimePeriod _get_offset()
        {
            return this._offset;
        }
        
    }
}
