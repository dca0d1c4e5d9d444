/*
 * Shared base for leaderboard row views shown inside a carousel. PrepareBindings pairs each
 * private view property with the matching view model property, and each setter writes straight
 * into its UI element; several setters turn a key string into a sprite or color through the
 * serialized maps. Init hands the row data to the view model and keeps it in Data for the
 * carousel. Avatar loading goes through one SpriteLoader at a time, disposed when replaced and
 * when the view is disposed.
 */
using System.Linq.Expressions;
using Rambo.NpcChain.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
	public abstract class NpcChainTopPointsElementViewBase<TViewModel>
		: GuiView<TViewModel>, ICarouselItem<NpcChainTopPointsElementData>
		where TViewModel : NpcChainTopPointsElementViewModelBase
	{
		public RectTransform Rect => transform as RectTransform;

		public NpcChainTopPointsElementData Data { get; private set; }

		[SerializeField]
		private Image _placeIcon;

		[SerializeField]
		private Text _placeValue;

		[SerializeField]
		private Image _placeChangedIcon;

		[SerializeField]
		private Text _placeChangedValue;

		[SerializeField]
		private Image _playerImage;

		[SerializeField]
		private Text _playerName;

		[SerializeField]
		private Text _playerLevel;

		[SerializeField]
		private Text _progressValue;

		[SerializeField]
		private Text _pointsValue;

		[SerializeField]
		private Sprite _defaultAvatar;

		[SerializeField]
		private Image _backgroundImage;

		[SerializeField]
		private SpritesMap _spritesMap;

		[SerializeField]
		private ColorsMap _colorsMap;

		/// <summary>
		/// Keys last applied to the sprite and color maps; the getters return these keys rather
		/// than reading the UI back.
		/// </summary>
		private string _avatarBackgroundColor;
		private string _playerAvatarUrl;
		private string _placeChangedIconName;
		private string _placeChangedColor;
		private string _placeBackgroundSprite;

		private string AvatarBackgroundColor
		{
			get => _avatarBackgroundColor;
			set
			{
				_avatarBackgroundColor = value;
				_backgroundImage.color = _colorsMap[value];
			}
		}

		private string PlayerAvatarUrl
		{
			get => _playerAvatarUrl;
			set
			{
				_playerAvatarUrl = value;
				LoadAvatar(value);
			}
		}

		private string PlayerLevel
		{
			get => _playerLevel.text;
			set => _playerLevel.text = value;
		}

		private string PlayerName
		{
			get => _playerName.text;
			set => _playerName.text = value;
		}

		private string PlaceChangedIcon
		{
			get => _placeChangedIconName;
			set
			{
				_placeChangedIconName = value;
				_placeChangedIcon.sprite = _spritesMap[value];
			}
		}

		private string PlaceChangedColor
		{
			get => _placeChangedColor;
			set
			{
				_placeChangedColor = value;
				_placeChangedValue.color = _colorsMap[value];
			}
		}

		private string PlaceChangedText
		{
			get => _placeChangedValue.text;
			set => _placeChangedValue.text = value;
		}

		private string PlaceBackgroundSprite
		{
			get => _placeBackgroundSprite;
			set
			{
				_placeBackgroundSprite = value;
				_placeIcon.sprite = _spritesMap[value];
			}
		}

		private bool IsPlaceChanged
		{
			get => _placeChangedValue.gameObject.activeSelf;
			// Hiding the change label's game object is how a zero placement change is shown; the
			// icon stays as PlaceChangedIcon set it.
			set => _placeChangedValue.gameObject.SetActive(value);
		}

		private string PlaceText
		{
			get => _placeValue.text;
			set => _placeValue.text = value;
		}

		public string PointsText
		{
			get => _pointsValue.text;
			set => _pointsValue.text = value;
		}

		public string ProgressText
		{
			get => _progressValue.text;
			set => _progressValue.text = value;
		}

		private SpriteLoader _iconLoader;

		/// <summary>
		/// Does nothing when no loader is active, and clears the field so a second call is
		/// harmless.
		/// </summary>
		private void DisposeIconLoader()
		{
			if (_iconLoader == null)
				return;

			_iconLoader.Dispose();
			_iconLoader = null;
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => PlayerName, (TViewModel vm) => vm.PlayerName);
			Bind(() => PlayerLevel, (TViewModel vm) => vm.PlayerLevel);
			Bind(() => PlayerAvatarUrl, (TViewModel vm) => vm.PlayerAvatarUrl);
			Bind(() => AvatarBackgroundColor, (TViewModel vm) => vm.AvatarBackgroundColor);
			Bind(() => IsPlaceChanged, (TViewModel vm) => vm.IsPlaceChanged);
			Bind(() => PlaceText, (TViewModel vm) => vm.PlaceText);
			Bind(() => PlaceBackgroundSprite, (TViewModel vm) => vm.PlaceBackgroundSprite);
			Bind(() => PlaceChangedText, (TViewModel vm) => vm.PlaceChangedText);
			Bind(() => PlaceChangedColor, (TViewModel vm) => vm.PlaceChangedColor);
			Bind(() => PlaceChangedIcon, (TViewModel vm) => vm.PlaceChangedIcon);
			Bind(() => ProgressText, (TViewModel vm) => vm.ProgressText);
			Bind(() => PointsText, (TViewModel vm) => vm.PointsText);
		}

		public void Init(NpcChainTopPointsElementData data)
		{
			// The view model gets the data first, so its properties are refreshed before Data is
			// exposed to the carousel.
			ViewModel.SetData(data);
			Data = data;
		}

		private void LoadAvatar(string url)
		{
			DisposeIconLoader();

			// The default avatar is shown at once, so a null or empty URL, or a load still in
			// progress, leaves the placeholder rather than a stale image.
			_playerImage.gameObject.SetActive(true);
			_playerImage.sprite = _defaultAvatar;

			if (string.IsNullOrEmpty(url))
				return;

			// The loader is kept so the next URL or OnDispose can dispose it.
			_iconLoader = SpriteLoader.Create(_playerImage, url);
			_iconLoader.Load();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			DisposeIconLoader();
		}

		/// <summary>
		/// Carousel hook with nothing to reset; bound values are replaced on the next Init.
		/// </summary>
		public void Clear()
		{
		}

		/// <summary>
		/// Explicit implementation routes the carousel's Close to the view's own Close.
		/// </summary>
		void ICarouselItem<NpcChainTopPointsElementData>.Close()
		{
			Close();
		}
	}
}
