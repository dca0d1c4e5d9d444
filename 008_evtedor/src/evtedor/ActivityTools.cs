/*
 * Derives timing facts for an activity described by a dynamic object with startTime, an optional
 * timeOffset and a stageDurations array. Every query first computes the effective start, which is
 * startTime plus timeOffset. The stage helpers then walk stageDurations forward from that start,
 * so stage k ends at the start plus the durations of stages 0 through k. The whole-activity finish
 * uses getDuration instead, which passes the durations to TimeUtils.summarizeTimeSpans. The period
 * helpers build on these: before the start the next boundary is the start itself, while the
 * activity runs it is the end of the current stage, and afterwards it is the query time.
 */
namespace evtedor {
    public class ActivityTools : global::haxe.lang.HxObject {
        
        public ActivityTools(global::haxe.lang.EmptyObject empty) {
        }
        
        public ActivityTools() {
            unchecked {
                global::evtedor.ActivityTools.__hx_ctor_rambo_ActivityTools(this);
            }
        }
        
        
        protected static void __hx_ctor_rambo_ActivityTools(global::evtedor.ActivityTools __hx_this) {
        }
        
        
        /// <summary>
        /// The total length is the result of TimeUtils.summarizeTimeSpans over stageDurations; the
        /// stage helpers below add up the array themselves.
        /// </summary>
        public static double getDuration(object data) {
            unchecked {
                return global::haxe.root.TimeUtils.summarizeTimeSpans(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(data, "stageDurations", 957253633, true)) ));
            }
        }
        
        
        public static double getStartTime(object data) {
            unchecked {
                // timeOffset is optional and counts as 0 when the field is absent or null. So
                // startTime 100 with no offset gives 100, and with offset 5 gives 105.
                object idx = global::haxe.lang.Runtime.getField(data, "timeOffset", 2114510720, true);
                return ((double) ((global::haxe.lang.Runtime.getField_f(data, "startTime", 99632527, true) + ( ( idx != null ) ? global::haxe.lang.Runtime.toDouble(idx) : ((double) (0) ) ))) );
            }
        }
        
        
        public static double getFinishTime(object data) {
            unchecked {
                return global::evtedor.ActivityTools.getStartTime(data) + global::evtedor.ActivityTools.getDuration(data);
            }
        }
        
        
        /// <summary>
        /// The time must be strictly before the effective start; the start instant itself is not
        /// expected.
        /// </summary>
        public static bool isExpected(object data, double time) {
            unchecked {
                return time < global::evtedor.ActivityTools.getStartTime(data);
            }
        }
        
        
        /// <summary>
        /// The finish instant already counts as passed, so the active window is half-open.
        /// </summary>
        public static bool isPassed(object data, double time) {
            unchecked {
                return time >= global::evtedor.ActivityTools.getFinishTime(data);
            }
        }
        
        
        /// <summary>
        /// Active means start &lt;= time &lt; finish. With start 100 and finish 160, time 100 is
        /// active and time 160 is not.
        /// </summary>
        public static bool isActive(object data, double time) {
            unchecked {
                if (! (global::evtedor.ActivityTools.isExpected(data, time)) ) {
                    return ! (global::evtedor.ActivityTools.isPassed(data, time));
                }
                
                return false;
            }
        }
        
        
        /// <summary>
        /// A stage starts where the previous one ends. For stage 0 this asks for stage -1, whose
        /// summing loop runs zero times and returns the effective start.
        /// </summary>
        public static double getStageStartTime(object data, int stageIndex) {
            unchecked {
                return global::evtedor.ActivityTools.getStageFinishTime(data, stageIndex - 1);
            }
        }
        
        
        /// <summary>
        /// Adds durations 0 through stageIndex to the effective start. Example: start 100,
        /// durations [10, 20, 30], stageIndex 1; the loop runs twice, giving 100 + 10 + 20 = 130.
        /// </summary>
        public static double getStageFinishTime(object data, int stageIndex) {
            unchecked {
                double time = global::evtedor.ActivityTools.getStartTime(data);
                int i = 0;
                {
                    // The parameter is raised by one so that the loop bound equals the number of
                    // stages to include.
                    int _g1 = ( stageIndex = stageIndex + 1 );
                    while (( i < _g1 )) {
                        i++;
                        time += global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(data, "stageDurations", 957253633, true)) ).__get(( i - 1 )));
                    }
                    
                }
                
                return time;
            }
        }
        
        
        /// <summary>
        /// Returns a boxed stage index, or null when time is before the start or at or after the
        /// end of the last stage. Each candidate recomputes its finish from the start. With start
        /// 100 and durations [10, 20, 30], time 115 skips stage 0 (ends at 110) and returns 1 (ends
        /// at 130).
        /// </summary>
        public static object getStageIndex(object data, double time) {
            unchecked {
                if (( time < global::evtedor.ActivityTools.getStartTime(data) )) {
                    return null;
                }
                
                int i = 0;
                int _g1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(data, "stageDurations", 957253633, true)) ).length;
                while (( i < _g1 )) {
                    int idx = i++;
                    if (( time < global::evtedor.ActivityTools.getStageFinishTime(data, idx) )) {
                        return idx;
                    }
                    
                }
                
                return null;
            }
        }
        
        
        /// <summary>
        /// Null means no stage covers time; otherwise the result is the end of the covering stage.
        /// </summary>
        public static object getCurrentStageFinishTime(object data, double time) {
            unchecked {
                object stageIndex = global::evtedor.ActivityTools.getStageIndex(data, time);
                if (global::haxe.lang.Runtime.eq(stageIndex, default(object))) {
                    return null;
                }
                
                return global::evtedor.ActivityTools.getStageFinishTime(data, ( ( stageIndex != null ) ? ((int) (global::haxe.lang.Runtime.toInt(stageIndex)) ) : ((int) (0) ) ));
            }
        }
        
        
        /// <summary>
        /// Time left in the covering stage, or null outside all stages. In the example above, time
        /// 115 gives 130 - 115 = 15.
        /// </summary>
        public static object getCurrentStageRemainingTime(object data, double time) {
            unchecked {
                object ft = global::evtedor.ActivityTools.getCurrentStageFinishTime(data, time);
                if (global::haxe.lang.Runtime.eq(ft, default(object))) {
                    return null;
                }
                else {
                    return ((double) ((( ( ft != null ) ? global::haxe.lang.Runtime.toDouble(ft) : ((double) (0) ) ) - time)) );
                }
                
            }
        }
        
        
        /// <summary>
        /// Picks the next boundary for the current period: the start while expected, the current
        /// stage end while the activity runs, and the query time itself once passed.
        /// </summary>
        public static double getCurrentPeriodFinishTime(object data, double time) {
            unchecked {
                if (global::evtedor.ActivityTools.isExpected(data, time)) {
                    return global::evtedor.ActivityTools.getStartTime(data);
                }
                
                if (! (global::evtedor.ActivityTools.isPassed(data, time)) ) {
                    // When the time is neither expected nor passed, a stage should cover it; a
                    // null here is turned into an exception instead of being returned.
                    object res = global::evtedor.ActivityTools.getCurrentStageFinishTime(data, time);
                    if (global::haxe.lang.Runtime.eq(res, default(object))) {
                        throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/ActivityTools.hx:69: characters 20-64)");
                    }
                    
                    return global::haxe.lang.Runtime.toDouble(res);
                }
                
                // Once passed there is no further boundary, so returning time makes the remaining
                // period time 0.
                return time;
            }
        }
        
        
        public static double getCurrentPeriodRemainingTime(object data, double time) {
            unchecked {
                return global::evtedor.ActivityTools.getCurrentPeriodFinishTime(data, time) - time;
            }
        }
        
    }
}
