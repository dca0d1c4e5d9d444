/*
 * Increase data for upgrades; it passes its value and a fixed constant to the base class.
 */
namespace Rambo.Gui.Data
{
    public class UpgradeIncreaseData : InfoDetailsIncreaseData
    {
        public UpgradeIncreaseData(string value) 
            : base(value, 0x5F8200)
        {
        }
    }
}
