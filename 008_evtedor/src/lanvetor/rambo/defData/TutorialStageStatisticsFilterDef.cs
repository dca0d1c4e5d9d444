/*
 * Holds a required list of stage names and a required invert flag.
 */
namespace lanvetor.rambo.defData
{
	public class TutorialStageStatisticsFilterDef
	{
		protected bool _invert;
		protected string[] _stages;

		public TutorialStageStatisticsFilterDef(object value)
		{
			// invert goes through Runtime.toBool on the raw field value.
			_invert = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "invert", 534308630, true));
			// Array mapping
			haxe.root.Array valueArray18 = (haxe.root.Array)haxe.lang.Runtime.getField(value, "stages", 99744757, true);
			// The names are copied with the count-down loop, which keeps each name at its source
			// index. An empty list gives an empty array, not null.
			int lenArray18 = valueArray18.length;
			string[] outputArray18 = new string[lenArray18];
			while (lenArray18-- > 0)
			{
				outputArray18[lenArray18] = haxe.lang.Runtime.toString(valueArray18.__get(lenArray18));
			}
			_stages = outputArray18;
		}

		public string[] stages
		{
			get
			{
				return _get_stages();
			}
		}

		public bool invert
		{
			get
			{
				return _get_invert();
			}
		}

		protected bool _get_invert()
		{
			return _invert;
		}

		protected string[] _get_stages()
		{
			return _stages;
		}
	}
}
