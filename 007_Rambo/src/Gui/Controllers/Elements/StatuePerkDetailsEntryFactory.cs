/*
 * Supplies the perk details for one effect definition to the base PerkDetailsEntryFactory.
 * Initialize copies the type, value, localized name and description into fields that the
 * overridden properties return. NextLevelPerkValue is always 0 here, and until Initialize runs,
 * the other properties return null or zero.
 */
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
    public class  StatuePerkDetailsEntryFactory : PerkDetailsEntryFactory
    {
        private string  _perkType;
        private float   _perkValue;

        private LocalizedString _hintText;
        private LocalizedString _label;

        public StatuePerkDetailsEntryFactory(ISharedLogic logic) : base(logic)
        {
        }

        protected override string PerkType => _perkType;

        protected override float PerkValue => _perkValue;

        protected override float NextLevelPerkValue => 0;

        protected override LocalizedString Label => _label;

        protected override LocalizedString HintText => _hintText;
        
        public void Initialize(string perkType, PerkEffectDef _effectDef)
        {
            _perkType  = perkType;
            _perkValue = (float)_effectDef.value;
            _label     = _effectDef.name.Localize();
            _hintText  = _effectDef.description.Localize();
        }
    }
}
