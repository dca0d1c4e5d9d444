/*
 * Runs the GUI side of tutorial steps: methods tagged ActionHandler carry out a step's start
 * action, and methods tagged SkipHandler wait for a condition and then call FireSkipAction. Start
 * actions receive the step's value string, usually parsed with Boolean.Parse, and act on screens
 * fetched from the GUI manager, on ButtonsController.Instance, or on static flags of GUI classes.
 * Some start actions rename live buttons to fixed names so that later steps can target them, and
 * one renames only after a carousel scroll has ended. Waiting skip handlers fire at once if the
 * condition already holds; otherwise they subscribe to an event or start a coroutine on the top
 * canvas. Event subscriptions are recorded in fields so that ClearSkipEvents can detach them.
 */
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.Indicators;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial.Utilites;
using Rambo.Views.Common;
using Elravan.Gui;
using Elravan.Log;
using Elravan.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

using Rambo.Fx.Chest;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// Both kinds of handler take the same pair of arguments: the step's value string and an
    /// optional dictionary of extra parameters. _dataCenter comes from BaseHelper.
    /// </summary>
    public class GuiHelper : BaseHelper
    {
        private readonly ISharedLogic _sharedLogic;
        private readonly IGuiManager _guiManager;

        /// <summary>
        /// Resolved button names from the latest ButtonTap skip step. The field is non-null only
        /// while click listeners are attached, and it is set back to null once they are removed.
        /// </summary>
        private string[] _skipButtonNames;

        private ButtonNameProcessor _buttonNameProcessor;
        /// <summary>
        /// The modal whose Disposed event CloseChest subscribed to. It is kept so that
        /// DisposeUiEffectModal can detach that handler again.
        /// </summary>
        private UiEffectModal _modal;

        /// <summary>
        /// Set by the carousel's scroll-finished callback and polled by the
        /// WaitForScrollAndRenameFilterButton coroutine.
        /// </summary>
        private bool _carouselScrollEnded;

        /// <summary>
        /// True while OnGuiStackChanged is subscribed, so ClearSkipEvents knows it has to
        /// unsubscribe.
        /// </summary>
        private bool _awatingAllWindowClosed;
        /// <summary>
        /// The location mode a LocationMode skip step is waiting for. It is null when nothing is
        /// awaited, and a non-null value also means OnLocationModeChanged is subscribed.
        /// </summary>
        private LocationMode? _awatingLocationMode;

        public GuiHelper(IGuiManager guiManager, IDataCenter dataCenter, ISharedLogic sharedLogic, ButtonNameProcessor buttonNameProcessor)
            : base(dataCenter)
        {
            _guiManager = guiManager;
            _sharedLogic = sharedLogic;
            _buttonNameProcessor = buttonNameProcessor;
        }

        [ActionHandler(TutorStartActionType.LockAllButtons)]
        protected void LockAllButtons(string value, Dictionary<string, string> additionalParams)
        {
            // The value "true" locks. In that case buttons and newly registered buttons are
            // disabled and back-button handling is turned off. "false" undoes all three. Text that
            // Boolean.Parse does not accept throws FormatException.
            bool lockButtons = Boolean.Parse(value);
            ButtonsController.Instance.SetAllButtonsEnabled(!lockButtons);
            ButtonsController.Instance.SetNewButtonEnableStatus(!lockButtons);

            _guiManager.DisableBackButtonProcessing(lockButtons);
        }

        [ActionHandler(TutorStartActionType.LockSwipe)]
        protected void LockSwipe(string value, Dictionary<string, string> additionalParams)
        {
            _guiManager.TryGet<ScreenBattle>(heroes =>
            {
                // The value is inverted, so "true" disables squad swiping.
                heroes.SquadSwipeEnabled = !Boolean.Parse(value);
            });
        }

        [ActionHandler(TutorStartActionType.ClearBattleSelection)]
        protected void ClearBattleSelection(string value, Dictionary<string, string> additionalParams)
        {
            _guiManager.TryGet<ScreenBattle>(heroes =>
            {
                heroes.DeselectGroup();
            });
        }

        [ActionHandler(TutorStartActionType.SetHeroToBoost)]
        protected void SetHeroToBoost(string value, Dictionary<string, string> additionalParams)
        {
            _guiManager.TryGet<BoostHeroDialog>(heroesDialog =>
            {
                heroesDialog.Init(0);
            });
        }

        [ActionHandler(TutorStartActionType.HighlightAdvice)]
        protected void HighlightAdvice(string value, Dictionary<string, string> additionalParams)
        {
            _guiManager.TryGet<ScreenMain>((main) =>
            {
                main.TaskList.HiglightAdvice(Boolean.Parse(value));
            });
        }

        [ActionHandler(TutorStartActionType.CloseChect)]
        protected void CloseChect(string value, Dictionary<string, string> additionalParams)
        {
            // FindObjectOfType returns the first active ChestController it finds, or null.
            // Destroying its GameObject removes the whole chest object, not just the component.
            var chestController = UnityEngine.Object.FindObjectOfType<ChestController>();
            if (chestController != null)
            {
                UnityEngine.Object.Destroy(chestController.gameObject);
            }
        }


        [ActionHandler(TutorStartActionType.CloseGui)]
        protected void CloseGui(string value, Dictionary<string, string> additionalParams)
        {
            // The value must be a type name that Type.GetType can resolve. If it cannot, type is
            // null, and the GUI manager's TryGet decides what that means.
            Type type = System.Type.GetType(value);
            IGuiView gui = _guiManager.TryGet(type);
            if (gui != null)
            {
                gui.Close();
            }

        }

        [ActionHandler(TutorStartActionType.CloseGuiExcept)]
        protected void CloseGuiExcept(string value, Dictionary<string, string> additionalParams)
        {
            // Each comma-separated entry is resolved on its own, and an entry that does not
            // resolve adds null to the list. The screens of the listed types stay open and the
            // rest are closed within the three display modes passed below.
            string[] guiTypeNames = value.Split(',');
            List<Type> guiTypes = new List<Type>();
            foreach (string t in guiTypeNames)
            {
                guiTypes.Add(System.Type.GetType(t));
            }

            _guiManager.CloseAllExcept(guiTypes, false, DisplayMode.Page | DisplayMode.AdditionalSplashFront | DisplayMode.TopBar);
        }

        [ActionHandler(TutorStartActionType.SureGui)]
        protected void SureGui(string value, Dictionary<string, string> additionalParams)
        {
            // Makes sure a screen of the given type is open. If one is already found, nothing else
            // happens: no display mode is applied and no method is called.
            Type type = System.Type.GetType(value);
            IGuiView gui = _guiManager.TryGet(type);
            if (gui == null)
            {
                DisplayMode displayMode = DisplayMode.DialogAddFront;
                string displayModeName;
                // The "DisplayMode" parameter overrides the DialogAddFront default and is parsed
                // case-insensitively. For example, "page" becomes DisplayMode.Page, and an unknown
                // name throws ArgumentException.
                if (additionalParams != null && additionalParams.TryGetValue("DisplayMode", out displayModeName))
                {
                    displayMode = (DisplayMode)Enum.Parse(typeof(DisplayMode), displayModeName, true);
                }

                gui = _guiManager.Show(type, mode: displayMode);
                if (gui != null)
                {
                    string methodName;
                    if (additionalParams != null && additionalParams.TryGetValue("Method", out methodName))
                    {
                        // The empty Type array limits the lookup to a public, parameterless
                        // instance method of the screen's runtime type. Overloads that take
                        // arguments are ignored.
                        MethodInfo method = gui.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null);
                        if (method != null)
                        {
                            try
                            {
                                method.Invoke(gui, null);
                            }
                            catch (Exception e)
                            {
                                // Any exception from the invoked method is rethrown as a plain
                                // Exception. Its message holds the method name and the original
                                // exception text.
                                throw new Exception("Can't call " + methodName + " " + e.ToString());
                            }
                        }
                        else
                        {
                            Tracer.LogWarning(string.Format("Can't find method {0} in object {1}", methodName, value),
                                TagType.Tutorial);
                        }
                    }
                }
                else
                {
                    // The array is sized to the number of parameter values, and is empty when
                    // there are none. In that case string.Join yields an empty string and the log
                    // line still forms.
                    string[] addParamsValues = new string[additionalParams != null ? additionalParams.Values.Count : 0];
                    if (additionalParams != null)
                    {
                        additionalParams.Values.CopyTo(addParamsValues, 0);
                    }
                    Tracer.LogError(string.Format("Can't show Gui: {0} with params {1}", value, string.Join(",", addParamsValues)),
                        TagType.Tutorial);
                }
            }
        }

        [ActionHandler(TutorStartActionType.LockScroll)]
        protected void LockScroll(string value, Dictionary<string, string> additionalParams)
        {
            // Every IScrollLockable returned by the GUI manager gets the same flag. The value is
            // re-parsed for each one.
            var guis = _guiManager.GetAll<IScrollLockable>();
            foreach (var gui in guis)
            {
                var lockScroll = Boolean.Parse(value);
                gui.LockScroll(lockScroll);
            }
        }

        [ActionHandler(TutorStartActionType.ScrollTo)]
        protected void ScrollTo(string value, Dictionary<string, string> additionalParams)
        {
            // An empty or null value skips scrolling entirely. Otherwise every IScrollable screen
            // is asked to scroll to the same target string.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            
            _guiManager.GetAll<IScrollable>().ForEach(scrollable =>
            {
                scrollable.ScrollTo(value);
            });
        }

        [ActionHandler(TutorStartActionType.LockToggles)]
        protected void LockToggles(string value, Dictionary<string, string> additionalParams)
        {
            // Only the single screen returned for the interface type is affected. If none is
            // found, an error is logged and nothing is locked.
            var gui = _guiManager.TryGet(typeof (ITogglesLockable)) as ITogglesLockable;
            if (gui != null)
            {
                var lockToggles = Boolean.Parse(value);
                gui.LockToggles(lockToggles);
            }
            else
            {
                Tracer.LogError("Can't lock any toggles at any screen of the gui stack", TagType.Tutorial);
            }
        }

        [ActionHandler(TutorStartActionType.ShowCarouselItem)]
        protected void ShowCarouselItem(string value, Dictionary<string, string> additionalParams)
        {
            // If the hero select screen is not present, the step silently does nothing. The same
            // holds for the market handlers below.
            var heroSelect = _guiManager.TryGet<ScreenHeroSelect>();
            if (heroSelect != null)
            {
                heroSelect.ShowItem(value);
            }
        }

        [ActionHandler(TutorStartActionType.ShowMarketItem)]
        protected void ShowMarketItem(string value, Dictionary<string, string> additionalParams)
        {
            var marketSelect = _guiManager.TryGet<ScreenMarket>();
            if (marketSelect != null)
            {
                marketSelect.ShowItem(value);
            }
        }

        [ActionHandler(TutorStartActionType.ShowMarketTab)]
        protected void ShowMarketTab(string value, Dictionary<string, string> additionalParams)
        {
            var marketSelect = _guiManager.TryGet<ScreenMarket>();
            if (marketSelect != null)
            {
                marketSelect.Init(value);
            }
        }

        [ActionHandler(TutorStartActionType.DisableSkipChestAnimation)]
        protected void DisableSkipChestAnimation(string value, Dictionary<string, string> additionalParams)
        {
            // This is a static flag, so it stays in effect for every later chest until another
            // step sets it again.
            ChestController.DisableSkipAnimation = Boolean.Parse(value);
        }

        [ActionHandler(TutorStartActionType.DisableBadges)]
        protected void DisableBadges(string value, Dictionary<string, string> additionalParams)
        {
            // The badge flag is applied only when a ScreenLocal is present; otherwise a warning is
            // logged.
            var screenLocal = _guiManager.TryGet<ScreenLocal>();
            if (screenLocal != null)
            {
                screenLocal.SetDisableBadges(Boolean.Parse(value));
            }
            else
            {
                Tracer.LogWarning("tutorial DisableBadges: ScreenMain not found!", TagType.Tutorial);
            }
        }

        [ActionHandler(TutorStartActionType.SetScreenBattleRetreatButtonVisible)]
        protected void SetScreenBattleRetreatButtonVisible(string value, Dictionary<string, string> additionalParams)
        {

            var screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.SetRetreatButtonVisible(Boolean.Parse(value));
            }
        }

        [ActionHandler(TutorStartActionType.SetScreenBattleTimerBlockVisible)]
        protected void SetScreenBattleTimerBlockVisible(string value, Dictionary<string, string> additionalParams)
        {
            var screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.SetTimerBlockVisible(Boolean.Parse(value));
            }
        }

        [ActionHandler(TutorStartActionType.SetScreenBattleHelpTextVisible)]
        protected void SetScreenBattleHelpTextVisible(string value, Dictionary<string, string> additionalParams)
        {
            var screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.SetHelpTextVisible(Boolean.Parse(value));
            }
        }

        [ActionHandler(TutorStartActionType.SetForceHideSpeedUpButton)]
        protected void SetForceHideSpeedUpButton(string value, Dictionary<string, string> additionalParams)
        {
            var screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.SetForceHideSpeedUpButton(Boolean.Parse(value));
            }
        }

        [ActionHandler(TutorStartActionType.BeforeButtonTap)]
        protected void BeforeButtonTap(string value, Dictionary<string, string> additionalParams)
        {
            // The extra parameters must contain "BeforeButtonTapMethod", or the indexer throws
            // KeyNotFoundException. The named method is looked up among this class's non-public
            // instance methods, private and protected ones included, and it must be parameterless
            // and return void to bind as an Action. BeforeOpenCellAction and BuildDockAction both
            // fit.
            string methodToBindName = additionalParams["BeforeButtonTapMethod"];
            MethodInfo methodToBind = GetType().GetMethod(methodToBindName, BindingFlags.NonPublic | BindingFlags.Instance);
            Action boundBefore = (Action)Delegate.CreateDelegate(typeof(Action), this, methodToBind);

            AdditionalParams parameters = new AdditionalParams(additionalParams);

            // The step value is first mapped through the button name processor. The bound method
            // is then registered to run before that button's click is handled.
            ButtonsController.Instance.AddBeforeClickButtonListener(_buttonNameProcessor.GetName(value), boundBefore, parameters);
        }

        [ActionHandler(TutorStartActionType.SetBubblesInteractable)]
        protected void SetBubblesInteractable(string value, Dictionary<string, string> additionalParams)
        {
            // Both the global map and the clan global map receive the same flag, so their bubbles
            // stay in step.
            _dataCenter.GlobalMapView.SetBubblesInteractable(Boolean.Parse(value));
            _dataCenter.ClanGlobalMapView.SetBubblesInteractable(Boolean.Parse(value));
        }

        [ActionHandler(TutorStartActionType.ForbidToCloseTooltips)]
        protected void ForbidToCloseTooltips(string value, Dictionary<string, string> additionalParams)
        {
            // Only tooltips open at this moment are affected. A tooltip opened later starts with
            // its own CloseForbidden value.
            List<HelpTooltip> openedTooltips = ButtonsController.Instance.TryGetHelpTooltips();
            foreach (var tooltip in openedTooltips)
            {
                tooltip.CloseForbidden = Boolean.Parse(value);
            }
        }

        [ActionHandler(TutorStartActionType.EnableHeroFilter)]
        protected void EnableHeroFilter(string value, Dictionary<string, string> additionalParams)
        {
            ButtonsController.Instance.FilterActiveInTutorial = Boolean.Parse(value);
        }

        [ActionHandler(TutorStartActionType.SetBubbleInteractable)]
        protected void SetBubbleInteractable(string value, Dictionary<string, string> additionalParams)
        {
            // Unlike SetBubblesInteractable, the raw value is passed to the global map view, and
            // the clan map is not touched.
            _dataCenter.GlobalMapView.SetBubbleInteractable(value);
        }

        [ActionHandler(TutorStartActionType.SetSquadsSwipeTipActive)]
        protected void SetSquadsSwipeTipActive(string value, Dictionary<string, string> additionalParams)
        {
            var screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.SetSquadsSwipeTipActive(Boolean.Parse(value));
            }
        }

        [ActionHandler(TutorStartActionType.BattleEndDialogHideAdditionalInfos)]
        protected void BattleEndDialogHideAdditionalInfos(string value, Dictionary<string, string> additionalParams)
        {
            // This is a static flag on BattleEndDialog, so it applies to later dialogs as well,
            // until another step changes it.
            BattleEndDialog.HideAdditionalInfos = Boolean.Parse(value);
        }

        [ActionHandler(TutorStartActionType.FacebookButtonDisable)]
        protected void FacebookButtonDisable(string value, Dictionary<string, string> additionalParams)
        {
            Rambo.Gui.Controllers.Elements.FacebookButton.ForceDisable = Boolean.Parse(value);
        }

        [ActionHandler(TutorStartActionType.EnableIndicator)]
        protected void EnableIndicator(string value, Dictionary<string, string> additionalParams)
        {
            var screenMain = _guiManager.TryGet<ScreenMain>();
            if (screenMain == null)
            {
                return;
            }
            // Matches indicators whose TutorialName equals the value exactly. A null result is
            // skipped, and each match is force-enabled.
            var indicators = screenMain.indicatorsCollection.GetIndicators(i => i.TutorialName == value);
            if (indicators != null)
            {
                indicators.ForEach(new Action<IIndicatorView>((i) =>
                {
                    i.ForceEnable(true);
                }));
            }
        }

        [ActionHandler(TutorStartActionType.DropFilterSelection)]
        protected void DropFilterSelection(string value, Dictionary<string, string> additionalParams)
        {
            HeroSelectFilterSelectViewModel.DropFilterSelection();
        }

        [ActionHandler(TutorStartActionType.HeroFilterTutorialFindHero)]
        protected void FindHeroFilterButtonForFilterTutorial(string value, Dictionary<string, string> additionalParams)
        {
            ScreenHeroSelect heroSelect = _guiManager.TryGet<ScreenHeroSelect>();

            // Picks the first hero with no label, or else the first hero in the dictionary. For
            // example, with {3: label "x", 7: label null} the target is 7. If every hero has a
            // label, DefaultIfEmpty supplies heroes.First(), so the key is 3.
            DispatchingDictionary<int, Hero, Hero> heroes = _sharedLogic.Data.self.heroes;
            int targetHeroId = heroes
            .Where(hero => hero.Value.label == null)
            .DefaultIfEmpty(heroes.First())
            .Select(hero => hero.Key)
            .First();

            // The carousel scrolls to the target hero, and its completion callback sets
            // _carouselScrollEnded. The coroutine below waits for that flag before renaming,
            // because the button is only looked up by name after the scroll.
            heroSelect.ShowHeroItemById(targetHeroId, true, () => { _carouselScrollEnded = true; });

            // The coroutine runs on the hero select screen, because this helper is not a
            // MonoBehaviour.
            heroSelect.StartCoroutine(WaitForScrollAndRenameFilterButton(targetHeroId));
        }


        [ActionHandler(TutorStartActionType.HeroFilterFindFilterButtonInTooltip)]
        protected void FindFirstFilterButtonInTooltip(string value, Dictionary<string, string> additionalParams)
        {
            Dictionary<string, FilterLabel> heroLabels = _sharedLogic.Defs.heroLabels;
            List<KeyValuePair<string, FilterLabel>> labelsList = heroLabels.ToList();
            // Sorts labels by ascending weight, so labelsList[0] has the lowest weight. For
            // example, {a: 5, b: 2} gives "b" and the name "FilterTooltipFilterButton-b". The
            // label list must not be empty, or indexing throws.
            labelsList.Sort((a, b) =>
            {
                if (a.Value.weight < b.Value.weight) return -1;
                else return 1;
            });

            string firstLabelId = labelsList[0].Key;
            string buttonNameForRename = "FilterTooltipFilterButton-" + firstLabelId;
            // The tooltip button for that label is renamed to a fixed name that tutorial steps can
            // target.
            ButtonsController.Instance.RenameButtons(buttonNameForRename, "TutorialFilterTooltipButton");
        }

        [ActionHandler(TutorStartActionType.HeroFilterFindFilterButtonInList)]
        protected void FindFirstFilterButtonInList(string value, Dictionary<string, string> additionalParams)
        {
            Dictionary<string, FilterLabel> heroLabels = _sharedLogic.Defs.heroLabels;
            List<KeyValuePair<string, FilterLabel>> labelsList = heroLabels.ToList();
            // Uses the same lowest-weight selection as the tooltip handler, but renames the button
            // in the filter list instead.
            labelsList.Sort((a, b) =>
            {
                if (a.Value.weight < b.Value.weight) return -1;
                else return 1;
            });

            string firstLabelId = labelsList[0].Key;
            string buttonNameForRename = "HeroFilterSelectButton-" + firstLabelId;
            ButtonsController.Instance.RenameButtons(buttonNameForRename, "TutorialFilterListButton");
        }

        private IEnumerator WaitForScrollAndRenameFilterButton(int targetHeroId)
        {
            // WaitUntil re-checks the flag once per frame.
            yield return new WaitUntil(() => _carouselScrollEnded);

            string defId = _sharedLogic.Data.self.heroes[targetHeroId].defId;

            // The button name joins the hero's defId and instance id. For example, defId "h1" and
            // id 7 give "HeroFilterButton-h1-7", which is renamed to a fixed tutorial name.
            string buttonNameForRename = "HeroFilterButton-" + defId + "-" + targetHeroId;
            ButtonsController.Instance.RenameButtons(buttonNameForRename, "HeroFilterButtonForFilterTutorial");
        }

        [SkipHandler(TutorSkipActionType.ButtonTap)]
        protected void ButtonTap(string value, Dictionary<string, string> additionalParams)
        {
            AdditionalParams parameters = new AdditionalParams(additionalParams);
            // The value holds button names separated by '|'. For example, "A|B" yields two
            // processed names, and each gets a click listener. A click on any of them ends the
            // step, and this replaces names kept from an earlier ButtonTap step.
            _skipButtonNames = value.Split('|').Select(b => _buttonNameProcessor.GetName(b)).ToArray();
            foreach (var button in _skipButtonNames)
            {
                string skipButtonName = button;
                ButtonsController.Instance.AddButtonListener(skipButtonName, OnSkipButtonClick, parameters);
            }
        }

        [SkipHandler(TutorSkipActionType.WaitForAllTooltipsToClose)]
        protected void WaitForAllTooltipsToClose(string value, Dictionary<string, string> additionalParams)
        {
            // With no tooltip open, the step ends at once. Otherwise a coroutine on the top canvas
            // waits until none remains.
            List<HelpTooltip> currentTooltips = ButtonsController.Instance.TryGetHelpTooltips();
            if (currentTooltips.Count <= 0)
            {
                FireSkipAction();
            }
            else
            {
                _guiManager.TopCanvas.StartCoroutine(CheckTooltips());
            }
        }

        [SkipHandler(TutorSkipActionType.WaitForOpenChestQueueEnds)]
        protected void WaitForOpenChestQueueEnds(string value, Dictionary<string, string> additionalParams)
        {
            // If the open-chest queue is idle, the step ends at once. Otherwise a coroutine polls
            // it every frame until it stops.
            if (!_dataCenter.OpenChestQueue.IsRunning)
            {
                FireSkipAction();
            }
            else
            {
                _guiManager.TopCanvas.StartCoroutine(CheckOpenChestQueue());
            }
        }

        /// <summary>
        /// Polls with the fast tooltip check each frame, then fires the skip action once.
        /// </summary>
        IEnumerator CheckTooltips()
        {
            yield return new WaitUntil(() => !ButtonsController.Instance.FastCheckIfAnyTooltipOpened());
            FireSkipAction();
        }

        IEnumerator CheckOpenChestQueue()
        {
            // Waits until the open-chest queue reports that it is no longer running, then fires
            // once.
            yield return new WaitUntil(() => !_dataCenter.OpenChestQueue.IsRunning);
            FireSkipAction();
        }

        [SkipHandler(TutorSkipActionType.CloseChest)]
        protected void CloseChest(string value, Dictionary<string, string> additionalParams)
        {
            // If no effect modal is open, the step ends immediately. Otherwise it ends when the
            // modal raises Disposed.
            _modal = _guiManager.TryGet<UiEffectModal>();
            if (_modal == null)
            {
                FireSkipAction();
            }
            else 
            {
                _modal.Disposed += OnUiEffectModalDisposed;
            }
        }

        [SkipHandler(TutorSkipActionType.AllWindowsClosed)]
        protected void AllWindowsClosed(string value, Dictionary<string, string> additionalParams)
        {
            // While windows remain open, every GUI stack change is checked. The flag lets
            // ClearSkipEvents unsubscribe if the step ends some other way.
            if (_guiManager.HasOpenWindows())
            {
                _awatingAllWindowClosed = true;
                _guiManager.OnGuiStackChanged += OnGuiStackChanged;
            }
            else 
            {
                FireSkipAction();
            }
        }

        /// <summary>
        /// The arguments are ignored. Only the resulting state matters: once no window is open, the
        /// skip fires and this handler detaches itself, so it fires at most once per subscription.
        /// </summary>
        void OnGuiStackChanged(IGuiView view, bool added)
        {
            if (!_guiManager.HasOpenWindows())
            {
                FireSkipAction();
                _awatingAllWindowClosed = false;
                _guiManager.OnGuiStackChanged -= OnGuiStackChanged;
            }
        }

        [SkipHandler(TutorSkipActionType.NotAPresentationMode)]
        protected void NotAPresentationMode(string value, Dictionary<string, string> additionalParams)
        {
            // While presentation mode is on, the step waits for it to end. Otherwise it ends at
            // once.
            if (_guiManager.IsPresentation)
            {
                Tracer.Log("_guiManager.IsPresentation, Sbsqr", TagType.Tutorial);
                _guiManager.PresentationModeChanged += OnGuiPresentationModeChanged;
            }
            else 
            {
                Tracer.Log("!_guiManager.IsPresentation, Fire", TagType.Tutorial);
                FireSkipAction();
            }
        }

        void OnGuiPresentationModeChanged(bool val)
        {
            // A change to true is ignored. On false the handler detaches before firing, so later
            // mode changes do not fire the skip again.
            if (val)
            {
                return;
            }

            _guiManager.PresentationModeChanged -= OnGuiPresentationModeChanged;

            FireSkipAction();
        }

        [SkipHandler(TutorSkipActionType.LocationMode)]
        protected void LocationMode(string value, Dictionary<string, string> additionalParams)
        {
            // Enum.Parse is case-sensitive here and throws on an unknown mode name. If the view is
            // already in that mode, the step ends immediately.
            LocationMode mode = (LocationMode) Enum.Parse(typeof (LocationMode), value);
            if (_dataCenter.LocationView.LocationMode != mode)
            {
                _awatingLocationMode = mode;
                _dataCenter.LocationView.LocationModeChanged += OnLocationModeChanged;
            }
            else 
            {
                FireSkipAction();
            }
        }

        /// <summary>
        /// The Vector3 argument is not used. The nullable comparison is false when no mode is
        /// awaited.
        /// </summary>
        protected void OnLocationModeChanged(LocationMode mode, Vector3 a)
        {
            // Checks the mode reported by the event against the awaited mode.
            if(_awatingLocationMode == mode)
            {
                _awatingLocationMode = null;
                _dataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
                FireSkipAction();
            }
        }

        /// <summary>
        /// The modal handler is detached first, then the step ends.
        /// </summary>
        void OnUiEffectModalDisposed()
        {
            DisposeUiEffectModal();
            FireSkipAction();
        }

        void OnSkipButtonClick()
        {
            // The null guard means a click arriving after the listeners were cleared does nothing.
            // This keeps the skip from firing twice.
            if (_skipButtonNames == null || _skipButtonNames.Length == 0)
            {
                return;
            }

            // Removes the listener from every button in the set, so a click on one button ends the
            // step for all of them.
            foreach (var button in _skipButtonNames)
            {
                ButtonsController.Instance.RemoveButtonListener(button, OnSkipButtonClick);
            }
            _skipButtonNames = null;
            FireSkipAction();
        }

        /// <summary>
        /// Detaches whatever a pending skip step subscribed to: button listeners, the
        /// presentation-mode handler, the modal's Disposed handler, the GUI stack handler and the
        /// location-mode handler. Each one is guarded by its field, except the presentation-mode
        /// handler, which is removed unconditionally.
        /// </summary>
        public override void ClearSkipEvents()
        {
            if (_skipButtonNames != null)
            {
                foreach (var button in _skipButtonNames)
                {
                    ButtonsController.Instance.RemoveButtonListener(button, OnSkipButtonClick);
                }
                _skipButtonNames = null;
            }

            _guiManager.PresentationModeChanged -= OnGuiPresentationModeChanged;

            DisposeUiEffectModal();

            if (_awatingAllWindowClosed)
            {
                _awatingAllWindowClosed = false;
                _guiManager.OnGuiStackChanged -= OnGuiStackChanged;
            }

            if (_awatingLocationMode != null)
            {
                _awatingLocationMode = null;
                _dataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
            }
        }

        /// <summary>
        /// Does nothing when no modal is held, so it can be called both on disposal and from
        /// ClearSkipEvents.
        /// </summary>
        void DisposeUiEffectModal()
        {
            if (_modal != null)
            {
                _modal.Disposed -= OnUiEffectModalDisposed;
                _modal = null;
            }
        }

        /// <summary>
        /// This method is bound by name through BeforeButtonTap. Being parameterless and returning
        /// void lets it be wrapped as an Action.
        /// </summary>
        private void BeforeOpenCellAction()
        {
            _sharedLogic.Commands.AddTutorialOpenCellCoins();
        }

        /// <summary>
        /// Also reachable through BeforeButtonTap; the NonPublic binding flags also find protected
        /// methods.
        /// </summary>
        protected void BuildDockAction()
        {
            _sharedLogic.Commands.AddTutorialDockWoods();
        }

        public static SpecialButton FindLastButtonWithName(string name, List<SpecialButton> buttonsList)
        {
            // Keeps buttons whose TutorialName contains the name as a substring and that are
            // active in the hierarchy.
            List<SpecialButton> buttons =
                buttonsList.FindAll(x => x.TutorialName.Contains(name) && x.gameObject.activeInHierarchy);
            if (buttons.Count > 0)
            {
                // Sorts by GameObject name with string.Compare and returns the last one. For
                // example, "Btn1" and "Btn2" give "Btn2". The method returns null when nothing
                // matches.
                buttons.Sort((x, y) => string.Compare(x.name, y.name));
                return buttons.Last();
            }

            return null;
        }
    }
}
