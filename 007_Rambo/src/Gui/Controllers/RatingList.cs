/*
 * Shows a ranked player list in a vertical carousel, along with social-login panels and a Facebook
 * invite button. Awake maps the Google, GameCenter and Apple panels to their platforms and routes
 * every button click through OnButtonClicked. OnButtonClicked looks up the platform's action in
 * the dictionary handed to Init. Init stores the services, refreshes the panels and the Facebook
 * button, and empties the scroller. InitRatingList then builds a carousel that calls back into
 * Create for each row, and every row made there is kept in _frames so Dispose can dispose it.
 */
using Assets.Rambo.Gui.Controllers;
using Assets.Scripts.Rambo.Social;
using Elravan.Log;
using Elravan.Social;
using Rambo.Auth;
using Rambo.Gui;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Social.SocialButtonClickHandlers;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IAuthManager = Elravan.Auth.IAuthManager;
using ISocialManager = Elravan.Social.ISocialManager;

namespace Rambo.Gui.Controllers
{
  public class RatingList : UnityEngine.MonoBehaviour, IDisposable, ICarouselFactory<TopPlayerGameData>
  {
    [SerializeField]
    private Assets.Rambo.Gui.Controllers.TopPlayerFrame _playerFramePrefab;
    [SerializeField]
    public RectTransform _connectedBlock;
    [SerializeField]
    public RectTransform _disconnectedBlock;
    [SerializeField]
    public RectTransform _friendsContent;
    [SerializeField]
    public FacebookButton _facebookButton;
    [SerializeField]
    public Text _disconnectedFacebookText;
    [Header("Social buttons")]
    [SerializeField]
    private SocialButton _gcPanel;
    [SerializeField]
    private SocialButton _ggsPanel;
    [SerializeField]
    private SocialButton _applePanel;
    [SerializeField, Space]
    private CarouselVerticalScroller _scroller;

    /// <summary>
    /// Maps each platform to the action run when its button is clicked. A platform missing here has
    /// its panel hidden, and clicks on its button do nothing.
    /// </summary>
    private Dictionary<SocialPlatform, System.Action> _socialPlatforms;
    private ISharedLogic _sharedLogic;
    private IGuiManager _guiManager;
    private IAuthManager _authManager;
    private ISocialManager _socialManager;
    /// <summary>
    /// Copied into each frame only when Create builds it, so a new value affects only rows created
    /// after it is set.
    /// </summary>
    private bool _showRatingChanges;
    /// <summary>
    /// Created here so Create and Dispose have a list even before Init; Init swaps in a fresh one.
    /// </summary>
    private List<Assets.Rambo.Gui.Controllers.TopPlayerFrame> _frames = new List<Assets.Rambo.Gui.Controllers.TopPlayerFrame>();

    private Carousel<TopPlayerGameData> _carousel;

    private Dictionary<SocialPlatform, SocialButton> _socialPanelsMap;

    /// <summary>
    /// Used by the carousel as its row factory. Each frame is shown under the given parent, gets
    /// the current rating-change flag, and is recorded for later disposal.
    /// </summary>
    public ICarouselItem<TopPlayerGameData> Create( RectTransform parent )
    {
      Assets.Rambo.Gui.Controllers.TopPlayerFrame frame = _guiManager.ShowComponent<Assets.Rambo.Gui.Controllers.TopPlayerFrame>(parent);
      frame.ShowRatingChange = _showRatingChanges;
      _frames.Add( frame );

      return frame;
    }

    public void Init( ISharedLogic logic,
      IAuthManager authManager,
      IGuiManager guiManager,
      ISocialManager socialManager,
      Dictionary<SocialPlatform, System.Action> platforms )
    {
      _frames = new List<Assets.Rambo.Gui.Controllers.TopPlayerFrame>();

      _sharedLogic = logic;
      _authManager = authManager;
      _guiManager = guiManager;
      _socialManager = socialManager;
      _socialPlatforms = platforms;

      // Runs after the services and platform map are stored, because the panel refresh and the
      // Facebook invite handler both read them.
      InitSocialButtons();

      // Leftover rows from an earlier session are cleared so the list starts empty until
      // InitRatingList is called; the carousel that held them goes with them.
      _scroller.Clear();
      _carousel = null;
    }

    private void Awake()
    {
      _socialPanelsMap = new Dictionary<SocialPlatform, SocialButton>()
      {
        { SocialPlatform.Google, _ggsPanel },
        { SocialPlatform.GameCenter, _gcPanel },
        { SocialPlatform.Apple, _applePanel },
      };
      _facebookButton.onClick.AddListener(() => OnButtonClicked(SocialPlatform.Facebook));
      _ggsPanel.SetCallback(() => OnButtonClicked(SocialPlatform.Google));
      _gcPanel.SetCallback(() => OnButtonClicked(SocialPlatform.GameCenter));
      _applePanel.SetCallback(() => OnButtonClicked(SocialPlatform.Apple));

      TryUpdateSocialPanels();
    }

    private void OnButtonClicked(SocialPlatform platform)
    {
      // Platforms with no entry in the map, Facebook included, are ignored.
      if (_socialPlatforms.TryGetValue(platform, out var callback))
      {
        callback.Invoke();
      }
    }

    private void TryUpdateSocialPanels()
    {
      // Awake and Init both call this, in either order, so each map may still be null. If Awake
      // runs first, the platform map is unset, so this logs and returns, and the call from Init
      // does the real update.
      if (_socialPanelsMap == null)
      {
        Tracer.Log("_socialButtonsMap not defined yet", Elravan.Log.TagType.GUI);
        return;
      }

      if (_socialPlatforms == null)
      {
        Tracer.Log("_currentSocialPlatforms not defined yet", Elravan.Log.TagType.GUI);
        return;
      }

      foreach (var pair in _socialPanelsMap)
      {
        // A panel is shown only when its platform is offered and the user is not logged in there.
        // For example, Google present in the map but already logged in gives a hidden Google
        // panel.
        bool visible = _socialPlatforms.ContainsKey(pair.Key) && !_socialManager.IsLoggedIn(pair.Key);
        pair.Value.gameObject.SetActive(visible);
        if (visible)
        {
          pair.Value.Initialize(pair.Key);
          pair.Value.SetStatus(SocialPlatformDataProvider.GetSocialPlatformReasonLabel(pair.Key));
        }
      }
    }

    private void InitSocialButtons()
    {
      TryUpdateSocialPanels();

      // The button is disposed before InitInvite so that each Init sets it up with the services
      // just stored.
      _facebookButton.Dispose();
      _facebookButton.InitInvite(_sharedLogic, new FacebookInviteHandler(_sharedLogic, _authManager, _guiManager));
      _disconnectedFacebookText.text = SocialPlatformDataProvider.GetSocialPlatformReasonLabel(SocialPlatform.Facebook);
    }

    /// <summary>
    /// Releases the rows, the carousel and the Facebook button, then drops the service references.
    /// _socialManager and the panel map stay set.
    /// </summary>
    public void Dispose()
    {
      if (_frames != null)
      {
        DisposeFrameElements();
        _frames.Clear();
      }

      if ( _carousel != null )
      {
        _carousel.Clear();
      }

      _facebookButton.Dispose();

      _sharedLogic = null;
      _authManager = null;
      _guiManager = null;
      _socialPlatforms = null;
    }

    public void DisposeFrameElements()
    {
      foreach ( Assets.Rambo.Gui.Controllers.TopPlayerFrame ratingView in _frames )
      {
        ratingView.Dispose();
      }
    }

    /// <summary>
    /// A null list returns early and leaves the current rows in place. Ranks follow list order:
    /// ratingData[0] gets rank 1 and ratingData[2] gets rank 3.
    /// </summary>
    public void InitRatingList(List<PlayerGameData> ratingData, bool showRatingChanges = false)
    {
      if ( ratingData == null )
      {
        return;
      }

      _scroller.Clear();
      List<TopPlayerGameData> scrollerData = new List<TopPlayerGameData>();

      for ( int i = 0; i < ratingData.Count; ++i )
      {
        scrollerData.Add( new TopPlayerGameData( ratingData[ i ], i + 1 ) );
      }

      // Set before the carousel is built, since rows read the flag only when Create makes them.
      _showRatingChanges = showRatingChanges;
      _carousel = new Carousel<TopPlayerGameData>( _scroller, this );
      _carousel.Init(scrollerData);
      _carousel.ResetScroller();
    }

    /// <summary>
    /// Exactly one of the two blocks is active at a time.
    /// </summary>
    public void SetConnected(bool connected)
    {
      _connectedBlock.gameObject.SetActive(connected);
      _disconnectedBlock.gameObject.SetActive(!connected);
    }
  }
}
