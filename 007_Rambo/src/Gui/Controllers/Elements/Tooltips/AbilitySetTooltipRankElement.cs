/*
 * Fills one rank row: a title with the Roman numeral of rank+1 (rank 0 gives I), then one item per
 * ability labelled abilLevel+1. Items are added to the container without clearing it first.
 */
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class AbilitySetTooltipRankElement : MonoBehaviour
    {
        [SerializeField] private Text _rankText;
        [SerializeField] private GameObject _abilContainer;
        [SerializeField] private GameObject _abilPrefab;
        public void Init(int rank, int abilCount, int abilLevel)
        {
            _rankText.text = "workshop_bonus_ranks_single".Localize(Formatter.ToRoman(rank+1)); 
            for (int i = 0; i < abilCount; i++)
            {
                var abilPrefabItem = _abilPrefab.InstantiateInParent(_abilContainer);
                abilPrefabItem.GetComponentInChildren<Text>().text = (abilLevel+1).ToString();
            }
        }
    }
}
