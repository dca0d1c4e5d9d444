/*
 * Shows a purchase dialog for one to four time-limited offers, one tab per offer, with a
 * countdown, profit and bonus labels and a scrolling grid of rewards. TryToShowForcedDialog
 * decides whether to open it, and InitLocal or InitGlobal collect the offers and pass them to
 * Init, which builds the tabs and selects one through SetCurTab. Each tab switch swaps
 * VisibleOffer, which moves the change subscriptions to the new offer, rebuilds the reward content
 * and points the purchase view at the offer's product. The dialog closes itself when the offer's
 * end time passes or when the offer disappears from the player's current offers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Auth;
using Elravan.Common;
using Elravan.EditorShared;
using Elravan.Gui;
using Elravan.Payments;
using Elravan.SharedLogic;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Tutorial;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers {
	[Rambo.Resource("Gui/OfferDialog")]
	public class OfferDialog : GuiController {

		[SerializeField]
		private Text _realRewardText;
		[SerializeField]
		private Text _realBonusText;
		[SerializeField]
		private GameObject _realBonusObject;

		[SerializeField]
		private Text _profitLabelText;
		[SerializeField]
		private Text _timeLimitText;


		[SerializeField]
		private SpecialButton buyButton;

		[SerializeField]
		private ScrollRect _scrollRect;
		[SerializeField]
		private RectTransform _scrollRoot;

		[SerializeField]
		private GameObject _lineItemPrefab;
		[SerializeField]
		private GameObject _rewardItemPrefab;

		[SerializeField]
		private GameObject _rewardAbilitySetPrefab;
		
		[SerializeField]
		private GameObject _tabsObject;
		[SerializeField]
		private OfferDialogTab[] _tabs;
		[SerializeField]
		private SpritesMap _sprites;

		[SerializeField]
		private CommonPurchaseButtonView _purcahseView;

		/// <summary>
		/// Absolute end time of the visible offer, in the units of TimeProvider.GetTime;
		/// InitContent sets it and UpdateTime counts down to it.
		/// </summary>
		private double _offerEndTime;
		/// <summary>
		/// Scheduled Close at the offer's end time; replaced on each content rebuild and disposed
		/// in OnDispose so an old schedule can't close the dialog.
		/// </summary>
		private ITickEvent _offerEndTick;
		
		private List<OfferData> _offers;
		
		/// <summary>
		/// Index of the selected tab into _offers; -1 until the first SetCurTab so that call is
		/// never skipped.
		/// </summary>
		private int _curTab = -1;

		/// <summary>
		/// The setter must unsubscribe before the field changes, because the unsubscribe uses the
		/// old offer's tier to find the slot dictionary it listens to.
		/// </summary>
		private OfferData VisibleOffer {
			get => _visibleOffer;
			set {
				UnscribeOfferChange();//Отписываемся от текущего
				_visibleOffer = value;
				SubscribeOfferChange();//Подписываемся к новому
			}
		}
		private OfferData _visibleOffer;

		private readonly List<OfferRewardItem> _heroRewardItems = new List<OfferRewardItem>();

		[CanBeNull]
		private Coroutine _coroutine;

		/// <summary>
		/// True only when an offer is visible and the player data holds a current offer dictionary;
		/// both subscription methods do nothing otherwise, so the first assignment from null only
		/// subscribes.
		/// </summary>
		private bool HasCurrentOffers => VisibleOffer != null && _logic.Data.self.offers !=null && _logic.Data.self.offers.current != null;

		[UsedImplicitly]
		public static void TryToShowForcedDialog(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager) {
			var offers = logic.Queries.GetActiveOffers(logic.TimeProvider.GetTime());
			if (offers.Length == 0 || (dataCenter.Tutorial != null && dataCenter.Tutorial.IsTutorActive))
			{
				return;
			}

			// An offer is forced on every forceShowAtSession-th session counted from its start
			// session; with a setting of 3 and startSession 5, sessions 5, 8 and 11 qualify and 10
			// does not.
			int forceShowAtSession = logic.Defs.offerSettings.local.forceShowAtSession;
			List<OfferData> inderectOferss = offers.Where(o => (logic.Data.self.sessionNumber - o.startSession) % forceShowAtSession == 0).ToList();

			if (inderectOferss.Count <= 0) return;
			
			// Any qualifying global offer wins over local ones; otherwise the first qualifying
			// offer's tier picks the local tab.
			var global = inderectOferss.FirstOrDefault(o => o.type == "global");
			if (global != null) {
				guiManager.ShowDialog<OfferDialog>().InitGlobal();//Инициализируемся с глобальными предложениями
			} else {
				guiManager.ShowDialog<OfferDialog>().InitLocal(inderectOferss[0].tier);//Инициализируемся с локальными предложениями
			}
		}

		public void InitLocal(string tier = null, string slot = null) {
			var localOffers = _logic.Queries.GetActiveLocalOffers(_logic.TimeProvider.GetTime()).ToList();
			// Sorted by price, highest first, and on equal price by offerSlot in descending order,
			// so tab 0 holds the most expensive offer.
			localOffers.Sort((o1, o2) => {
				var res = -o1.GetPrice(_logic.Defs).CompareTo(o2.GetPrice(_logic.Defs));
				return res == 0 ? -o1.offerSlot.CompareTo(o2.offerSlot) : res;	
			});

			// Without a tier, or when no offer matches the tier and slot (a null slot matches
			// any), the first, most expensive offer is selected.
			int selectedIdx = 0;
			if (tier != null) {
				var result = localOffers.FirstOrDefault(o => o.tier == tier && (slot == null || o.offerSlot == slot));
				if (result != null) selectedIdx = localOffers.IndexOf(result);
			}
			Init(localOffers, selectedIdx);
		}

		public void InitGlobal() {
			var globalOffers = _logic.Queries.GetActiveGlobalOffers(_logic.TimeProvider.GetTime()).ToList();
			Init(globalOffers);
		}

		private void Init(List<OfferData> offers, int selectedIdx = 0) {
			if (offers == null || offers.Count == 0) {
				throw new ArgumentException("offers");
			}
			_offers = offers;
			VisibleOffer = _offers[selectedIdx];
			
			
			//See InitTabs and OnTab functions
			InitTabs();
			// Tab ids are parsed as indexes into _offers, so the tab at selectedIdx selects the
			// offer at the same index.
			SetCurTab(_tabs[selectedIdx].Id);
		}

		private void ForbidBuyOnForeignLocation()
		{			
			_purcahseView.ViewModel.Deactivate();
			
			// The purchase view is deactivated above, so the buy button now only returns the
			// player home. It then reopens the dialog with local offers, not the tab that was
			// showing. SetCurTab removes this listener again on the next tab.
			buyButton.onClick.AddListener(ReturnHomeForLocalOffers);
		}

		/// <summary>
		/// With no tier passed, InitLocal opens the reopened dialog on its first, highest-priced
		/// offer.
		/// </summary>
		private void ReturnHomeForLocalOffers()
		{
			GameStateManager.ReturnHome(() =>
			{
				GuiManager.ShowDialog<OfferDialog>().InitLocal();
			});
		}

		/// <summary>
		/// Unsubscribes while VisibleOffer is still set, stops the reveal coroutine and disposes
		/// the end-time schedule so nothing touches the dialog after disposal.
		/// </summary>
		protected override void OnDispose()
		{
			UnscribeOfferChange();
			if(_coroutine != null) StopCoroutine(_coroutine);
			_coroutine = null;
			if(_offers != null) _offers.Clear();
			_offers = null;
			if (_offerEndTick != null) _offerEndTick.Dispose();
			_offerEndTick = null;
			base.OnDispose();
		}

		/// <summary>
		/// Null when the payments list has no item with the offer's product id; InitContent then
		/// leaves the real-currency fields of its event unset.
		/// </summary>
		private InAppItem GetPurchasableItemForOffer() {
			string productId = GetProductId();
			return _payments.InAppItems.FirstOrDefault(i=>i.ProductId == productId);
		}

		private string GetProductId() {
			// The product whose valueId equals the offer's tier and whose offerSlot matches; First
			// throws when none exists.
			var valueId = _logic.Defs.products.First(p => p.Value.valueId == VisibleOffer.tier && p.Value.offerSlot == VisibleOffer.offerSlot).Key;
			return valueId;
		}

		private void UpdateTime() {
			var dt = (long)_offerEndTime - _logic.TimeProvider.GetTime();
			_timeLimitText.text = Converter.MsToFormatedString(dt);
		}
		
		private void InitTabs() {
			//Активируем табы
			int offerCount = _offers.Count;
			// The layout has exactly four tab slots, so _tabs needs at least four entries.
			if (offerCount < 1 || offerCount > 4) {
				throw new Exception("Only tab count between 1 and 4 is supported");
			}
			
			bool isOffersMultiple = offerCount > 1;
			_tabsObject.gameObject.SetActive(isOffersMultiple);

			if (!isOffersMultiple) {
				// With one offer the tabs are hidden and the animated panel is moved to x = 0.
				RectTransform rt = _gentleAnimation.gameObject.RectTransform();
				rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);
			} else {
				//Корректируем позицию таба
				RectTransform rt = _tabsObject.gameObject.RectTransform();
				// Each missing tab raises the tab column by 60; three offers give y = 60, two give
				// y = 120.
				rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 60*(4-offerCount));

				//Скрываем не нужные 
				for (int i = 3; i >= offerCount; i--) {
					_tabs[i].gameObject.SetActive(false);
				}

				//Сортируем тиры в порядке цен: маленький -> дорогой
				List<string> tiers = _offers.Select(o => o.tier).Distinct().ToList();
				// Sprites are named by price rank, so the cheapest tier gets sprite "0", the next
				// "1", and offers sharing a tier share an icon.
				tiers.Sort((t1, t2) => _logic.Defs.productValues[t1].usdPrice.CompareTo(_logic.Defs.productValues[t2].usdPrice));

				//Компонуем карту спрайтов 'тир -> иконка'
				Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
				for (int i = 0; i < tiers.Count; i++) {
					sprites[tiers[i]] = _sprites.GetSprite(i.ToString());
				}
				
				//Инициализируем табы
				for (int i = 0; i < offerCount; i++) {
					// Labels count down; with three offers the tabs read "3", "2", "1".
					_tabs[i].Init(sprites[_offers[i].tier], (offerCount-i).ToString());
				}
			}
		}

		//Прослушка нажатия на таб
		[UsedImplicitly]
		public void OnTab(string tabId) {
			SetCurTab(tabId);
		}

		private bool NeedReturnHome()
		{
			// An offer with builders can only be bought on the player's primary owned map.
			return VisibleOffer.rewards.builders != null &&	!_dataCenter.MapModel.IsPrimaryOwnedMap();
		}

		//Смена активного таба 
		private void SetCurTab(string tabId) {
			int newTab = int.Parse(tabId);
			if (newTab == _curTab) {
				return;
			}
			_curTab = newTab;

			VisibleOffer = _offers[newTab];//Меняем текущее предложение
			TryCloseIfOfferNotExists();//И закрываем, если его не существует
			
			//Магия для красивого перехода между тапами
			if (_tabsObject.gameObject.activeInHierarchy) {
				//Скрываем фоны и дряни верхние
				var cur = _tabs.FirstOrDefault(t => tabId == t.Id);
				if (cur == null) {
					throw new Exception("Can't find DialogTab for id : " + tabId);
				}
				foreach (var tab in _tabs) {
					var isCurrent = cur == tab;
					if (isCurrent) {
						tab.Select();
					} else {
						tab.Deselect();
					}
				}

				//Плавный переход между табами колышками
				for (int i = 0; i < _tabs.Length; i++) {
					if (i < _curTab) {
						_tabs[i].transform.SetAsLastSibling();
					} else if (i > _curTab) {
						_tabs[i].transform.SetAsFirstSibling();
					}
				}
				cur.transform.SetAsLastSibling();
				
				//Доступность табов для нажатия
				foreach (var tab in _tabs) {
					tab.GetComponentInChildren<Button>().enabled = (tab != cur);//Запрет на нажатие по кнопке
				}
			}

			InitContent();
			// The return-home listener is removed before the purchase view is activated for the
			// new product, so switching to an offer that can be bought here restores buying and
			// the listener is never added twice.
			buyButton.onClick.RemoveListener(ReturnHomeForLocalOffers);
			_purcahseView.ViewModel.Activate(GetProductId());

			if (NeedReturnHome())
			{
				ForbidBuyOnForeignLocation();
			}
		}

		//Отписка о конкретного предложения
		private void UnscribeOfferChange() {
			if(!HasCurrentOffers) return;//Если нет действительного предложения

			// Listens both to tiers being added or removed and to slots changing inside the
			// visible tier; either change runs TryCloseIfOfferNotExists.
			_logic.Data.self.offers.current.ItemChanged -= CurrentOnTierChanged;
		
			if (_logic.Data.self.offers.current.ContainsKey(VisibleOffer.tier)) {
				_logic.Data.self.offers.current[VisibleOffer.tier].ItemChanged -= OnSlotChanged;
			}
		}
		
		private void SubscribeOfferChange() {
			if(!HasCurrentOffers) return;//Если нет действительного предложения

			_logic.Data.self.offers.current.ItemChanged += CurrentOnTierChanged;
		
			if (_logic.Data.self.offers.current.ContainsKey(VisibleOffer.tier)) {
				_logic.Data.self.offers.current[VisibleOffer.tier].ItemChanged += OnSlotChanged;
			}
		}
		
		private void OnSlotChanged(string s, OfferData offerData) {
			TryCloseIfOfferNotExists();
		}

		private void CurrentOnTierChanged(string s, DispatchingDictionary<string, OfferData, OfferData> dispatchingDictionary) {
			TryCloseIfOfferNotExists();
		}

		private void TryCloseIfOfferNotExists() {
			// Closes when the offer dictionaries are missing or no longer hold the visible offer's
			// tier and slot.
			if (_logic.Data.self.offers == null || _logic.Data.self.offers.current== null ||
			    !_logic.Data.self.offers.current.ContainsKey(VisibleOffer.tier) ||
			    !_logic.Data.self.offers.current[VisibleOffer.tier].ContainsKey(VisibleOffer.offerSlot)) {
				Close();
			}
		}

		#region Work contents rewards
		
		private void InitContent() {
			_offerEndTime = VisibleOffer.endTime;
			if (_offerEndTick != null) {
				_offerEndTick.Dispose();
			}
			_offerEndTick = _logic.GlobalTicks.AddAt(_offerEndTime, Close);
			
			UpdateTime();

			bool isProfitVisible;
			// Offer types missing from showProfit leave isProfitVisible false.
			_logic.Defs.offerSettings.local.showProfit.TryGetValue(VisibleOffer.type, out isProfitVisible);
			_profitLabelText.transform.parent.gameObject.SetActive(isProfitVisible);
			if (isProfitVisible) {
				_profitLabelText.text = VisibleOffer.profit + "%";
				RectTransform parentRT = _realBonusObject.transform.parent.gameObject.RectTransform();
				// Pulls the bonus block's right edge in by 100 to leave space for the profit
				// badge; the offset returns to zero when the badge is hidden.
				parentRT.offsetMax = new Vector2(-100, 0);
			} else {
				RectTransform parentRT = _realBonusObject.transform.parent.gameObject.RectTransform();
				parentRT.offsetMax = new Vector2(0, 0);
			}




			_realRewardText.text = VisibleOffer.BaseRealsAmout(_logic.Defs).ToString();

			int? realBonus = VisibleOffer.rewards.realBonus;
			// A null or zero bonus hides the bonus block.
			bool hasRealBonus = realBonus.GetValueOrDefault() != 0;
			_realBonusObject.SetActive(hasRealBonus);
			if (hasRealBonus) {
				_realBonusText.text = realBonus.ToString();
			}

			InitRewards();
			
			OpenWindowEvent evt;
			// Sends a window-open statistic event for the visible offer, adding the store price
			// and currency when the product is known.
			if (StatisticSystem.TryCreateEvent(out evt)) {

				//Отобразим реальную стоимость оффера в евент
				InAppItem purchasableItemForOffer = GetPurchasableItemForOffer();
				if (purchasableItemForOffer != null) {
					evt.RealCurrencyType = purchasableItemForOffer.Currency;
					evt.RealCurrencyAmount = purchasableItemForOffer.Price;
				}

				evt.ReasonType = "packWindow";
				evt.SetOfferData(VisibleOffer, _logic.Defs);
				StatisticSystem.SendEvent(evt);
			}
		}

		private void InitRewards() {
			//Clear previous rewards
			List<GameObject> items = new List<GameObject>();
			// Children are collected first because detaching them inside the loop would shift the
			// child indexes.
			for (int i = 0; i < _scrollRoot.transform.childCount; i++) {
				items.Add(_scrollRoot.transform.GetChild(i).gameObject);
			}
			foreach (GameObject it in items) {
				// Detaching before Destroy removes the old items from the layout at once, since
				// Destroy only takes effect later in the frame and the reveal coroutine measures
				// the content size.
				it.transform.SetParent(null);
				Destroy(it);
			}
			
			var reward = VisibleOffer.rewards;
			_heroRewardItems.Clear();
			InitRewards(reward, true);//В начале перый, детальный блок наград
			InitRewards(reward, false);//Во второй, простой блок

			if (_coroutine != null) StopCoroutine(_coroutine);
			CanvasGroup cg = _scrollRect.GetComponent<CanvasGroup>();
			// The rewards stay invisible until ShowRewards has the laid-out size; a reveal still
			// running from a previous tab is stopped first.
			cg.alpha = 0;
			_coroutine = StartCoroutine(ShowRewards(cg));
		}

		private IEnumerator ShowRewards(CanvasGroup cg) {
			// Waits for the end of the frame so the layout has given _scrollRoot its final height.
			yield return new WaitForEndOfFrame();
			
			cg.alpha = 1;
			_scrollRect.StopMovement();

			// Scrolling is enabled only when the content is taller than the viewport; then the
			// content is docked to the top, otherwise centered.
			bool enableScroll = _scrollRoot.rect.height > _scrollRect.RectTransform().rect.height;
			_scrollRect.enabled = enableScroll;
			
			var dockTo = enableScroll ? new Vector2(0.5f, 1f) : new Vector2(0.5f, 0.5f);
			_scrollRoot.anchorMax = _scrollRoot.anchorMin = dockTo;
			_scrollRoot.pivot = dockTo;
			_scrollRoot.anchoredPosition = Vector2.zero;
		}

		private void InitRewards(OfferRewardDef reward, bool detailed) {
			// Ability sets, heroes and builders appear only in the detailed pass; chests and
			// consumables go to the pass that matches their detailed flag, where null counts as
			// simple.
			if(reward.heroAbilityCardSet != null && detailed) {//Отображение сетов заранее - детальный вид
				// The ability set goes straight into _scrollRoot, above the rows of reward items.
				AbilitySetItem item = _rewardAbilitySetPrefab.InstantiateInParent<AbilitySetItem>(_scrollRoot,false);
				item.Init(_logic, reward.heroAbilityCardSet.id, reward.heroAbilityCardSet.rank);
			}

			List<OfferRewardItem> rewardsItems = new List<OfferRewardItem>();

			if (reward.heroes != null && detailed) {
				//Индекс для нового погдружения
				int curTabIdx = _offers.IndexOf(VisibleOffer);
				List<OfferData> offers = new List<OfferData>(_offers);

				foreach (HeroOfferRewardDef heroReward in reward.heroes) {
					// Items are created under the dialog and moved into rows at the end of the
					// method.
					OfferRewardItem rewardItem = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
					rewardItem.InitHero(_logic, heroReward.id, heroReward.boost, heroReward.titleText, heroReward.descText);
					HeroOfferRewardDef reward1 = heroReward;
					rewardItem.HeroClicked += heroDefId => {
						var presentation = _guiManager.TryGetOrCreate<ScreenHeroPresentation>(DisplayMode.Screen);
						presentation.Init(heroDefId, reward1.boost, false);
						presentation.CloseCallback += () => {
							_guiManager.ShowDialog<OfferDialog>().Init(offers, curTabIdx);
						};
					};
					_heroRewardItems.Add(rewardItem);
					rewardsItems.Add(rewardItem);
				}
			}
			if (reward.chests != null) {
				foreach (ChestOfferRewardDef chestReward in reward.chests) {
					if (detailed != (chestReward.detailed ?? false)) continue;
					
					OfferRewardItem rewardItem = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
					ChestDef def = _logic.Defs.chests[chestReward.id];
					rewardItem.InitChest(def, chestReward.count, detailed, chestReward.titleText, chestReward.descText);
					rewardsItems.Add(rewardItem);
				}
			}
			if (reward.heroBoostConsumables != null) {
				var orderedConsumablesRewards = reward.heroBoostConsumables.ToList();
				// Consumables are ordered by type: material, then medal, then clanmaterial; a type
				// outside these three throws KeyNotFoundException.
				var typeWeight = new Dictionary<string, int>{{"material", 0}, {"medal", 1}, {"clanmaterial", 2}};
				orderedConsumablesRewards.Sort((c1, c2) => {
					var def1 = _logic.Defs.heroBoostConsumables[c1.id];
					var def2 = _logic.Defs.heroBoostConsumables[c2.id];
					
					//Первично - по типу материала:
					var compareResult = typeWeight[def1.type].CompareTo(typeWeight[def2.type]);
					if (compareResult != 0) {
						return compareResult;
					}

					//материалы, медали сортурем по бонусу
					if (def1.type == "medal") {
						// Medals go by exp ascending, with null as 0.
						return (def1.exp ?? 0).CompareTo(def2.exp ?? 0);
					}

					//Далее по столице, в которой они нужны:
					if (def1.type == "material") {
						int def1COrpsTier = 0;
						int def2COrpsTier = 0;
						// Materials go by the headquarters tier from their restriction;
						// clanmaterials keep an equal rank.
						def1.restriction.HasHeadquartersRestriction(out def1COrpsTier);
						def2.restriction.HasHeadquartersRestriction(out def2COrpsTier);
						return def1COrpsTier.CompareTo(def2COrpsTier);
					}

					return 0;
				});

				foreach (HeroBoostConsumableOfferRewardDef consumableReward in orderedConsumablesRewards) {
					if (detailed != (consumableReward.detailed ?? false)) continue;
					
					OfferRewardItem rewardItem = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
					HeroBoostConsumableDef def = _logic.Defs.heroBoostConsumables[consumableReward.id];
					rewardItem.InitBoostConsumable(def, consumableReward.count, detailed, consumableReward.titleText, consumableReward.descText);
					rewardsItems.Add(rewardItem);
				}
			}

			if (reward.builders != null && detailed) {
				// The builders item is shown only while buildersBase is below its last level; with
				// five levels, level 3 shows it and level 4 does not, and a missing level counts
				// as 0.
				int totalLvlCount = _logic.Defs.mapItems["buildersBase"].levels.Length;
				int curLvl = 0;
				_logic.Data.self.levels.TryGetValue("buildersBase", out curLvl);
				if (curLvl < totalLvlCount - 1) {
					OfferRewardItem rewardItem = _rewardItemPrefab.InstantiateInParent<OfferRewardItem>(transform, false);
					rewardItem.InitBuilder(reward.builders.titleText, reward.builders.descText);
					rewardsItems.Add(rewardItem);
				}
			}

			//По 2 элемента в линии
			GameObject lineParent = null;
			// Items are packed two per row prefab; five items make rows of 2, 2 and 1.
			for (int i = 0; i < rewardsItems.Count; i++) {
				if (i % 2 == 0) {
					lineParent = _lineItemPrefab.InstantiateInParent(_scrollRoot, false);
				}
				rewardsItems[i].transform.SetParent(lineParent.transform);
			}
		}
		
		#endregion

		/// <summary>
		/// Refreshes the countdown text on every physics step.
		/// </summary>
		private void FixedUpdate() {
			UpdateTime();
		}
	}
}
