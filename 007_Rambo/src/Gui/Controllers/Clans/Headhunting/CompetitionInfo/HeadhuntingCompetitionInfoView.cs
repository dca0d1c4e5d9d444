/*
 * Shows the headhunting competition panel: the user's clan element on top, rival clans in a
 * vertical carousel, placeholder state objects and a final reward button. View model bindings push
 * the rival list, the competition state and reward availability into setter-driven properties.
 * Drags on the event trigger are split by axis. Horizontal drags move the competition through the
 * view model, scaled by the panel width. Vertical drags go to the rival scroller. OnContainerSet
 * must run first, because it builds the state map and the carousel. Rival updates take effect only
 * while the panel is active, so Show reloads them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Carousel;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public class HeadhuntingCompetitionInfoView : GuiView<HeadhuntingCompetitionInfoViewModel>
	{
		private bool IsShowed => this.gameObject.activeInHierarchy;

		[SerializeField]
		private EventTrigger _eventTrigger;

		[SerializeField]
		private Transform _userClanContainer;

		[SerializeField]
		private CarouselVerticalScroller _enemyClansScroller;

		[Header("State objects")]
		[SerializeField]
		private GameObject _statesContainer;

		[SerializeField]
		private GameObject _commingState;

		[SerializeField]
		private GameObject _noMembersState;

		[SerializeField]
		private GameObject _matchingState;

		[SerializeField]
		private GameObject _loadingState;

		[Header("Finish panel")]
		[SerializeField]
		private Button _rewardButton;

		[SerializeField]
		private Image _rewardImage;

		[SerializeField]
		private GameObject _rewardGlowing;

		[SerializeField]
		private Sprite _pedestalSprite;

		[SerializeField]
		private Sprite _cupSprite;

		/// <summary>
		/// Set at drag start from the dominant axis of the first delta; it decides whether the rest
		/// of the gesture moves the competition horizontally or scrolls the rival list.
		/// </summary>
		private bool _horizontalScrolling;
		/// <summary>
		/// Cached in Show; OnDrag divides horizontal pixel deltas by it. For example, a width of
		/// 800 and a delta.x of -200 give Move(0.25).
		/// </summary>
		private float _width;
		private HeadhuntingCompetitionUserElementView _userElement;
		private Carousel<string> _enemyClansCarousel;
		/// <summary>
		/// Filled by InitializeStateObjects, so the CompetitionState setter changes nothing before
		/// OnContainerSet.
		/// </summary>
		private readonly IDictionary<HeadhuntingCompetitionState, GameObject> stateObjects = new Dictionary<HeadhuntingCompetitionState, GameObject>();

		private IEnumerable<string> RivalClans
		{
			get => default(IEnumerable<string>);
			set => ShowEnemyElements(value);
		}

		/// <summary>
		/// The setter activates only the object mapped to the new state and deactivates the rest; a
		/// state with no entry hides them all.
		/// </summary>
		private HeadhuntingCompetitionState CompetitionState
		{
			get => default(HeadhuntingCompetitionState);
			set
			{
				foreach (var item in stateObjects)
				{
					item.Value.SetActive(item.Key == value);
				}
			}
		}

		private bool FinalRewardAvailable
		{
			get => default(bool);
			set
			{
				_rewardGlowing.SetActive(value);
				_rewardImage.sprite = value ? _cupSprite : _pedestalSprite;
			}
		}

		private void InitializeStateObjects()
		{
			// Clearing first keeps Add from throwing on duplicate keys if OnContainerSet runs
			// again.
			stateObjects.Clear();
			stateObjects.Add(HeadhuntingCompetitionState.Comming, _commingState);
			stateObjects.Add(HeadhuntingCompetitionState.NoMembers, _noMembersState);
			stateObjects.Add(HeadhuntingCompetitionState.Matching, _matchingState);
			stateObjects.Add(HeadhuntingCompetitionState.Loading, _loadingState);
		}

		private void AddTriggerListener(EventTriggerType triggerType, System.Action<PointerEventData> handler)
		{
			var entry = new EventTrigger.Entry { eventID = triggerType };
			// EventTrigger passes BaseEventData, and the handler casts it to PointerEventData.
			entry.callback.AddListener(e =>
			{
				handler((PointerEventData)e);
			});
			_eventTrigger.triggers.Add(entry);
		}

		public override void OnContainerSet()
		{
			InitializeStateObjects();
			// The carousel is created here, so ShowEnemyElements and OnDispose depend on
			// OnContainerSet having run.
			var enemyViewFactory = new CarouselViewFactory<string, HeadhuntingCompetitionEnemyElementView>(Use<IGuiManager>());
			_enemyClansCarousel = new Carousel<string>(_enemyClansScroller, enemyViewFactory);

			AddTriggerListener(EventTriggerType.InitializePotentialDrag, OnInitializePotentialDrag);
			AddTriggerListener(EventTriggerType.BeginDrag, OnBeginDrag);
			AddTriggerListener(EventTriggerType.EndDrag, OnEndDrag);
			AddTriggerListener(EventTriggerType.Drag, OnDrag);

			_rewardButton.onClick.AddListener(OnRewardClicked);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			_enemyClansCarousel.Clear();
			_enemyClansCarousel = null;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			Bind(() => RivalClans, vm => vm.RivalClans);
			Bind(() => CompetitionState, vm => vm.CompetitionState);
			Bind(() => FinalRewardAvailable, vm => vm.IsFinalRewardAvailable);
		}

		public void Show()
		{
			if (IsShowed)
			{
				return;
			}
			gameObject.SetActive(true);
			_statesContainer.SetActive(true);
			// The width is read on every show, before any drag can divide by it.
			_width = this.RectTransform().sizeDelta.x;

			ShowUserElement();
			// Rivals are loaded here because binding updates that arrive while the panel is hidden
			// return early.
			ShowEnemyElements(ViewModel.RivalClans);
		}

		public void Hide()
		{
			if (_userElement != null)
				_userElement.Close();
			gameObject.SetActive(false);
		}

		private void ShowUserElement()
		{
			if (_userElement != null)
			{
				return;
			}

			_userElement = Use<IGuiManager>().ShowComponent<HeadhuntingCompetitionUserElementView>(_userClanContainer);
			// Keeps the user clan element ahead of the other children in its container.
			_userElement.transform.SetAsFirstSibling();
		}

		private void ShowEnemyElements(IEnumerable<string> value)
		{
			if (!IsShowed)
			{
				return;
			}

			// The view model returns a lazy query, so it is materialized once for both the update
			// and the count.
			var list = value.ToList();
			_enemyClansCarousel.Update(list);
			_enemyClansCarousel.ResetScroller();

			// Placeholder states show only when there are no rivals to list.
			_statesContainer.SetActive(list.Count <= 0);
		}

		private void OnInitializePotentialDrag(PointerEventData args)
		{
			_enemyClansScroller.OnInitializePotentialDrag(args);
		}

		private void OnBeginDrag(PointerEventData args)
		{
			// For example, a delta of (5, -12) counts as vertical because 5 < 12; a tie also
			// counts as vertical.
			_horizontalScrolling = Mathf.Abs(args.delta.x) > Mathf.Abs(args.delta.y);
			if (_horizontalScrolling)
				return;
			//derive event ability to handle by verticalScroller
			_enemyClansScroller.OnBeginDrag(args);
		}

		private void OnEndDrag(PointerEventData args)
		{
			if (_horizontalScrolling)
				return;
			//derive event ability to handle by verticalScroller
			_enemyClansScroller.OnEndDrag(args);
		}

		private void OnDrag(PointerEventData args)
		{
			if (_horizontalScrolling)
			{
				// Move returns true only when the scroll position actually changed; otherwise the
				// gesture switches to vertical scrolling.
				if (ViewModel.Move(-args.delta.x / _width))
					return;
				_horizontalScrolling = false;
				_enemyClansScroller.OnDrag(args);
			}
			//derive event ability to handle by verticalScroller
			args.scrollDelta = new Vector2(0, -args.delta.y);
			_enemyClansScroller.OnDrag(args);
		}

		private void OnRewardClicked()
		{
			Use<IGuiManager>().ShowDialog<ClanHeadhuntingFinalRewardView>(true, false);
		}
	}
}
