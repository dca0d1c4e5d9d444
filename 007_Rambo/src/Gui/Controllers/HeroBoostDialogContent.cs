/*
 * Base for boost dialog content panels. SetEnv stores either a concrete hero id, or a definition
 * id with the hero id set to -1, along with the services. Subclasses supply the comparer, the
 * content initialisation and the disabler, and raise NeedUpdate through UpdateContent. Static
 * helpers check selected sacrifices for war-locked carrier heroes and split selected entries into
 * consumable counts and hero ids. The panel can also swap its sacrifice container for a
 * not-available label and send an expertise statistic event.
 */
namespace Rambo.Gui.Controllers {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Common;
    using Data.Heroes;
    using Elements;
    using Heroes;
    using Models;
    using Elravan.Locale;
    using Services.ModelServices;
    using Services.ViewServices;
    using SharedLogic;
    using Statistic;
    using Statistic.Events;
    using UnityEngine;
    using UnityEngine.UI;
    using Utils;

    public abstract class HeroBoostDialogContent : GuiView<ViewModelBase> {

        public event Action NeedUpdate;

        protected IGuiManager _guiManager;
        protected IDataCenter _dataCenter;
        protected ISharedLogic _logic;
        protected int _heroId;
        protected string _defId;
        protected HeroSelectionDialog _heroSelectionDialog;
        /// <summary>
        /// Becomes true in UnsubscribeAll and is not reset anywhere here.
        /// </summary>
        protected bool _destroyed;


        [SerializeField] protected Transform _sacrificeContainer;
        [SerializeField] protected GameObject _notAvailableContainer;
        [SerializeField] protected Text _notAvailableLabel;

        protected bool IsHeroDefined {
            get {
                // -1 is the marker set by the definition-id SetEnv.
                return _heroId != -1;
            }
        }

        public virtual void SetEnv(int heroId, IGuiManager guiManager, IDataCenter data, ISharedLogic logic, HeroSelectionDialog heroSelectionDialog) {
            // This overload does not touch _defId, so a definition from an earlier call stays in
            // place.
            _heroId = heroId;
            _guiManager = guiManager;
            _dataCenter = data;
            _logic = logic;
            _heroSelectionDialog = heroSelectionDialog;
        }

        public virtual void SetEnv(string defId, IGuiManager guiManager, IDataCenter data, ISharedLogic logic, HeroSelectionDialog heroSelectionDialog) {
            _heroId = -1;
            _defId = defId;
            _guiManager = guiManager;
            _dataCenter = data;
            _logic = logic;
            _heroSelectionDialog = heroSelectionDialog;
        }

        public abstract IComparer<ScreenHeroSelectData> GetHeroComparer();
        public abstract void InitContent(int HeroId);

        protected void UpdateContent() {
            // An event with no subscribers is null, hence the check.
            if(NeedUpdate != null)
                NeedUpdate();
        }

        public abstract HeroDisabler GetHeroDisabler();

        public virtual void UnsubscribeAll() {
            _destroyed = true;
            if(NeedUpdate != null)  {
                // Each delegate in a snapshot of the invocation list is removed, which leaves
                // NeedUpdate with no subscribers.
                var actions = NeedUpdate.GetInvocationList();
                for(var i = 0; i < actions.Length; i++)
                    NeedUpdate -= (Action)actions[i];
            }
        }

        public static bool HasWarHeroesInSelectedSacrifices(IDataCenter _dataCenter, IGuiManager _guiManager, int[] selection) {
            foreach(var heroId in selection) {
                var action = _dataCenter.HeroesModel.GetHeroAction(heroId);
                // Only carrier-action heroes are examined. The first one that cannot be removed
                // shows the locked dialog and returns true, and later ids are not checked.
                if(action != null && action.Type == HeroActionType.Carrier) {
                    if(!_dataCenter.ClanManager.GetSelfMapRestriction().CanRemoveCarrierHeroes(true)) {
                        var hero = _dataCenter.HeroesModel.GetHero(heroId);
                        _guiManager.ShowDialog<SimpleDialog>().InitOkDialog(
                            "hero_locked_during_war_title".Localize(),
                            "concrete_hero_locked_during_war".Localize(hero.Def.name.Localize(),
                                _dataCenter.ClanManager.GetWarEndTimeLeft().MsToFormatedString()),
                            "close_button".Localize(), false);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unselected entries are ignored; consumables are counted per id and hero ids are kept in
        /// order. For example, two selected entries of consumable "x" and a selected hero 7 give
        /// {x: 2} and [7].
        /// </summary>
        public static Pair<Dictionary<string, int>, int[]> GetSelectedSacrifices(List<SacrificeEntry> sacrificeData) {
            var consumables = new Dictionary<string, int>();
            var heroes = new List<int>();
            sacrificeData.ForEach(e => {
                if(e.Selected) {
                    var entryConsmable = e as SacrificeEntryConsmable;
                    if(entryConsmable != null) {
                        int value = 0;
                        // On a miss, TryGetValue leaves value at 0, so the first occurrence stores
                        // 1.
                        consumables.TryGetValue(entryConsmable.ConsumableId, out value);
                        consumables[entryConsmable.ConsumableId] = value + 1;
                    }
                    var entryHero = e as SacrificeEntryHero;
                    if(entryHero != null) {
                        heroes.Add(entryHero.HeroId);
                    }
                }
            });
            return new Pair<Dictionary<string, int>, int[]>(consumables, heroes.ToArray());
        }

        public virtual void ShowNotAvailable(string label) {
            _sacrificeContainer.gameObject.SetActive(false);
            _notAvailableContainer.SetActive(true);
            _notAvailableLabel.text = label.Localize();
        }

        public virtual void HideNotAvailable() {
            _sacrificeContainer.gameObject.SetActive(true);
            _notAvailableContainer.SetActive(false);
        }

        protected void CheckSendExpertiseEvent(int prevExpertiseLevel) {
            var heroModel = _logic.Data.self.heroes[_heroId];
            // A null expertise level becomes -1 + 1 = 0, and a stored 2 becomes 3. The event is
            // sent only when this exceeds prevExpertiseLevel, which must therefore use the same
            // scale.
            var newExpertiseLevel = heroModel.expertiseLevel.GetValueOrDefault(-1) + 1;
            if(newExpertiseLevel > prevExpertiseLevel) {
                if(StatisticSystem.TryCreateEvent(out HeroUpgradeEvent heroEvent)) {
                    heroEvent.ReasonType = "Expertise";
                    heroEvent.ReasonSubType = prevExpertiseLevel.ToString();
                    heroEvent.ExpertiseLevel = newExpertiseLevel;
                    heroEvent.SetData(heroModel);
                    StatisticSystem.SendEvent(heroEvent);
                }
            }
        }
    }
}
