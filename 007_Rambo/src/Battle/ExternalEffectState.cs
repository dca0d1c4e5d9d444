/*
 * Holds a settable active flag; every new instance starts with it set to true.
 */
namespace Rambo.Battle
{
    public class ExternalEffectState
    {
		public ExternalEffectState () {
			IsActive = true;	
		}
        public bool IsActive { get; set; }
    }
}
