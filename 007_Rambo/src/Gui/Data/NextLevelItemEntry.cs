/*
 * Describes one item in a next-level preview: its icon and scale, label, localization keys, state,
 * and the prefab type used to show it. Name and Description localize their keys on every read. The
 * sort puts New entries ahead of all others and leaves every other pair tied, which subclasses can
 * refine by overriding CompareTo.
 */
using System;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.Upgrade;

namespace Rambo.Gui.Data
{
    public class NextLevelItemEntry : IComparable<NextLevelItemEntry>
    {
        public enum StateType
        {
            Available,
            New,
            Unavailable,
            Plus
        }

        public NextLevelItemEntry(string iconId, float iconScale, LocalizedString label, StateType state,
            string nameKey, string descriptionKey)
        {
            Label = label;
            IconId = iconId;
            NameKey = nameKey;
            State = state;
            DescriptionKey = descriptionKey;
            IconScale = iconScale;
        }
        
        public string IconId { get; private set; }
        public LocalizedString Label { get; private set; }
        public string NameKey { get; private set; }
        public string DescriptionKey { get; private set; }
        public StateType State { get; private set; }
        public float IconScale { get; private set; }

        public LocalizedString Name
        {
            get { return NameKey.Localize(); }
        }

        public LocalizedString Description
        {
            get { return DescriptionKey.Localize(); }
        }

        /// <summary>
        /// Only the New state affects order. Comparing New with Plus gives -1, Plus with New gives
        /// 1, and Available, Unavailable and Plus all compare equal. Because List.Sort is unstable,
        /// tied entries may change places.
        /// </summary>
        public virtual int CompareTo(NextLevelItemEntry entry)
        {
            if (this.State == StateType.New && entry.State != StateType.New)
            {
                return -1;
            }
            if (this.State != StateType.New && entry.State == StateType.New)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Subclasses override this to pick their own prefab.
        /// </summary>
        public virtual Type PrefabType
        {
            get { return typeof(UpgradeNewElement); }
        }
    }
}
