/*
 * Next-level entry for newly unlocked abilities. It swaps the display prefab to
 * UpgradeNewAbilitiesLevel and adds LevelUnlocked, which callers set after construction. Sorting
 * is inherited unchanged.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Upgrade;
using UnityEngine;

namespace Rambo.Gui.Data
{
    public class NextLevelAbilitiesUnlockEntry : NextLevelItemEntry
    {
        public NextLevelAbilitiesUnlockEntry(string iconId, float iconScale, LocalizedString label,
            StateType state, string nameKey, string descriptionKey) 
            : base (iconId, iconScale, label, state, nameKey, descriptionKey)
        {
        }

        public int LevelUnlocked { get; set; }

        public override Type PrefabType
        {
            get { return typeof (UpgradeNewAbilitiesLevel); }
        }
    }
}
