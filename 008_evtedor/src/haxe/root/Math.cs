/*
 * Minimal math support: a shared random source, a few constants, and a round that sends halves
 * toward positive infinity.
 */
using System;
namespace haxe.root {
    public class Math {
        
        public Math() {
        }
        
        
        public static readonly System.Random rand = new System.Random();
        
        public static readonly double PI = 3.141592653589793;
        
        public static readonly double NaN = double.NaN;
        
        public static readonly double NEGATIVE_INFINITY = double.NegativeInfinity;
        
        public static readonly double POSITIVE_INFINITY = double.PositiveInfinity;
        
        /// <summary>
        /// Truncates toward zero, then adjusts by the fraction: 2.5 gives 3, -2.5 gives -2, and
        /// -2.6 gives -3. If the fraction is 1 or more in size, the truncated value is returned
        /// unchanged.
        /// </summary>
        public static int round(double v) {
            unchecked {
                int i = ((int) (v) );
                double diff = ( v - i );
                if (( ( diff >= 1 ) || ( diff <= -1 ) )) {
                    return i;
                }
                
                if (( diff >= 0.5 )) {
                    return i + 1;
                }
                else {
                    if (( diff < -0.5 )) {
                        return i - 1;
                    }
                    
                }
                
                return i;
            }
        }
        
    }
}
