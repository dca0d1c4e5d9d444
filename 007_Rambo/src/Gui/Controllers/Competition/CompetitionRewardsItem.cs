/*
 * Renders one reward tier of a competition as a carousel entry. The carousel passes a
 * CompetitionRewardItem to Init, which sets the view model's RewardItem. That builds a rewards
 * factory from the tier definition and initialises the competition-dependent state. The view binds
 * write-only properties that restyle the header, show the statue, and fill two containers with
 * reward views. The header switches to the active style when the player is qualified, not
 * restricted and not announced, and their place lies within the tier's range.
 */
using Elravan.Common;
using Elravan.Locale;
using Assets.Scripts.Rambo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
	[Resource("Gui/Competition/RewardsItem")]
	public class CompetitionRewardsItemView : GuiView<CompetitionRewardsItemViewModel>, ICarouselItem<CompetitionRewardItem>
	{
		/// <summary>
		/// Header styling set in the inspector: one instance for the default look, one for the tier
		/// matching the player's place.
		/// </summary>
		[Serializable]
		private class HeaderState
		{
			[SerializeField]
			public Color BackgroundColor;

			[SerializeField]
			public GraphicColor PlaceTextColor;

			[SerializeField]
			public int PlaceTextSize;

			[SerializeField]
			public bool IndicatorVisible;
		}

		[SerializeField]
		private HeaderState _defaultHeaderState;

		[SerializeField]
		private HeaderState _activeHeaderState;

		[Header("Header")]
		[SerializeField]
		private Image _headerBackgroundImage;

		[SerializeField]
		private Text _headerPlaceText;

		[SerializeField]
		private GameObject _headerIndicator;

		[Header("Statue")]
		[SerializeField]
		private GameObject _statueObject;

		[SerializeField]
		private Icon _statueIcon;

		[SerializeField]
		private ButtonHelpTooltip _statueTooltip;

		[Header("Consumables")]
		[SerializeField]
		private GameObject _consumablesObject;

		[SerializeField]
		private Transform _consumablesContainer;

		[Header("Resources")]
		[SerializeField]
		private Transform _resourcesContainer;
		
		/// <summary>
		/// Views currently shown in each container, kept so the next binding update can close them
		/// before adding new ones.
		/// </summary>
		private ICollection<IView> _resources = new LinkedList<IView>();
		private ICollection<IView> _consumables = new LinkedList<IView>();

		CompetitionRewardItem ICarouselItem<CompetitionRewardItem>.Data
		{
			get { return ViewModel.RewardItem; }
		}

		RectTransform ICarouselItem<CompetitionRewardItem>.Rect
		{
			get { return gameObject.RectTransform(); }
		}

		/// <summary>
		/// Setting RewardItem rebuilds the rewards factory and initialises the view model with the
		/// item's competition id.
		/// </summary>
		void ICarouselItem<CompetitionRewardItem>.Init(CompetitionRewardItem data)
		{
			ViewModel.RewardItem = data;
		}

		void ICarouselItem<CompetitionRewardItem>.Clear()
		{
			// do nothing
		}

		/// <summary>
		/// The getter always returns false because the binding only writes; the written value picks
		/// which HeaderState is applied.
		/// </summary>
		private bool IsActive
		{
			get { return false; }
			set
			{
				AplyHeaderState(value ? _activeHeaderState : _defaultHeaderState);
			}
		}

		public LocalizedString PlaceText
		{
			get { return default(LocalizedString); }
			set
			{
				// The localized value is cast to string before being put on the label.
				_headerPlaceText.text = (string)value;
			}
		}

		public string StatueIcon
		{
			get { return null; }
			set
			{
				// A null or empty icon hides the statue object and skips loading.
				bool isStatue = !string.IsNullOrEmpty(value);

				_statueObject.SetActive(isStatue);
				if (isStatue)
				{
					_statueIcon.Load(value);
				}
			}
		}

		public IEnumerable<RewardViewModel> Resources
		{
			get { return null; }
			set
			{
				// Previously shown reward views are closed and forgotten first, so repeated
				// updates do not stack views in the container.
				_resources.ForEach(v => v.Close());
				_resources.Clear();

				// The whole container is hidden when the new set is empty.
				_resourcesContainer.gameObject.SetActive(value.Any());

				foreach (var model in value)
				{
					// Resources use the CompetitionResources view type, while consumables below
					// use the Competition type.
					_resources.Add(GuiManager.ShowComponent<RewardView>(_resourcesContainer, model, RewardViewType.CompetitionResources));
				}
			}
		}

		public IEnumerable<RewardViewModel> Consumables
		{
			get { return null; }
			set
			{
				_consumables.ForEach(v => v.Close());
				_consumables.Clear();

				_consumablesObject.SetActive(value.Any());

				foreach (var model in value)
				{
					_consumables.Add(GuiManager.ShowComponent<RewardView>(_consumablesContainer, model, RewardViewType.Competition));
				}
			}
		}

		private void OnTooltipCreated(HelpTooltipContentBase helpTooltip)
		{
			// The tooltip created for the statue button joins this view's container and is then
			// initialised with the tier's statue id.
			var tooltipView = helpTooltip as StatueInfoTooltip;

			ShareContainer(tooltipView);

			tooltipView.Initialize(ViewModel.StatueId);
		}

		/// <summary>
		/// Font size and best-fit maximum are set together, so best-fit text cannot grow past the
		/// configured size.
		/// </summary>
		private void AplyHeaderState(HeaderState state)
		{
			state.PlaceTextColor.ApplyTo(_headerPlaceText);
			_headerBackgroundImage.color = state.BackgroundColor;
			_headerPlaceText.fontSize = state.PlaceTextSize;
			_headerPlaceText.resizeTextMaxSize = state.PlaceTextSize;
			_headerIndicator.SetActive(state.IndicatorVisible);
		}

		protected override void Start()
		{
			base.Start();

			// The tooltip callback is hooked in Start, so it only fires for tooltips created after
			// the view has started.
			_statueTooltip.OnTooltipCreated += OnTooltipCreated;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => IsActive, vm => vm.IsActive);
			Bind(() => PlaceText, vm => vm.PlaceText);
			Bind(() => StatueIcon, vm => vm.StatueIcon);
			Bind(() => Consumables, vm => vm.Consumables);
			Bind(() => Resources, vm => vm.Resources);
		}

		protected override void OnDispose()
		{
			// The statue icon is disposed before the base disposal runs.
			_statueIcon.Dispose();
			base.OnDispose();
		}

		void ICarouselItem<CompetitionRewardItem>.Close()
		{
			Close();
		}

		/// <summary>
		/// Fill and outline colours for a graphic; the outline colour is applied only when the
		/// graphic has an Outline component.
		/// </summary>
		[Serializable]
		private class GraphicColor
		{
			[SerializeField]
			private Color _color;

			[SerializeField]
			private Color _outlineColor;

			public void ApplyTo(Graphic graphic)
			{
				graphic.color = _color;

				var outline = graphic.GetComponent<Outline>();
				if (outline != null)
				{
					outline.effectColor = _outlineColor;
				}
			}
		}
	}

	public class CompetitionRewardsItemViewModel : CompetitionDependentViewModel
	{
		private IRewardsFactory _rewardsFactory;
		private CompetitionRewardItem _rewardItem;

		public CompetitionRewardsItemViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public override bool CanRefreshBindings
		{
			get { return false; }
		}

		public CompetitionRewardItem RewardItem
		{
			get { return _rewardItem; }
			set
			{
				// _rewardItem must be stored before CreateRewards, which reads it to build the
				// factory; Init then runs with the item's competition id.
				_rewardItem = value;
				CreateRewards();
				Init(value.CompetitionId);
			}
		}

		private lanvetor.rambo.defData.CompetitionRewardDef RewardDef
		{
			get { return _rewardItem == null ? null : _rewardItem.CompetitionRewardDef; }
		}

		private void CreateRewards()
		{
			// In this list, the factory shows rewards keyed "real" with the "reals_0" icon instead
			// of the default.
			_rewardsFactory = Use<Services.ModelServices.IRewardsService>().CreateFactory(this, _rewardItem.CompetitionRewardDef);
			_rewardsFactory.ReplaceIcons(new Dictionary<string, string>
			{
				{"real","reals_0"}
			});
		}

		public bool IsActive
		{
			get
			{
				// The tier lights up only for a qualified, unrestricted, unannounced player whose
				// place is in the tier's place range.
				return Model.IsQualified
					&& !Model.IsRestricted
					&& !Model.IsAnnounced
					&& _rewardItem != null && RewardDef != null
					&& MathExtensions.InRange(Model.Place, RewardDef.minPlace, RewardDef.maxPlace);
			}
		}

		public LocalizedString PlaceText
		{
			get
			{
				// Places are stored zero-based and shown one-based: minPlace 0 and maxPlace 2 give
				// Range.ToText(1, 3).
				var placeText = Range.ToText(RewardDef.minPlace + 1, RewardDef.maxPlace + 1);
				return "competition_summary_progress_item_places".Localize(placeText);
			}
		}

		public string StatueIcon
		{
			// An unknown or empty statue id yields an empty icon, which the view treats as no
			// statue.
			get { return Logic.Defs.mapItems.TryGetValue(StatueId, out var def) ? def.icon : string.Empty; }
		}

		public string StatueId
		{
			// Empty rather than null when there is no definition or no statue, so lookups and
			// checks need no null test.
			get { return RewardDef == null ? string.Empty : RewardDef.statue ?? string.Empty; }
		}

		public IEnumerable<RewardViewModel> Consumables
		{
			get
			{
				// "real" rewards are listed first among consumables, followed by every
				// non-resource reward; Resources excludes "real", so it is shown only here.
				return _rewardsFactory.CreateResources("real")
					.Concat(_rewardsFactory.CreateAllExcept(RewardCategory.Resources));
			}
		}

		public IEnumerable<RewardViewModel> Resources
		{
			get { return _rewardsFactory.CreateAllResourcesExcept("real"); }
		}
	}
}
