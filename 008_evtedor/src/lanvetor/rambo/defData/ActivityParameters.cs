/*
 * Reads activity settings from a dynamic Haxe object into a double array of stage durations and a
 * nested start-type object. Both keys are read without a presence check, and both fields are set
 * in the constructor. The getters then return the stored values, with no copying.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
    public class ActivityParameters
    {
        public ActivityParameters(object value)
        {
            {
                // The array is filled from its last index down. With 3 durations, the loop writes
                // durations[2], durations[1] and durations[0], so source order is kept. An empty
                // source gives a zero-length array.
                haxe.root.Array durationValues = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "stageDurations", 957253633, true)) );
                int count = durationValues.length;
                double[] durations = new double[count];
                
                while (count-- > 0)
                {
                    durations[count] = haxe.lang.Runtime.toDouble(durationValues.__get(count));
                }
                
                this._stageDurations = durations;
            }
            
            // startType is always wrapped in an ActivityParameters_startType. That wrapper handles
            // its own optional keys.
            this._startType = new lanvetor.rambo.defData.ActivityParameters_startType(haxe.lang.Runtime.getField(value, "startType", 100428860, true));
        }

        
        protected double[] _stageDurations;
        
        protected lanvetor.rambo.defData.ActivityParameters_startType _startType;
        
        public lanvetor.rambo.defData.ActivityParameters_startType startType
        {
            get
            {
                return this._get_startType();
            }
            
        }
        
        
        public double[] stageDurations
        {
            get
            {
                return this._get_stageDurations();
            }
            
        }
        
        
        protected double[] _get_stageDurations()
        {
            return this._stageDurations;
        }
        
        
        protected lanvetor.rambo.defData.ActivityParameters_startType _get_startType()
        {
            return this._startType;
        }
        
    }
}
