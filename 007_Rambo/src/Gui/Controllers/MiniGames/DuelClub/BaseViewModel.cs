/*
 * Exposes a duel base definition, passed in through SetDefData, as an icon name and a level label.
 * Both properties read _baseDef on each access, so SetDefData must run first.
 */
using Elravan.Locale;
using Elravan.Common;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class BaseViewModel : DuelClubViewModel
    {
        #region Protected fields
        protected DuelBaseDef _baseDef;

        #endregion

        #region Constructor

        public BaseViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        #endregion

        #region Bindable properties

        public string BaseIconName { get { return _baseDef.icon; } }

        /// <summary>
        /// The stored level is zero-based; a def level of 0 is shown as 1.
        /// </summary>
        public LocalizedString LevelText { get { return (_baseDef.level + 1).ToString().AsLocalized(); } }

        #endregion

        #region Public members

        public void SetDefData(DuelBaseDef def)
        {
            _baseDef = def;
        }
        #endregion
    }
}
