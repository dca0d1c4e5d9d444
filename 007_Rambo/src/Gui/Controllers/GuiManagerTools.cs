using Elravan.Common;
using Elravan.Locale;
using lanvetor.rambo.clanData;
using Rambo.Battle.Initialization;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// What several places open the same way: the screens of the current game state, the blocking
    /// overlay over a request, the hero speed-up, the rare hero choice and a loaded replay.
    /// </summary>
    public static class GuiManagerTools
    {
        /// <summary>
        /// The main screen stays over the state screens, a previewed map's too (the preview shows the
        /// visited player on it), and is opened again when a battle or a loading has closed it; the
        /// state screen replaces the open one. A previewed map gets its screen from the caller, and
        /// a carrier shows the given clan, the own one with its main screen (the war panel).
        /// </summary>
        public static void ShowGui(this IGuiManager guiManager, IDataCenter dataCenter, ClanDataBase clanData = null)
        {
            var state = GameStateManager.GameState;

            if (guiManager.TryGet<ScreenMain>() == null)
            {
                guiManager.ShowPersistent<ScreenMain>().Init();
            }
            // The full screens that hide the main screen's info panels' buttons (the market, the hero
            // screen, ...) come back here.
            if (!GameStateTools.IsPreview(state))
            {
                guiManager.TryGet<ScreenMain>(mainScreen => mainScreen.ShowInfoPanelsButtons());
            }
            // The loading screen closes the message layer with the rest; its alerts show again, as after a battle.
            guiManager.TryGetOrCreate<ScreenMessage>(Elravan.Gui.DisplayMode.Persistent, true, null, guiManager.TopCanvas.transform);

            if (GameStateTools.IsCarrier(state))
            {
                if (clanData != null)
                {
                    guiManager.ShowScreen<ScreenCarrier>().Init(clanData);
                }
                if (GameStateTools.IsOurCarrier(state) && guiManager.TryGet<ScreenCarrierMain>() == null)
                {
                    guiManager.ShowPersistent<ScreenCarrierMain>();
                }
            }
            else if (GameStateTools.IsOurLocation(state))
            {
                guiManager.ShowScreen<ScreenLocal>().Init();
            }
            else if (GameStateTools.IsOurMine(state))
            {
                guiManager.ShowScreen<ScreenMine>().Init();
            }
            else if (GameStateTools.IsGlobalMap(state))
            {
                guiManager.ShowScreen<ScreenGlobal>().Init();
            }
            else if (GameStateTools.IsClanGlobalMap(state))
            {
                guiManager.ShowScreen<ScreenWar>().Init();
            }
            else if (GameStateTools.IsNpcChainGlobalMap(state))
            {
                guiManager.ShowScreen<ScreenNpcChain>().Init();
            }
        }

        /// <summary>
        /// Input is blocked until the task completes or fails.
        /// </summary>
        public static void ShowTaskBlockingOverlay<T>(this IGuiManager guiManager, ITask<T> task)
        {
            BlockingOverlay.ShowConnecting(guiManager);
            task.Complete += _ => BlockingOverlay.Hide(guiManager);
            task.Error += _ => BlockingOverlay.Hide(guiManager);
        }

        /// <summary>
        /// Offers to end the hero's recovery for premium currency.
        /// </summary>
        public static void ShowHeroSpeedupDialog(this IGuiManager guiManager, HeroModel hero)
        {
            if (hero == null || !hero.Dead)
            {
                return;
            }

            var cost = hero.CalculateSpeedUpCost();
            var text = "revivng_speed_up_dialog_question".Localize(
                "hero_genitive".LocalizeAsPlural(1).ToLower(), cost.GetResource("real"));

            SpeedupDialog.Show(guiManager,
                new SpeedupDialogParameters("speed_up_dialog_label".Localize(), text, cost, hero.SpeedUp, null),
                null);
        }

        /// <summary>
        /// The hero select screen lists the rare hero definitions the player can create; choosing one
        /// opens its creation dialog.
        /// </summary>
        public static void ShowRareHeroDefSelectionScreen(this IGuiManager guiManager, IDataCenter dataCenter)
        {
            var disabler = new RareHeroDisabler(dataCenter);
            var data = new HeroActionData
            {
                Type = HeroActionType.Select,
                ShowHeroes = false,
                ShowHeroBoostConsumables = false,
                ShowChests = false,
                ShowAddHero = false,
                ShowHeroDefs = true,
                HeroFilter = entry =>
                {
                    var heroData = entry as HeroData;
                    return heroData != null && dataCenter.HeroesModel.CheckRareHero(heroData.DefId, false);
                },
                HeroComparer = new RareHeroComparer(dataCenter)
            };

            var screen = guiManager.ShowScreen<ScreenHeroSelect>();
            screen.Init(data, true, null, dataCenter.MapModel.IsPrimaryOwnedMap(),
                heroData => disabler.IsDisabled(heroData.DefId)
                    ? disabler.GetDisabledHeroCardParams(heroData.DefId).GetValueOrDefault()
                    : DisabledHeroCardParams.Default);
            screen.DefSelect += defId => guiManager.ShowDialog<CreateRareHeroDialog>().Init(defId);
        }

        /// <summary>
        /// Null when the replay can be played; else the dialog that tells why not (a replay of an
        /// older or a newer game version).
        /// </summary>
        public static SimpleDialog DeserializeReplayOrShowDialog(this IGuiManager guiManager, string replayData,
            out IReplayDataProvider dataProvider)
        {
            var result = HaxeSerializedLocalReplay.Deserialize(replayData, out dataProvider);
            if (result == HaxeSerializedLocalReplay.DeserializeResult.Success)
            {
                return null;
            }

            var text = result == HaxeSerializedLocalReplay.DeserializeResult.NewReplay ? "replay_newer" : "replay_deprecated";
            var dialog = guiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialog("error_title".Localize(), text.Localize(), "continue_button".Localize(), false);
            return dialog;
        }

        /// <summary>
        /// An open chain cell preview reads its squads and rewards again.
        /// </summary>
        public static void TryUpdateNpcChainPreviewScreen(this IGuiManager guiManager)
        {
            guiManager.TryGet<ScreenNpcChainCellPreview>(screen => screen.ViewModel.Reinit());
        }
    }
}
