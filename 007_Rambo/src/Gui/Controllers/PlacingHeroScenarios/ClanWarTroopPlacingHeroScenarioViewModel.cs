/*
 * Gives the clan-war troop scenario its flags for one hero and one attack index, read live from
 * the clan manager on each access.
 */
using System.Linq;
using Rambo.Models;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
    public class ClanWarTroopPlacingHeroScenarioViewModel : PlacingHeroScenarioViewModelBase
    {
        private int attackIndex;

        public ClanWarTroopPlacingHeroScenarioViewModel(IViewModelFactory factory) : base(factory)
        {
            
        }

        private ClanManager ClanManager => DataCenter.ClanManager;
        
        private ClanWarSquadsModel SquadsModel => ClanManager.GetSquadsModel(attackIndex);
        
        /// <summary>
        /// False only when the hero is among all clan heroes but not in this attack's squads. For
        /// example, a hero already in the attack, or absent from the clan list, yields true.
        /// </summary>
        public bool CanAssign => !ClanManager.GetAllHeroes().Except(SquadsModel.GetHeroes(null)).Contains(HeroId);
        
        public bool IsUsed => ClanManager.GetUsedHeroes().Contains(HeroId);
        
        public bool IsSelected => ClanManager.GetSelectedHeroes().Contains(HeroId);

        /// <summary>
        /// The base Init runs first. attackIndex is stored after it and is read each time
        /// SquadsModel is used.
        /// </summary>
        public void Init(int attackIndex, int heroId, HeroActionData currentHeroActionData)
        {
            Init(heroId, currentHeroActionData);
            this.attackIndex = attackIndex;
        }
    }
}
