/*
 * Presents a gift: the view binds title, description, reward list and the result of collecting,
 * and the view model loads the gift definition and sends the command. Collecting calls the
 * RecieveGift command. Its callback publishes the result, the view's binding plays the
 * chest-opening effects and closes the dialog. While the view model lives, tutorial offers are
 * locked. Disposing it lifts the lock and replays skipped tutorial stages.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Fx.Chest;
using Rambo.Services.ModelServices;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using OpenWindowEvent = Rambo.Statistic.Events.OpenWindowEvent;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/GiftDialog")]
	public class GiftDialog : GuiView<GiftDialogViewModel>
	{
		[SerializeField] private Button _okButton = null;
		[SerializeField] private Text _title = null;
		[SerializeField] private Text _description = null;
		[SerializeField] private Transform _rewardsParent = null;

		private List<RewardView> _rewardViews = new List<RewardView>();

		/// <summary>
		/// Binding sinks: the getters are placeholders and the setters push view-model values into
		/// the UI.
		/// </summary>
		private List<RewardViewModel> Rewards { get { return null; } set { CreateRewardViews(value); } }
		private LocalizedString Title { get { return default(LocalizedString); } set { _title.text = value; } }
		private LocalizedString Description { get { return default(LocalizedString); } set { _description.text = value; } }
		/// <summary>
		/// The first non-null result triggers the reward effects and closes the dialog.
		/// </summary>
		public OpenChestResult[] OpenGiftResult { get { return null; } set { if (value != null) ShowEffects(value); } }

		private void CreateRewardViews(List<RewardViewModel> viewModels)
		{
			// Views are appended without clearing, so each assignment adds another set of reward
			// views.
			foreach (var vm in viewModels)
				_rewardViews.Add(GuiManager.ShowComponent<RewardView>(_rewardsParent, vm, RewardViewType.ReturnReward));
		}

		public override void OnCreate()
		{
			base.OnCreate();
			_okButton.onClick.AddListener(OnCollectClick);
			IsModal = true;
		}

		private void OnCollectClick()
		{
			ViewModel.CollectGift();
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			Bind(() => Rewards, vm => vm.Rewards);
			Bind(() => Title, vm => vm.Title);
			Bind(() => Description, vm => vm.Description);
			Bind(() => OpenGiftResult, vm => vm.OpenGiftResult);
		}

		private void ShowEffects(OpenChestResult[] results)
		{
			OpenChestManager openChestManager = new OpenChestManager(this);
			openChestManager.ShowCommonReward(ViewModel.Reward, results);
			Close();
		}

		public override bool OnAndroidBackButton() { return true; }
	}

	public class GiftDialogViewModel : ViewModelBase
	{
		private string _giftId;

		/// <summary>
		/// Replaces the icon keys of currency rewards with the dialog's own sprite names before the
		/// reward view models are built.
		/// </summary>
		private readonly Dictionary<string, string> _iconReplaceMap = new Dictionary<string, string>
		{
			{ "real", "reals_0" },
			{ "bucks", "icon_bucks_middle" },
			{ "stone", "icon_stone_middle" },
			{ "wood", "icon_wood_middle" },
			{ "iron", "icon_iron_middle" }
		};

		public LocalizedString Title { get { return Reward.title.Localize(); } }
		public LocalizedString Description { get { return Reward.description.Localize(); } }
		public OpenChestResult[] OpenGiftResult { get; private set; }
		public List<RewardViewModel> Rewards { get; private set; }
		public GiftDef Reward { get; private set; }
		public override bool CanRefreshBindings { get { return _giftId != null; } }

		public GiftDialogViewModel(IViewModelFactory factory) : base(factory) { }

		/// <summary>
		/// Must be called before binding. CanRefreshBindings stays false until the gift id is set,
		/// and Reward is needed by Title, Description and the reward factory.
		/// </summary>
		public void Init(string giftId)
		{
			_giftId = giftId;
			Reward = Logic.Defs.gifts[giftId];

			BlockAllTutors();
			CreateRewardViewModels();
			SendStatistics();

			AllPropertiesChanged();
		}

		private void CreateRewardViewModels()
		{
			var service = Use<IRewardsService>();
			IRewardsFactory factory = service.CreateFactory(this, Reward);

			factory.ReplaceIcons(_iconReplaceMap);

			Rewards = factory.CreateAllExcept().ToList();
		}

		public void CollectGift()
		{
			Logic.Commands.RecieveGift(_giftId, OnGiftReceived);
		}

		private void OnGiftReceived(OpenChestResult[] results)
		{
			OpenGiftResult = results;
			StatisticSystem.SendAppsFlyerEvent("af_re_engage", new Dictionary<string, string>());
			PropertyChanged(() => OpenGiftResult);
		}

		private void SendStatistics()
		{
			// Statistics are sent only when the player's gift data records this gift, and the
			// recorded value becomes the event's ReasonSubType.
			if (Logic.Data.self.gifts == null || !Logic.Data.self.gifts.ContainsKey(_giftId)) return;
			string vendor = Logic.Data.self.gifts[_giftId];

			OpenWindowEvent statisticEvent;
			if (StatisticSystem.TryCreateEvent(out statisticEvent))
			{
				statisticEvent.ReasonType = "ReturnReward";
				statisticEvent.ReasonSubType = vendor;
				StatisticSystem.SendEvent(statisticEvent);
			}
		}

		private void BlockAllTutors()
		{
			DataCenter.Tutorial.OfferLock = true;
		}

		private void UnblockAllTutors()
		{
			DataCenter.Tutorial.OfferLock = false;
			DataCenter.Tutorial.ShowSkippedTutorStages();
		}

		protected override void OnDispose()
		{
			UnblockAllTutors();
			base.OnDispose();
		}
	}
}
