namespace lanvetor.rambo.defData
{
	/**
	 * Represents the scientific revenue settings object.
	 */
	public class ScientificRevenueSettings
	{
		/**
		 * Gets if the scientific revenue is active or not.
		 */
		public bool isActive
		{
			get { return _get_isActive(); }
		}

		
		protected bool _isActive;
		
		public ScientificRevenueSettings(object value)
		{
			// A missing or non-boolean isActive value goes through the runtime's bool conversion
			// rather than failing.
			_isActive = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isActive", 1857019216, true));
		}
		
		
		protected bool _get_isActive()
		{
			return _isActive;
		}
	}
}
