/*
 * Draws one reward tier in a competition's summary progress strip. SetRewardDef stores the tier
 * definition and raises change for every property. The view's write-only bindings swap the title
 * sprite, show the indicator, enable the button, stamp collected rewards, and show either a banner
 * or a statue, falling back to a chest. A tier is active while the player's place is within its
 * place range, and IsActive is re-raised when opponents refresh for the same event. Clicking an
 * active item dispatches an event to scroll to the player's entry.
 */
using System;
using System.Linq.Expressions;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Services.ModelServices.Events;
using Assets.Scripts.Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
	[Resource("Gui/Competition/SummaryProgressItem")]
	public class CompetitionSummaryProgressItemView : GuiView<CompetitionSummaryProgressItemViewModel>
	{
		[Serializable]
		private class Sprites
		{
			[SerializeField]
			public Sprite DefaultTitle;

			[SerializeField]
			public Sprite ActiveTitle;
		}

		[SerializeField]
		private Sprites _sprites;

		[SerializeField]
		private Image _titleBackgroundImage;

		[SerializeField]
		private Text _titleText;

		[SerializeField]
		private Icon _statueIcon;

		[SerializeField]
		private GameObject _statue;

		[SerializeField]
		private GameObject _plus;

		[SerializeField]
		private GameObject _indicator;

		[SerializeField]
		private GameObject _stamp;

		[SerializeField]
		private Image _banner;

		[SerializeField]
		private GameObject _chestObject;

		[SerializeField]
		private Button _button;

		/// <summary>
		/// The getter always returns false because bindings only write. The button is enabled only
		/// while active, so only the player's tier can be clicked.
		/// </summary>
		private bool IsActive
		{
			get { return false; }
			set
			{
				_titleBackgroundImage.sprite = value ? _sprites.ActiveTitle : _sprites.DefaultTitle;
				_indicator.SetActive(value);
				_button.enabled = value;
			}
		}

		private string PlaceText
		{
			get { return null; }
			set
			{
				_titleText.text = value;
			}
		}

		private bool IsCollected
		{
			get { return false; }
			set
			{
				_stamp.SetActive(value);
			}
		}

		private string StatueIcon
		{
			get { return null; }
			set
			{
				var isStatue = !string.IsNullOrEmpty(value);

				_statue.SetActive(isStatue);
				// The plus sign is shown and hidden together with the statue.
				_plus.SetActive(isStatue);

				if (isStatue)
				{
					_statueIcon.Load(value);
				}
			}
		}

		private string BannerSprite
		{
			get { return null; }
			set
			{
				var isBanner = !string.IsNullOrEmpty(value);

				// Banner and chest are mutually exclusive: an empty banner name shows the chest
				// instead.
				_banner.gameObject.SetActive(isBanner);
				_chestObject.SetActive(!isBanner);

				if (isBanner)
				{
					_banner.SetLoadableSprite(value);
				}
			}
		}

		private void OnClicked()
		{
			ViewModel.ScrollToUser();
		}

		protected override void Start()
		{
			base.Start();

			// Clicks are wired in Start; they only reach the view model while the button is
			// enabled by IsActive.
			_button.onClick.AddListener(OnClicked);
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => IsActive, vm => vm.IsActive);
			Bind(() => PlaceText, vm => vm.PlaceText);
			Bind(() => IsCollected, vm => vm.IsCollected);
			Bind(() => StatueIcon, vm => vm.StatueIcon);
			Bind(() => BannerSprite, vm => vm.BannerSprite);
		}

		protected override void OnDispose()
		{
			_statueIcon.Dispose();
			base.OnDispose();
		}
	}

	public class CompetitionSummaryProgressItemViewModel : CompetitionDependentViewModel
	{
		private lanvetor.rambo.defData.CompetitionRewardDef _def;

		public CompetitionSummaryProgressItemViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public bool IsActive
		{
			get { return _def != null && MathExtensions.InRange(Model.Place, _def.minPlace, _def.maxPlace); }
		}

		public string PlaceText
		{
			get
			{
				// Places are zero-based in the definition: minPlace 4 and maxPlace 9 give
				// Range.ToText(5, 10).
				var placeText = Range.ToText(_def.minPlace + 1, _def.maxPlace + 1);
				return (string)"competition_summary_progress_item_places".Localize(placeText);
			}
		}

		public bool IsCollected
		{
			// Collection is stamped only on the active tier, the one holding the player's place.
			get { return IsActive && Model.IsRewardCollected; }
		}

		public string StatueIcon
		{
			// A banner takes priority, so the statue icon is looked up only when the tier has a
			// statue and no banner.
			get { return _def != null && _def.banner == null && _def.statue != null ? Logic.Defs.mapItems[_def.statue].icon : string.Empty; }
		}

		public string BannerSprite
		{
			// An empty string means no banner, which the view turns into the chest fallback.
			get { return _def != null && _def.banner != null ? _def.banner : string.Empty; }
		}

		private void OnOpponentsRefreshed(EventOpponentsRefreshed eventParameters)
		{
			// Refreshes for other events are ignored.
			if (Model.EventId != eventParameters.EventId)
			{
				return;
			}

			PropertyChanged(() => IsActive);
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			// Releasing the dispatcher drops the subscription made in OnContainerSet.
			Use<IEventDispatcher>().Release(this);
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			Use<IEventDispatcher>().Subscribe<EventOpponentsRefreshed>(this, OnOpponentsRefreshed);
		}

		public void SetRewardDef(lanvetor.rambo.defData.CompetitionRewardDef def)
		{
			_def = def;
			// Every property is re-raised because all of them are derived from the definition.
			AllPropertiesChanged();
		}

		public void ScrollToUser()
		{
			// The event carries the competition id and the player's id, so the list can locate the
			// player's entry.
			Use<IEventDispatcher>().Dispatch(new CompetitionScrollToUser(Model.Id, DataCenter.PlayerModel.PlayerId));
		}
	}
}
