/*
 * Computes the display state of a reward for RewardView. The base class derives counter visibility
 * and availability from a count and an optional required tier level. The generic subclass holds
 * RewardData, passes its SpecificData to abstract per-type getters, and can substitute icon names
 * from a lookup table. Initialize stores the data and raises change notification for all
 * properties so bound views refresh.
 */
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    using System.Collections.Generic;
    using global::Rambo.Gui.Data;

    public abstract class RewardViewModel : ViewModelBase
    {
        protected RewardViewModel(IViewModelFactory factory)
            : base(factory) { }

        public string Icon => GetIcon();

        public int Count => GetCount();
        /// <summary>
        /// A single item shows no counter: a count of 1 gives false.
        /// </summary>
        public virtual bool CounterVisible => Count > 1;
        public bool IsAdditional => RequiredTierLevel.HasValue;
        /// <summary>
        /// A reward that has no required tier is always available. Otherwise both tiers must be
        /// known and current &gt;= required. For example, required 3 and current 2 gives false, and
        /// current null gives false.
        /// </summary>
        public bool IsAvailable => IsAdditional
                                       ? DataCenter.AdditionalRewardsModel.CurrentTierLevel != null &&
                                         RequiredTierLevel != null &&
                                         DataCenter.AdditionalRewardsModel.CurrentTierLevel >= RequiredTierLevel
                                       : true;
        protected abstract int? RequiredTierLevel {get;}
        
        public abstract RewardCategory Category {get;}
        public abstract bool ShowBorder {get;}
        public abstract bool ShowShine {get;}
        
        protected abstract string GetIcon();
        protected abstract int GetCount();
        protected abstract LocalizedString GetTooltipText();

        public IViewModel CreateTooltip()
        {
            var tooltip = CreateChildViewModel<RewardTooltipContentViewModel>();
            // The tooltip receives the required tier, so it can present tier information alongside
            // the text.
            tooltip.Initialize(GetTooltipText(), RequiredTierLevel);
            return tooltip;
        }
    }

    public abstract class RewardViewModel<TSpecificData> : RewardViewModel
        where TSpecificData : class
    {
        private TSpecificData SpecificData => _data.SpecificData;

        private IDictionary<string, string> _replacedIcons;
        private RewardData<TSpecificData> _data;
       
        protected override int? RequiredTierLevel => _data.RequiredTierLevel;
        /// <summary>
        /// Bindings stay inactive until Initialize supplies data.
        /// </summary>
        public override bool CanRefreshBindings => _data != null;

        protected abstract string GetIcon(TSpecificData data);
        protected abstract LocalizedString GetTooltipText(TSpecificData data);
        protected abstract int GetCount(TSpecificData data);

        protected RewardViewModel(IViewModelFactory factory)
            : base(factory) { }

        protected override string GetIcon()
        {
            // Without data the icon and count fall back to an empty string and 0, instead of
            // calling the subclass getters.
            var icon = _data != null
                ? GetIcon(SpecificData)
                : string.Empty;

            // The computed icon name is looked up as a key, and a match is returned in its place.
            if (_replacedIcons != null && _replacedIcons.ContainsKey(icon))
            {
                icon = _replacedIcons[icon];
            }

            return icon;
        }

        protected override LocalizedString GetTooltipText()
        {
            return GetTooltipText(SpecificData);
        }

        protected override int GetCount()
        {
            return _data != null
                ? GetCount(SpecificData)
                : 0;
        }

        public void Initialize(RewardData<TSpecificData> data)
        {
            _data = data;
            // Notifies all properties, because every bound value depends on _data.
            AllPropertiesChanged();
        }

        public void ReplaceIcons(IDictionary<string, string> icons)
        {
            // No change notification is raised here, so the replacement appears on the next
            // refresh, such as the one Initialize triggers.
            _replacedIcons = icons;
        }
    }
}
