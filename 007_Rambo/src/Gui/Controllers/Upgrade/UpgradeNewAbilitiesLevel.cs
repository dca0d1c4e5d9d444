/*
 * Variant of the new-item element that also shows the level at which abilities unlock. The number
 * and its image take their transparency from the same state entry the base class selects.
 */
using System;
using System.Linq;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Upgrade
{
    public class UpgradeNewAbilitiesLevel : UpgradeNewElement
    {
        [SerializeField]
        private Image _unlockLevelImage;
        [SerializeField]
        private Text _unlockLevelValue;

        public override void Init(NextLevelItemEntry entry, bool useStateView)
        {
            // Other entry types are rejected before the base class configures anything.
            var abilitiesEntry = entry as NextLevelAbilitiesUnlockEntry;
            if (abilitiesEntry == null)
            {
                throw new ArgumentException("Invalid NextLevelItemEntry type");
            }

            base.Init(entry, useStateView);
            
            var state = useStateView ? _states.First(s => s.Type == entry.State) : _states.First(s => s.Type == NextLevelItemEntry.StateType.Available);
            _unlockLevelImage.gameObject.SetActive(true);
            _unlockLevelValue.text = abilitiesEntry.LevelUnlocked.ToString();
            // Keeps the text's own RGB and takes only the alpha from the state's icon color.
            _unlockLevelValue.color = new Color(_unlockLevelValue.color.r, _unlockLevelValue.color.g, _unlockLevelValue.color.b, state.IconColor.a);

            _unlockLevelImage.color = state.IconColor;

        }
    }
}
