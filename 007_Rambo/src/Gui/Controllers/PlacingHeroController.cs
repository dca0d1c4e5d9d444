/*
 * Routes a hero chosen in the hero list to a target place: a base or mine hero place, the clan
 * carrier, a training-ground squad or an NPC-chain squad. PlaceHero runs a chain of gates: select
 * mode, rent checks, a hero already at the target, then place count against limit with a dialog
 * when full. A free hero is placed at once, while a hero busy elsewhere goes through
 * OnChangeHeroPlace. That method either spawns a HeroTool on the map through AddHeroOnBase or
 * calls FinishHeroPlacement, which asks for confirmation and moves the hero to storage before
 * placing it. LookAtHero loads the map that holds the hero if needed, then moves the camera to it.
 * The caller's onClose is handed along these paths and invoked by whichever step ends the flow.
 */
using System;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Upgrade;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views;
using Rambo.Tools;
using Elravan.Log;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public static class PlacingHeroController
    {
        /// <summary>
        /// Try to send hero on known map item or create own dummy map item to place hero there
        /// </summary>
        public static void PlaceHero(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, int heroId, HeroActionData heroActionData, HeroActionData targetHeroActionData, Action<int> onHeroSelect, Action onClose)
        {
            // In select mode the hero id is only reported back through onHeroSelect; no rent,
            // limit or placement checks run.
            if (targetHeroActionData.Type == HeroActionType.Select)
            {
                onHeroSelect?.Invoke(heroId);
                return;
            }

            HeroModel hero = dataCenter.HeroesModel.GetOwnHero(heroId);
            // A rentable hero can be placed only while rent is available and no unlock time
            // remains; either block shows an alert and closes the selection.
            if (hero.RentData.IsRentable)
            {
                if (!hero.RentData.IsRentAvailable)
                {
                    guiManager.ShowAlert("TODO реклама подписки".AsLocalized());
                    onClose();
                    return;
                }

                double? heroUnlockTime = hero.RentData.RemainingUnlockTime;
                if (heroUnlockTime.HasValue)
                {
                    guiManager.ShowAlert(RentableHeroesLocales.LocalizeRemainingUnlockTime(heroUnlockTime.Value));
                    onClose();
                    return;
                }
            }
            // With && binding tighter than ||, this reads as: same base or mine type on the same
            // map, or carrier to carrier, or the same squad as a squad target for a hero not in an
            // NPC chain. In these cases the hero already sits at the target, so the camera just
            // moves to it.
            if ((targetHeroActionData.Type == HeroActionType.Base && heroActionData.Type == HeroActionType.Base ||
                 targetHeroActionData.Type == HeroActionType.Mine && heroActionData.Type == HeroActionType.Mine) &&
                heroActionData.MapId == targetHeroActionData.MapId ||
                targetHeroActionData.Type == HeroActionType.Carrier && heroActionData.Type == HeroActionType.Carrier ||
                heroActionData.SquadId != null && targetHeroActionData.SquadId == heroActionData.SquadId &&
                targetHeroActionData.Type == HeroActionType.Squad && heroActionData.Type != HeroActionType.NpcChain)
            {
                LookAtHero(sharedLogic, dataCenter, guiManager, heroId, heroActionData);
                onClose();

                return;
            }

            bool isPrimaryOwnedMap = dataCenter.MapModel.IsPrimaryOwnedMap();
            bool isCarrier = targetHeroActionData.Type == HeroActionType.Carrier;
            // On the carrier, the count is 1 when the clan's hero table already holds an entry for
            // the own user id, otherwise 0; elsewhere it is the number of heroPlace items on the
            // current map.
            int count = 0;
            if (isCarrier)
            {
                if (sharedLogic.Clan != null &&
                    sharedLogic.Clan.heroes != null &&
                    sharedLogic.Clan.heroes.ContainsKey(sharedLogic.Data.self.userId))
                {
                    count = 1;
                }
            }
            else
                count = dataCenter.MapModel.GetMapItemsCountByType("heroPlace");

            // The first matching branch sets the limit: the heroPlace limit on the primary owned
            // map, the mine cell's heroLimit from defs, or 1 for the carrier. A target that fits
            // none keeps 0, so any count is at or over the limit.
            int limit = 0;
            if (isPrimaryOwnedMap)
            {
                limit = dataCenter.MapModel.GetMapItemsLimit("heroPlace");
            }
            else if (targetHeroActionData.CellId != null)
            {
                limit = ((lanvetor.rambo.defData.GlobalMapCellMineDef)sharedLogic.Defs.globalMap.cells[targetHeroActionData.CellId]).heroLimit;
            }
            else if (isCarrier)
            {
                limit = 1;
            }
            
            if (targetHeroActionData.Type == HeroActionType.Base || targetHeroActionData.Type == HeroActionType.Mine ||
                targetHeroActionData.Type == HeroActionType.Carrier)
            {
                // A dead hero cannot take a base, mine or carrier place; unlike the other blocks,
                // this one leaves the selection open.
                if (dataCenter.HeroesModel.Heroes[heroId].Dead)
                {
                    guiManager.ShowAlert("hero_dead".Localize());
                    return;
                }

                if (count >= limit)
                {
                    if (isPrimaryOwnedMap)
                    {
                        // Asks which headquarters level unlocks place number limit + 1. For
                        // example, with limit 3, it checks the level for a fourth place and offers
                        // the upgrade dialog only if that level is above the current one.
                        int requireHeadquartersLevel = dataCenter.MapModel.GetRequiredHeadquartersLevel("heroPlace", limit + 1);
                        int curHeadquartersLevel = dataCenter.MapModel.OwnHeadquartersLevel;
                        if (requireHeadquartersLevel > curHeadquartersLevel && dataCenter.MapModel.IsPrimaryOwnedMap())
                        {
                            onClose();
                            SimpleDialog upgradeDialog = guiManager
                                .ShowDialog<SimpleDialog>();
                            upgradeDialog.InitYesNoDialog("max_hero_placed_label".Localize(),
                                "not_enough_hero_place_upgradable".Localize(requireHeadquartersLevel + 1),
                                "goto_button".Localize(), "cancel_button".Localize());
                            // Yes goes to the headquarters: a speed-up offer priced from its
                            // ticking state if it is already upgrading, otherwise the upgrade
                            // dialog.
                            upgradeDialog.OnYesCallback += () =>
                            {
                                IMapItemModel headquarters = dataCenter.MapModel.HeadquartersModel;
                                if (headquarters.State.stateId == "upgrade") {
                                    SpeedupDialogParameters info = new SpeedupDialogParameters("speed_up_dialog_label", 
                                        "upgrade_speed_up_dialog_question", 
                                        headquarters.MapItemDef.name,
                                        headquarters.TickingStateInfo.GetSpeedUpCost(),
                                        () => {
                                            headquarters.SpeedUp(null);
                                        }
                                     );
                                    SpeedupDialog.Show(guiManager, info);
                                } else {
                                    guiManager.ShowDialog<UpgradeDialog>().Init(dataCenter.MapModel.HeadquartersModel);
                                }
                            };
                            return;
                        }
                        else
                        {
                            // The place cap cannot be raised by a headquarters upgrade here, so
                            // only an OK notice is shown.
                            SimpleDialog enough = guiManager.ShowDialog<SimpleDialog>();
                            enough.InitOkDialog("max_hero_placed_label".Localize(),
                                "not_enough_hero_place".Localize(), "ok_button".Localize(), false);
                            return;
                        }
                    }
                    else
                    {
                        // A full carrier blocks placement. A full mine outside the primary map
                        // falls through, so the free-hero branch below can replace a hero there.
                        if (isCarrier)
                        {
                            SimpleDialog manyCarriersDialog = guiManager.ShowDialog<SimpleDialog>();
                            manyCarriersDialog.InitOkDialog("max_hero_placed_label".Localize(),
                                "not_enough_hero_place_carrier".Localize(), "ok_button".Localize(), false);
                            return;
                        }
                    }
                }
            }

            if (heroActionData.Type == HeroActionType.Free)
            {
                if (targetHeroActionData.Type == HeroActionType.Base || targetHeroActionData.Type == HeroActionType.Mine || targetHeroActionData.Type == HeroActionType.Carrier)
                {                    
                    // A free hero with room is placed directly; a full mine replaces an existing
                    // hero; a full base or carrier was already handled above. The hero select closes
                    // first: its close brings the map's screen back, which clears the placing tool's selection.
                    if (count < limit)
                    {
                        onClose();
                        AddHeroOnBase(sharedLogic, heroActionData, targetHeroActionData, dataCenter, guiManager, heroId);
                    }
                    else if (targetHeroActionData.Type == HeroActionType.Mine)
                    {
                        OnChangeHeroPlace(sharedLogic, dataCenter, guiManager, heroActionData, targetHeroActionData, heroId, targetHeroActionData.ReplacingHeroId, onClose);
                    }
                }
                else if (targetHeroActionData.Type == HeroActionType.NpcChain)
                {

                    // The NPC-chain squad is taken from the last opened chain slot, and the
                    // target's SquadId picks the squad within it.
                    NpcChainSquadModel squadModel = dataCenter.NpcChainsModel.GetLastOpenedNpcChainSlotSquadModel();
                    squadModel.SetHero(targetHeroActionData.SquadId.Value, heroId, onClose);
                }
                else if (targetHeroActionData.Type == HeroActionType.Squad)
                {
                    // A squad target must name its squad, because the squad id doubles as the
                    // training ground's map item id.
                    if (targetHeroActionData.SquadId == null)
                        throw new Exception("targetHeroActionData.Type == Squad but SquadId is null");

                    int squadId = targetHeroActionData.SquadId.Value;
                    dataCenter.SquadsModel.SetHero(squadId, heroId, onClose);
                    TrainingGroundModel groundModel = dataCenter.MapModel.GetMapItem<TrainingGroundModel>(squadId);
                    if (groundModel != null)
                    {
                        // The ground stands on its coords, in no slot.
                        CameraManager.Instance.SetLookPoint(new Vector3(groundModel.Coords.x, 0f, groundModel.Coords.y));
                    }
                    else
                    {
                        // The hero has already been set on the squad; only the camera move is
                        // skipped when the ground is not found.
                        Tracer.LogError($"Can't find TrainingGroundModel with id : {squadId}");
                    }
                }
            }
            else if (heroActionData.Type == HeroActionType.Carrier)
            {
                // The hero currently sits on the carrier, so the clan's map restrictions decide
                // whether it may leave.
                var mapRestrictions = dataCenter.ClanManager.GetSelfMapRestriction();
                if (!mapRestrictions.CanRemoveCarrierHeroes(true))
                {
                    var heroLockedDialog = guiManager.ShowDialog<SimpleDialog>();
                    string buttonLocKey;
                    Action finalCallback;
                    // If the user's hero died in the clan war, the button only closes; otherwise
                    // it goes to the hero's carrier place and then closes.
                    if (IsClanWarHeroDead(sharedLogic))
                    {
                        buttonLocKey = "close_button";
                        finalCallback = onClose;
                    }
                    else
                    {
                        buttonLocKey = "goto_button";
                        finalCallback = () => {
                            LookAtHero(sharedLogic, dataCenter, guiManager, heroId, heroActionData);
                            onClose();
                        };
                    }
                    // The remaining war time, in milliseconds, is formatted into the text of the
                    // lock message.
                    string warTimeLeft = Converter.MsToFormatedString(dataCenter.ClanManager.GetWarEndTimeLeft(), false, false, false);
                    heroLockedDialog.InitOkDialog("hero_locked_during_war_title".Localize(), "hero_locked_during_war".Localize(warTimeLeft), buttonLocKey.Localize(), false);
                    heroLockedDialog.OnOkCallback += finalCallback;
                }
                else
                {
                    OnChangeHeroPlace(sharedLogic, dataCenter, guiManager, heroActionData, targetHeroActionData, heroId, targetHeroActionData.ReplacingHeroId, onClose);
                }
            }
            else
            {
                // Any other current place (base, mine, squad, NPC chain) goes through the
                // change-place flow with the target's replaced hero.
                OnChangeHeroPlace(sharedLogic, dataCenter, guiManager, heroActionData, targetHeroActionData, heroId, targetHeroActionData.ReplacingHeroId, onClose);
            }
        }

        /// <summary>
        /// Completes placement of a hero onto its target. A free hero is placed at once; a busy one
        /// first gets a confirm dialog, and only its change-place answer moves the hero to storage
        /// and then places it.
        /// </summary>
        public static void FinishHeroPlacement(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, HeroActionData currentHeroActionData,
            HeroActionData targetHeroActionData, int heroId, bool isOutside, TrainingGroundView tgView, Vector3 position, int? replacingHeroId, MapItemLocation mapItemLocation = null, Action onClose = null)
        {

            // The closure picks the first fitting target: a map location when not outside, a
            // training-ground view, a squad id with Squad type, or the last opened NPC-chain
            // squad. Only the map-location path calls onClose itself; the others hand it to
            // SetHero.
            Action placeHeroOnMap = () =>
            {
                // A replaced hero is sent to storage without waiting for a callback, and an alert
                // tells the player about the change.
                if (replacingHeroId != null)
                {
                    guiManager.ShowAlert("change_hero_mine".Localize());
                    sharedLogic.Commands.MoveHeroToStorage(replacingHeroId.Value, null);
                }

                if (guiManager != null)
                {
                    if (!isOutside && mapItemLocation != null)
                    {
                        mapItemLocation.PlaceHero(heroId, (int)position.x, (int)position.z);
                        onClose?.Invoke();
                    }
                    else if (tgView != null)
                    {
                        dataCenter.SquadsModel.SetHero(tgView.BuildingId, heroId, onClose);
                    }
                    else if (targetHeroActionData.SquadId != null && targetHeroActionData.Type == HeroActionType.Squad)
                    {
                        dataCenter.SquadsModel.SetHero(targetHeroActionData.SquadId.Value, heroId, onClose);
                    }
                    else if (targetHeroActionData.Type == HeroActionType.NpcChain)
                    {
                        NpcChainSquadModel squadModel = dataCenter.NpcChainsModel.GetLastOpenedNpcChainSlotSquadModel();
                        squadModel.SetHero(targetHeroActionData.SquadId.Value, heroId, onClose);
                    }
                }
            };

            if (currentHeroActionData.Type == HeroActionType.Free)
            {
                placeHeroOnMap();
            }
            else
            {
                var hero = sharedLogic.Data.self.heroes[heroId];
                var heroDef = sharedLogic.Defs.heroes[hero.defId];
                string locKey = string.Empty;
                locKey = "change_hero_base_place";
                // The message key names the hero's current kind of place. Types not listed keep
                // the base-place key set just above.
                switch (currentHeroActionData.Type)
                {
                    case HeroActionType.Base:
                        locKey = "change_hero_base_place";
                        break;
                    case HeroActionType.Squad:
                        locKey = "change_hero_training_place";
                        break;
                    case HeroActionType.Mine:
                        locKey = "change_hero_mine_place";
                        break;
                    case HeroActionType.Carrier:
                        locKey = "change_hero_carrier_place";
                        break;
                    case HeroActionType.NpcChain:
                        locKey = "change_hero_npcchain_place";
                        break;
                }

                SimpleDialog confirmDialog = guiManager.ShowDialog<SimpleDialog>();
                // When the hero is already in an NPC chain and targets an NPC chain, the go-to
                // button reads cancel and skips the camera move.
                bool samePlaceInNpcChain = targetHeroActionData.Type == currentHeroActionData.Type && currentHeroActionData.Type == HeroActionType.NpcChain;
                string noButtonLocKey = samePlaceInNpcChain
                    ? "cancel_button"
                    : "goto_button";
                // As with the headquarters dialog above, the third label goes with the yes
                // callback and the fourth, change-place, with the no callback.
                confirmDialog.InitYesNoDialog("hero_already_busy_label".Localize(),
                    locKey.Localize(heroDef.name.Localize()), noButtonLocKey.Localize(),
                    "change_hero_place_button".Localize());
                confirmDialog.OnYesCallback += () =>
                {
                    if (!samePlaceInNpcChain)
                        LookAtHero(sharedLogic, dataCenter, guiManager, heroId, currentHeroActionData);
                    onClose?.Invoke();
                    confirmDialog.Close();
                };
                confirmDialog.OnNoCallback += () =>
                {
                    // Placement waits for the storage command's callback, so the hero has left its
                    // old place before it is set on the new one.
                    sharedLogic.Commands.MoveHeroToStorage(heroId, () =>
                    {
                        placeHeroOnMap();
                        confirmDialog.Close();
                    });
                };
            }
        }
        
        /// <summary>
        /// True only when clan, war and its dead-hero table all exist and that table holds the own
        /// user id.
        /// </summary>
        private static bool IsClanWarHeroDead(ISharedLogic logic)
        {
            return logic.Clan != null &&
                   logic.Clan.war != null &&
                   logic.Clan.war.deadHeroes != null &&
                   logic.Clan.war.deadHeroes.ContainsKey(logic.Data.self.userId);
        }

        /// <summary>
        /// Moves the camera to where the hero currently is, loading another map first when needed.
        /// Throws on null action data and only logs a warning for a free hero.
        /// </summary>
        private static void LookAtHero(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, int heroId, HeroActionData actionData)
        {
            if (actionData == null)
                throw new ArgumentNullException("actionData");

            if (actionData.Type == HeroActionType.Free)
            {
                Tracer.LogWarning("Can't LookAtHero in Free state : " + heroId);
                return;
            }

            lanvetor.rambo.gameData.Hero curHero = dataCenter.HeroesModel.Heroes[heroId].Data;
            if (actionData.Type == HeroActionType.Base || actionData.Type == HeroActionType.Mine || actionData.Type == HeroActionType.Carrier)
            {
                // Base, mine and carrier heroes must carry the id of their map item, which
                // focusOnHero uses to find the hero place.
                if (curHero.mapItemId == null)
                    throw new Exception("mapItemId is null for hero : " + heroId);

                Action focusOnHero = () =>
                {
                    // The hero place's 2D coords map to x and z, with y at 0; the matching map
                    // item view is then marked selected.
                    HeroPlaceModel heroPlaceModel = dataCenter.MapModel.GetMapItem<HeroPlaceModel>(curHero.mapItemId.Value);
                    if (heroPlaceModel != null)
                    {
                        var lastLookAtPosition = new UnityEngine.Vector3(heroPlaceModel.Coords.x, 0.0f, heroPlaceModel.Coords.y);
                        CameraManager.Instance.SetLookPoint(lastLookAtPosition);

                        var mapItemView = dataCenter.MapView.GetMapItemView(curHero.mapItemId.Value);
                        if (mapItemView != null)
                        {
                            mapItemView.SetSelected();
                        }
                    }
                };

                // Check if we are at a different map
                bool isAnotherMap = actionData.MapId != null &&
                                    (actionData.MapId != sharedLogic.Data.map.id ||
                                    GameStateTools.IsOurCarrier(GameStateManager.GameState));

                // Check if we are at some base among ours
                bool isTooFar = actionData.MapId == null &&
                                sharedLogic.Clan != null &&
                                sharedLogic.Clan.heroes != null &&
                                sharedLogic.Clan.heroes.Any(h => h.Value.mapItemId == actionData.MapItemId);
                // The map switches first, and focusOnHero runs as the callback once it has loaded:
                // the own carrier when too far, the mine's cell for a mine, home for a base.
                if (isAnotherMap || isTooFar || GameStateTools.IsNpcChainGlobalMap(GameStateManager.GameState))
                {
                    if (isTooFar)
                    {
                        GameStateManager.GoToOurCarrier(focusOnHero);
                    }
                    else if (actionData.Type == HeroActionType.Mine)
                    {
                        string cellId = sharedLogic.Queries.GetCellIdByMapId(actionData.MapId);
                        GameStateManager.GoToMine(actionData.MapId, cellId, focusOnHero);
                    }
                    else if (actionData.Type == HeroActionType.Base)
                    {
                        GameStateManager.ReturnHome(focusOnHero);
                    }
                }
                else
                {
                    focusOnHero();
                }
            }
            else if (actionData.Type == HeroActionType.Squad)
            {
                // A squad's id is also its training ground's map item id; the camera focuses
                // there, returning home first if on the NPC-chain global map or off the primary
                // owned map.
                int groundId = actionData.SquadId.Value;
                Action focusOnTrainigGround = () =>
                {
                    TrainingGroundModel trainingGroundModel = dataCenter.MapModel.GetMapItem<TrainingGroundModel>(groundId);
                    CameraManager.Instance.SetLookPoint(new Vector3(trainingGroundModel.Coords.x, 0f, trainingGroundModel.Coords.y));
                    dataCenter.MapView.GetMapItemView(groundId).SetSelected();
                };

                if (GameStateTools.IsNpcChainGlobalMap(GameStateManager.GameState) || !dataCenter.MapModel.IsPrimaryOwnedMap())
                {
                    GameStateManager.ReturnHome(focusOnTrainigGround);
                }
                else {
                    focusOnTrainigGround();
                }
            }
            else if (actionData.Type == HeroActionType.NpcChain)
            {
                // Opens the NPC-chain global map for the hero's slot. Once it loads, the units
                // dialog opens in front only if squads in that slot may still be changed.
                GameStateManager.OpenNpcChainGlobalMap(actionData.NpcChainSlotId, () => {

                    if (sharedLogic.Queries.NpcChain.CanChangeSquads(actionData.NpcChainSlotId))
                    {
                        var dlg = guiManager.TryGetOrCreate<NpcChainUnitsDialog>(DisplayMode.DialogAddFront);
                        dlg.ViewModel.Init(actionData.NpcChainSlotId);
                    }
                });
            }
        }

        private static void OnChangeHeroPlace(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, HeroActionData currentHeroActionData, HeroActionData targetHeroActionData, int heroId, int? replacingHeroId = null, Action onClose = null)
        {
            Tracer.Log("OnChangeHeroPlace : " + targetHeroActionData.Type + " Hero Id : " + heroId);

            // The flag keeps onClose from running twice: paths that close the selection themselves
            // or hand onClose on clear it. Other paths, including a squad target with no SquadId,
            // fall to the final call.
            bool finishPlacement = true;
            if (targetHeroActionData.Type == HeroActionType.Base || targetHeroActionData.Type == HeroActionType.Mine || targetHeroActionData.Type == HeroActionType.Carrier)
            {                
                // The hero select closes before the placing tool comes: its close clears the tool's selection.
                finishPlacement = false;
                onClose?.Invoke();
                AddHeroOnBase(sharedLogic, currentHeroActionData, targetHeroActionData, dataCenter, guiManager, heroId, replacingHeroId);
            }
            else if (targetHeroActionData.Type == HeroActionType.Squad || targetHeroActionData.Type == HeroActionType.NpcChain)
            {
                if (targetHeroActionData.SquadId != null)
                {
                    finishPlacement = false;
                    // Passes false for isOutside with no training-ground view or position, so the
                    // placement lands on the squad or NPC-chain path.
                    FinishHeroPlacement(sharedLogic, dataCenter, guiManager, currentHeroActionData, targetHeroActionData, heroId, false, null, Vector3.zero, replacingHeroId, onClose: onClose);
                }
            }
            if (finishPlacement)
            {
                onClose?.Invoke();
            }
        }

        /// <summary>
        /// Creates a draggable map object for the hero near the screen center and attaches a
        /// HeroTool initialised with both action data and any replaced hero.
        /// </summary>
        private static void AddHeroOnBase(ISharedLogic sharedLogic, HeroActionData currentHeroActionData,
            HeroActionData targetHeroActionData, IDataCenter dataCenter, IGuiManager guiManager, int heroId, int? replacingHeroId = null)
        {
            GameObject heroPrfb = UnityEngine.Resources.Load<GameObject>("Common/MapItemBase");
            GameObject go = UnityEngine.GameObject.Instantiate(heroPrfb);
            GameObjectManager.Instance.MoveToParent(GoType.Common, go.transform);

            // The screen center, for example (960, 540) on a 1920×1080 screen, is cast onto the
            // ground. If nothing is hit, the free-space search starts from the origin.
            Vector3? lookAt = CameraManager.Instance.GetGroundCollision(new Vector2(Screen.width / 2f, Screen.height / 2f));
            // Looks for the nearest free 1×1 rect. When none is found, only a warning is logged
            // and placement continues with the out value.
            if (!dataCenter.MapModel.TryGetNearestFreeRect(Converter.Vector3ToVector2(lookAt != null ? lookAt.Value : Vector3.zero), 1, out Vector2 vacantPositions))
            {
                Tracer.LogWarning("No free space to position hero");
            }
            go.transform.position = Converter.Vector2ToVector3(vacantPositions);
            CameraManager.Instance.SetLookPoint(go.transform.position);
            HeroTool heroTool = go.AddComponent<HeroTool>();
            heroTool.Init(heroId, dataCenter, currentHeroActionData, targetHeroActionData, sharedLogic, guiManager, replacingHeroId);
        }
    }
}
