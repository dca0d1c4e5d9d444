/*
 * Runs the wheel lottery screen. Init uses the first lottery definition and fills the token, cost
 * and jackpot labels. It then closes other GUI, spawns the wheel scene and enters presentation
 * mode. It builds the wheel from cached reward categories, or asks the server for them first. Play
 * and reset both pass through CheckAvailability and SpendTokens, which may let the player cover a
 * token shortfall with real currency, before a server command runs. While a reply or wheel
 * animation is pending, SetButtonsState(false) locks start, reset and close and blocks the back
 * button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Network;
using Elravan.SharedLogic;
using Elravan.Utils;
using Rambo.Fx.Chest;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace Rambo.Gui.Controllers.Lottery
{
    [Resource("Gui/Lotteries/WheelLotteryPresentation")]
    public class WheelLotteryPresentation : GuiController
    {
        /// <summary>
        /// Every icon in this array is loaded with the token consumable's icon in Init.
        /// </summary>
        [SerializeField]
        private Icon[] _tokenIcons;
        [SerializeField]
        private GameObject _wheelPrefab;
        [SerializeField]
        private Image[] _starImages;
        [SerializeField]
        private Text[] _jackpotValues;
        [SerializeField]
        private Text _topJackpot;
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Text _tokens;
        [SerializeField]
        private Text _playButtonValue;
        [SerializeField]
        private Text _resetButtonValue;

        [SerializeField]
        private SpecialButton _startButton;
        [SerializeField]
        private SpecialButton _resetButton;
        [SerializeField]
        private SpecialButton _closeButton;

        [SerializeField]
        private LotteryWheelJackpotEffect _jackpotEffect;

        public event Action CloseCallback;

        /// <summary>
        /// Instance of _wheelPrefab created in Init and destroyed in DisposeScene; OnInitDataResive
        /// reads the LotteryWheelController from it.
        /// </summary>
        private GameObject _scene;
        private LotteryWheelController _wheelController;
        private LotteryDef _lotteryDef;
        private string _lotteryDefId;

        /// <summary>
        /// Guards Init so a second call does not spawn another wheel scene or close the GUI again.
        /// </summary>
        private bool _inited = false;

        /// <summary>
        /// Real-currency price of one missing token; SpendTokens multiplies it by the shortfall.
        /// </summary>
        private int _realTokenCost;

        /// <summary>
        /// Follows SetButtonsState: false while a server reply or wheel animation is pending, so
        /// OnAndroidBackButton swallows the back press instead of closing.
        /// </summary>
        private bool _closeAllowed = true;

        private void LoadTokenIcons(HeroBoostConsumableDef consumable)
        {
            foreach (Icon icon in _tokenIcons)
            {
                icon.Load(consumable.icon);
            }
        }

        public void Init()
        {
            if (_inited)
            {
                return;
            }

            _inited = true;

            // Only the first entry of the lotteries dictionary is used; its key is sent with every
            // server command and its value drives all costs and jackpots.
            _lotteryDefId = _logic.Defs.lotteries.Keys.First();
            _lotteryDef = _logic.Defs.lotteries.Values.First();

            // The token is looked up by the lottery's tokenConsumable key; a missing realCost
            // becomes 0 through GetValueOrDefault.
            HeroBoostConsumableDef token = _logic.Defs.heroBoostConsumables[_lotteryDef.tokenConsumable];
            _realTokenCost = token.realCost.GetValueOrDefault();
            LoadTokenIcons(token);

            SetTokensValue(_logic.Queries.GetConsumableCount(_lotteryDef.tokenConsumable));
            _playButtonValue.text = GetPlayCost().ToString();
            _resetButtonValue.text = GetResetCost().ToString();
            // Stops at the shorter of the label array and the jackpots array, so labels without a
            // matching jackpot keep their prefab text.
            for (int i = 0; i < _jackpotValues.Length && i < _lotteryDef.jackpots.Length; i++)
            {
                _jackpotValues[i].text = Formatter.SplitNumber(_lotteryDef.jackpots[i]);
            }

            _title.text = _lotteryDef.name.Localize().ToUpperInvariant();

            // Everything except this screen and ScreenMessage is closed before the wheel scene is
            // created.
            _guiManager.CloseAllExcept(new List<Type> { typeof(WheelLotteryPresentation), typeof(ScreenMessage) }, false, Elravan.Gui.DisplayMode.All);
            _scene = Instantiate(_wheelPrefab);
            _guiManager.SetPresentationMode(true);

            // Null means the player data has no wheel sectors yet. In that case the buttons stay
            // locked while the server resets the wheel without spending (first two flags false),
            // and its reply goes to OnInitDataResive. Otherwise the cached categories are used at
            // once.
            ChestRewardCategory[] categorys = GetLotteryRewardCategorys();
            if (categorys == null)
            {
                SetButtonsState(false);
                _logic.ServerCommands.ResetLotteryWheel(false, false, _lotteryDefId, _logic.TimeProvider.GetTime(), OnInitDataResive);
            }
            else
            {
                OnInitDataResive(categorys);

            }
        }

        /// <summary>
        /// Runs after Init has created _scene. It refreshes the stars, builds the wheel sectors
        /// from results, and only then unlocks the buttons.
        /// </summary>
        private void OnInitDataResive(ChestRewardCategory[] results)
        {
            SetStars();
            _wheelController = _scene.GetComponent<LotteryWheelController>();
            _wheelController.Init(_logic, results, 0f);
            SetButtonsState(true);
        }

        private void SetStars()
        {
            int starsCount = GetStarsCount();
            SetJackpotText(starsCount);
            SetJackpotStars(starsCount);
        }

        /// <summary>
        /// Reads the star count again, which at this point already includes the new star. The first
        /// effect callback updates the top label and shows a chest result of real currency equal to
        /// jackpots[starsCount - 1]; for example, 3 stars gives jackpots[2]. The reward is built by
        /// parsing a JSON string into OpenChestResult. The second callback lights the stars.
        /// </summary>
        private void SetStarsWithEffect()
        {
            int starsCount = GetStarsCount();
            _jackpotEffect.Show(
                () =>
                {
                    SetJackpotText(starsCount);
                    int jackpotReward = _lotteryDef.jackpots[starsCount - 1];
                    var rewardJson = haxe.Json.parse(string.Format("{{\"baseResource\": {{\"type\":\"real\", \"amount\": {0}}}}}", jackpotReward));
                    ShowRewardAnimation(new lanvetor.rambo.gameData.OpenChestResult(rewardJson));
                },
                () =>
                {
                    SetJackpotStars(starsCount);
                }
            );
        }

        private void SetJackpotText(int starsCount)
        {
            // Zero stars shows "0"; n stars shows the jackpot at index n - 1, so 2 stars shows
            // jackpots[1].
            _topJackpot.text = starsCount > 0 ? Formatter.SplitNumber(_lotteryDef.jackpots[starsCount - 1]) : "0";
        }

        private void SetJackpotStars(int starsCount)
        {
            // The first starsCount images get their normal look and the rest are desaturated. For
            // example, 2 stars with 5 images leaves images 0 and 1 in colour and greys out 2 to 4.
            for (int i = 0; i < _starImages.Length && i < _lotteryDef.jackpots.Length; i++)
            {
                if (i < starsCount)
                {
                    GuiEffect.Reset(_starImages[i].gameObject, this);
                    continue;
                }

                GuiEffect.Desaturate(_starImages[i].gameObject, this);
            }
        }

        public void OnPlayButtonClick()
        {
            CheckAvailability(GetSpinResults, GetPlayCost());
        }

        public void OnResetButtonClick()
        {
            CheckAvailability(GetNewWheelSectorsData, GetResetCost());
        }

        /// <summary>
        /// When any lottery is open at the current time, the cost is charged and the action runs.
        /// Otherwise a time-over dialog is shown, and its OK closes this screen.
        /// </summary>
        private void CheckAvailability(Action<bool, int> action, int cost)
        {
            if (_logic.Queries.IsAnyLotteryAvailable(_logic.TimeProvider.GetTime()))
            {
                SpendTokens(action, cost);
                return;
            }

            SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialog(
                    "lottery_timeover_title".Localize(),
                    "lottery_timeover_text".Localize(),
                    "ok_button".Localize()
                    );
            dialog.OnOkCallback += Close;
        }

        /// <summary>
        /// Charges cost from the token count. If there are enough tokens, the callback runs at once
        /// with spendReal false. If there are too few, the shortfall is priced in real currency and
        /// a confirm dialog is shown. For example, 3 tokens and a cost of 5 gives -2, so realCost
        /// is 2 × _realTokenCost, the label will show 0, and OK runs the callback with spendReal
        /// true.
        /// </summary>
        private void SpendTokens(Action<bool, int> callback, int cost)
        {
            int newTokensCount = _logic.Queries.GetConsumableCount(_lotteryDef.tokenConsumable) - cost;
            if (newTokensCount < 0)
            {
                int realCost = _realTokenCost * -newTokensCount;
                newTokensCount = 0;
                SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>(false, false, null, null);
                dialog.InitOkDialog(
                        "real_usage_dialog_label".Localize(),
                        "res_required_dialog_question".Localize(realCost),
                        realCost.ToString().AsLocalized());
                dialog.InitCostCheck(PlayerResources.Create("real", realCost));

                dialog.OnOkCallback += () => callback(true, newTokensCount);

                // If the player goes to the shop from the dialog, presentation mode ends and this
                // screen closes.
                dialog.OnShopEntered += () =>
                {
                    ResetCameras();
                    Close();
                };
                return;
            }

            callback(false, newTokensCount);
        }

        /// <summary>
        /// The token label changes before the server replies. The buttons stay locked until the
        /// reward is handed over in ShowRewardAnimation.
        /// </summary>
        private void GetSpinResults(bool spendReal, int newTokensCount)
        {
            SetTokensValue(newTokensCount);
            SetButtonsState(false);
            _logic.ServerCommands.GetLotteryWin(spendReal, _lotteryDefId, _logic.TimeProvider.GetTime(), result => OnResultReceive(result));
        }

        /// <summary>
        /// The wheel spins to the sector chosen by the server. When it stops, a reward carrying
        /// lotteryReward plays the star and jackpot effect; any other reward is shown as a chest
        /// result.
        /// </summary>
        private void OnResultReceive(WheelLotteryChestResult result)
        {
            _wheelController.StartRotate(
                    result.sectorId,
                    () =>
                    {
                        if (result.reward.lotteryReward != null)
                        {
                            SetStarsWithEffect();
                        }
                        else
                        {
                            ShowRewardAnimation(result.reward);
                        }
                    }
                    );
        }

        /// <summary>
        /// Buttons unlock right after the result is passed to a new OpenChestManager.
        /// </summary>
        private void ShowRewardAnimation(lanvetor.rambo.gameData.OpenChestResult reward)
        {
            var _openChestManager = new OpenChestManager(this);
            _openChestManager.ShowChestResult(new lanvetor.rambo.gameData.OpenChestResult[] { reward });
            SetButtonsState(true);
        }

        /// <summary>
        /// Same path as a spin, but the server is asked for a fresh set of sectors (first flag
        /// true), charging spendReal as chosen in SpendTokens.
        /// </summary>
        private void GetNewWheelSectorsData(bool spendReal, int newTokensCount)
        {
            SetTokensValue(newTokensCount);
            SetButtonsState(false);
            _logic.ServerCommands.ResetLotteryWheel(true, spendReal, _lotteryDefId, _logic.TimeProvider.GetTime(), OnWheelSectorsReceive);
        }

        /// <summary>
        /// Buttons unlock only in the completion callback of ResetWheelSectors, after the new
        /// sectors are shown.
        /// </summary>
        private void OnWheelSectorsReceive(ChestRewardCategory[] results)
        {
            _wheelController.ResetWheelSectors(results,
            () =>
            {
                SetButtonsState(true);
            });
        }

        private void DisposeScene()
        {
            if (_scene == null)
            {
                return;
            }

            Destroy(_scene);
        }

        protected override void OnDispose()
        {
            DisposeScene();
            base.OnDispose();
        }

        /// <summary>
        /// Ends presentation mode, restores the normal GUI through GuiManagerTools, and then raises
        /// CloseCallback if anyone has subscribed.
        /// </summary>
        protected override void OnClose()
        {
            ResetCameras();
            GuiManagerTools.ShowGui(_guiManager, _dataCenter);
            if (CloseCallback != null)
            {
                CloseCallback();
            }
        }

        private void ResetCameras()
        {
            _guiManager.SetPresentationMode(false);
        }

        /// <summary>
        /// Despite the name, passing enable true unlocks the button and removes the grey tint; the
        /// default false locks and greys it.
        /// </summary>
        private void DisableButton(SpecialButton button, bool enable = false)
        {
            if (button == null)
            {
                return;
            }

            GuiEffect.DesaturateEnable(!enable, button.gameObject, this);
            button.Lock(!enable, this);
        }

        /// <summary>
        /// The close button is locked along with the others but is never desaturated.
        /// </summary>
        private void SetButtonsState(bool enabled)
        {
            DisableButton(_startButton, enabled);
            DisableButton(_resetButton, enabled);
            _closeButton.Lock(!enabled, this);
            _closeAllowed = enabled;
        }

        private void SetTokensValue(int newTokensCount)
        {
            _tokens.text = Formatter.SplitNumber(newTokensCount);
        }

        private int GetPlayCost()
        {
            return _lotteryDef.playCost;
        }

        private int GetResetCost()
        {
            return _lotteryDef.resetCost;
        }

        public int GetStarsCount()
        {
            return _logic.Data.self.lotteryData.wheelLottery.starsCount;
        }

        /// <summary>
        /// Returns null when lotteryData, wheelLottery or rewardCategorys is missing; Init takes
        /// null as the cue to request the sectors from the server.
        /// </summary>
        public ChestRewardCategory[] GetLotteryRewardCategorys()
        {
            ChestRewardCategory[] chestRewardCategorys = null;

            if (_logic.Data.self.lotteryData != null && _logic.Data.self.lotteryData.wheelLottery != null && _logic.Data.self.lotteryData.wheelLottery.rewardCategorys != null)
            {
                chestRewardCategorys = _logic.Data.self.lotteryData.wheelLottery.rewardCategorys;
            }

            return chestRewardCategorys;
        }

        public override bool IsCanvasRequired()
        {
            return true;
        }

        /// <summary>
        /// Always reports the back press as handled, but closes only when no server reply or
        /// animation is pending.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            if (!_closeAllowed)
            {
                return true;
            }

            Close();
            return true;
        }
    }
}
