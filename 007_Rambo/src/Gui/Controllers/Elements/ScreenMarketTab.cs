using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A tab of the market screen: its id is the market type it shows, its badge counts the new
    /// items of that type (hidden at zero). The market locks all tabs while an item is being
    /// bought.
    /// </summary>
    public class ScreenMarketTab : DialogTab
    {
        [SerializeField] private StretchCounter _counter;

        public void SetCounterValue(int value)
        {
            if (_counter == null)
                return;

            _counter.gameObject.SetActive(value > 0);
            _counter.SetValue(value);
        }
    }
}
