namespace evtedor
{
	public class StageTools : haxe.lang.HxObject
	{
		public StageTools(haxe.lang.EmptyObject empty)
		{
		}

		public StageTools()
		{
		}

		/// <summary>
		/// Retrieves the total duration of all the stages of a mission in seconds.
		/// </summary>
		static public double getDuration(object parameters)
		{
			double al = 0;
			int l = 0;
			haxe.root.Array _g = (haxe.root.Array)haxe.lang.Runtime.getField(parameters, "stageDurations", 957253633, true);
			while (l < _g.length) {
				double el = haxe.lang.Runtime.toDouble(_g.__get(l));
				++l;
				al += el;
			};
			return al;
		}

		/// <summary>
		/// Retrieves the starting time of the current attempt to do a mission in UTC milliseconds.
		/// </summary>
		static public double getStartTime(object parameters)
		{
			object timeOffset = haxe.lang.Runtime.getField(parameters, "timeOffset", 2114510720, true);
			// The offset is optional and treated as 0 when absent.
			return haxe.lang.Runtime.getField_f(parameters, "startTime", 99632527, true) + ((timeOffset != null) ? haxe.lang.Runtime.toDouble(timeOffset) : 0);
		}

		/// <summary>
		/// Retrieves the finishing time of the current attempt to do a mission in UTC milliseconds.
		/// </summary>
		static public double getFinishTime(object parameters)
		{
			return getStartTime(parameters) + getDuration(parameters);
		}

		/// <summary>
		/// Retrieves the finishing time of a stage of the current attempt to do a mission in UTC milliseconds.
		/// </summary>
		/// <param name="parameters">Current attempt to do a mission parameters.</param>
		/// <param name="stageIndex">Index of the stage to know its finishing time.</param>
		static public double getStageFinishTime(object parameters, int stageIndex)
		{
			double result = getStartTime(parameters);

			int i = 0;
			int l = stageIndex + 1;
			while (i < l)
			{
				result += haxe.lang.Runtime.toDouble(((haxe.root.Array)haxe.lang.Runtime.getField(parameters, "stageDurations", 957253633, true)).__get(i++));
			}

			return result;
		}

		/// <summary>
		/// Retrieves the stage index of a mission at a given time or null if the mission is finished.
		/// </summary>
		/// <param name="parameters">Current attempt to do a mission parameters</param>
		/// <param name="time">Time to get the stage index.</param>
		static public object getStageIndex(object parameters, double time)
		{
			if (time < getStartTime(parameters)) return null;

			int i = 0;
			int l = ((haxe.root.Array)haxe.lang.Runtime.getField(parameters, "stageDurations", 957253633, true)).length;
			while (i < l)
			{
				int index = i++;
				if (time < getStageFinishTime(parameters, index)) return index;
			}

			return null;
		}

		/// <summary>
		/// Retrieves the stage finish time of a mission at a given time.
		/// </summary>
		/// <param name="parameters">Current attempt to do a mission parameters</param>
		/// <param name="time">Time to get the finish time from the current stage.</param>
		static public object getCurrentStageFinishTime(object parameters, double time)
		{
			object stageIndex = getStageIndex(parameters, time);
			if (stageIndex != null)
			{
				int i = haxe.lang.Runtime.toInt(stageIndex);

				return getStageFinishTime(parameters, i);
			}
			return null;
		}

		/// <summary>
		/// Retrieves the remaining time of the current stage.
		/// </summary>
		/// <param name="parameters">Current attempt to do a mission parameters</param>
		/// <param name="time">Time to get the remaining time of this stage.</param>
		static public object getCurrentStageRemainingTime(object parameters, double time)
		{
			object stageFinishTime = getCurrentStageFinishTime(parameters, time);
			if (stageFinishTime != null)
			{
				double i = haxe.lang.Runtime.toDouble(stageFinishTime);

				return i - time;
			}
			return null;
		}
	}
}
