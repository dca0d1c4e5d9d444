using Rambo.Battle.Initialization;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The clan war block of the battle end dialog after a clan battle: the enemy carrier's
    /// headquarters health and the war points multiplier, as they were before the battle and as
    /// the battle left them (the after side is hidden where nothing changed). The damage and
    /// points earned are shown by the dialog itself.
    /// </summary>
    public class BattleEndDialogClanItem : MonoBehaviour
    {
        [SerializeField] private Text _healthBefore;
        [SerializeField] private Text _healthAfter;
        [SerializeField] private GameObject _healthChange;
        [SerializeField] private Text _multiplierBefore;
        [SerializeField] private Text _multiplierAfter;
        [SerializeField] private GameObject _multiplierChange;

        public void Init(DefData defs, ClanBattleData initial, ClanBattleData resulting)
        {
            _healthBefore.text = Formatter.SplitNumber(initial.CarrierHqHealth);
            _healthAfter.text = Formatter.SplitNumber(resulting.CarrierHqHealth);
            _healthChange.SetActive(!Mathf.Approximately(initial.CarrierHqHealth, resulting.CarrierHqHealth));

            _multiplierBefore.text = "x " + initial.Multiplier;
            _multiplierAfter.text = "x " + resulting.Multiplier;
            _multiplierChange.SetActive(!Mathf.Approximately(initial.Multiplier, resulting.Multiplier));
        }
    }
}
