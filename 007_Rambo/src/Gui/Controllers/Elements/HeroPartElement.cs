/*
 * HeroPartElement shows a carousel entry for a hero whose parts are being collected: it loads the
 * icon named in DefData, desaturates the portrait and shows the collected count against the
 * definition's part count. SetEnvironment must be called before Init, because Init indexes the
 * stored defs. Its click handlers raise events carrying the def id. HeroPartIcon loads a sprite by
 * name and shows a count, and both classes release their sprite loader when destroyed.
 */
namespace Rambo.Gui.Controllers.Elements
{
  using Extension;
  using Elravan.Common.Resources;
  using Elravan.Locale;
  using Elravan.Resources;
  using Rambo.Gui.Data.Heroes;
  using Rambo.Services.ModelServices;
  using Rambo.Utils.GuiEffect;
  using SharedLogic;
  using lanvetor.rambo.defData;
  using System;
  using UnityEngine;
  using UnityEngine.UI;

  public class HeroPartElement : MarketElementBase, ICarouselItem<HeroPartData>
  {
    [SerializeField]
    private Image _heroImage;
    [SerializeField]
    private Text _hintText;

    [SerializeField]
    private Text _levelText;
    [SerializeField]
    private GameObject _lockedTopContainer;
    [SerializeField]
    private Text _lockedCollectText;
    [SerializeField]
    private GameObject _unlockedTopContainer;
    [SerializeField]
    private Text _unlockedCollectText;

    [SerializeField]
    private GameObject _detailsContainer;
    [SerializeField]
    private Text _detailsHealthText;
    [SerializeField]
    private Text _detailsDamageText;

    [SerializeField]
    private Image _heroStatusIcon;

    [SerializeField]
    private Transform _fuseStarsContainer;
    [SerializeField]
    private GameObject _fuseStarPrefab;

    [SerializeField]
    private SpritesMap _spritesMap;

    public event Action<string> Clicked;
    public event Action<string> InfoClicked;

    public HeroPartData Data { get; private set; }
    public RectTransform Rect
    {
      get { return (RectTransform)transform; }
    }

    private IResource<Sprite> _heroImageLoader;
    private string _defId;

    private DefData _defs;

    public void SetEnvironment(DefData defs)
    {
      _defs = defs;
    }

    public void Clear()
    {
    }

    public void Close()
    {
    }

    /// <summary>
    /// Every entry is set to the locked layout: stars, unlocked header, details and status icon are
    /// hidden.
    /// </summary>
    public void Init(HeroPartData data)
    {
      Data = data;

      _defId = Data.DefId;

      var def = _defs.heroes[_defId];

      _heroImageLoader = ResourceStorage.Instance.Get<Sprite>(def.icon);
      _heroImageLoader.GetAsset(sprite => { _heroImage.sprite = sprite; });
      _hintText.text = "heropart_open_hint".Localize();

      _fuseStarsContainer.gameObject.SetActive(false);

      _lockedTopContainer.SetActive(true);
      _unlockedTopContainer.SetActive(false);
      _detailsContainer.SetActive(false);

      _heroStatusIcon.gameObject.SetActive(false);

      GuiEffect.Desaturate(_heroImage.gameObject, this);
      // The collected count and the definition's part count are passed as format arguments, e.g. 3
      // and 10.
      _lockedCollectText.text = "heropart_collected".Localize(Data.Count, def.partCount);
    }

    public void InfoButtonClick()
    {
      if(InfoClicked != null)
      {
        InfoClicked(_defId);
      }
    }

    public void OnClicked()
    {
      if (Clicked != null)
        Clicked(_defId);
    }

    /// <summary>
    /// Releases the sprite request so the loaded asset can be freed.
    /// </summary>
    private void OnDestroy()
    {
      if (_heroImageLoader != null)
      {
        _heroImageLoader.Dispose();
        _heroImageLoader = null;
      }

      Clicked = null;
    }
  }

  public class HeroPartIcon : MonoBehaviour
  {
    [SerializeField]
    private Image _heroImage;
    [SerializeField]
    private Text _count;

    private IResource<Sprite> _loader;

    /// <summary>
    /// A null count shows "?", e.g. 5 shows "5".
    /// </summary>
    public void SetIcon(string name, int? count)
    {
      _loader = ResourceStorage.Instance.Get<Sprite>(name);
      _loader.GetAsset((sprite) => {_heroImage.sprite = sprite; });

      _count.text = count.HasValue ? count.ToString() : "?";
    }

    private void OnDestroy()
    {
      if(_loader != null)
      {
        _loader.Dispose();
        _loader = null;
      }
    }
  }
}
