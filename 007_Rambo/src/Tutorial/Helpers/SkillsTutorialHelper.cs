using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial.Utilites;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The skill slots tutorial: it picks the hero the skill is taught to (the player's highest
    /// level hero) and opens the boost dialog's skill slots on it, and picks the hero to sacrifice
    /// (the lowest level other hero) and scrolls the sacrifice list to it. The stage script names
    /// both heroes' buttons through the skill button processor's aliases.
    /// </summary>
    public class SkillsTutorialHelper : BaseHelper
    {
        private readonly IGuiManager _guiManager;
        private readonly SkillTutorialButtonProcessor _buttonProcessor;

        public SkillsTutorialHelper(IGuiManager guiManager, IDataCenter dataCenter, ISharedLogic logic,
            SkillTutorialButtonProcessor buttonProcessor) : base(dataCenter)
        {
            _guiManager = guiManager;
            _buttonProcessor = buttonProcessor;
        }

        [ActionHandler(TutorStartActionType.SetHeroForSkill)]
        protected void SetHeroForSkill(string value, Dictionary<string, string> additionalParams)
        {
            var hero = OwnHeroes().OrderByDescending(model => model.Data.level).FirstOrDefault();
            if (hero == null)
                return;

            var heroId = hero.Data.heroId;
            _buttonProcessor.SkillHeroId = heroId;
            _guiManager.TryGet<BoostHeroDialog>(dialog => dialog.Init(heroId, BoostHeroDialog.DialogTab.SkillSlots));
        }

        [ActionHandler(TutorStartActionType.HighlightSacrificeHero)]
        protected void HighlightSacrificeHero(string value, Dictionary<string, string> additionalParams)
        {
            var victim = OwnHeroes()
                .Where(model => model.Data.heroId != _buttonProcessor.SkillHeroId && !model.RentData.IsRentable)
                .OrderBy(model => model.Data.level)
                .FirstOrDefault();
            if (victim == null)
                return;

            _buttonProcessor.SacrificeHeroId = victim.Data.heroId;
            var buttonName = SkillTutorialButtonProcessor.HeroButtonName(victim.Data.heroId);
            _guiManager.TryGet<BoostHeroDialog>(dialog => dialog.ScrollToSacrificeButton(buttonName));
        }

        private IEnumerable<HeroModel> OwnHeroes()
        {
            return _dataCenter.HeroesModel.Heroes.Values;
        }
    }
}
