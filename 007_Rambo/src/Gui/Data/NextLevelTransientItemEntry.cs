/*
 * Next-level entry with an optional rank. It uses the UpgradeNewTransientElement prefab and breaks
 * base-order ties by name key.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Upgrade;
using UnityEngine;

namespace Rambo.Gui.Data
{
    public class NextLevelTransientItemEntry : NextLevelItemEntry
    {
        public NextLevelTransientItemEntry(string iconId, float iconScale, LocalizedString label,
            StateType state, string nameKey, string descriptionKey)
            : base(iconId, iconScale, label, state, nameKey, descriptionKey)
        {
        }

        public int? Rank { get; set; }

        public override Type PrefabType
        {
            get { return typeof (UpgradeNewTransientElement); }
        }

        public override int CompareTo(NextLevelItemEntry entry)
        {
            var originalCompare = base.CompareTo(entry);
            // Only a tie on the New state falls through to the name comparison.
            if (originalCompare == 0)
            {
                // This compares only as many characters as the shorter key has. For example,
                // "tank" and "tank_heavy" compare their first 4 characters and tie at 0.
                return String.Compare(
                             NameKey, 
                             0, 
                             entry.NameKey, 
                             0, 
                             Mathf.Min(NameKey.Length, entry.NameKey.Length));
            }
            return originalCompare;
        }
    }
}
