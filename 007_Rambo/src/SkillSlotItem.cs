/*
 * Draws a skill slot directly from arguments rather than through view-model bindings. SetLayout
 * works out one of three states from the skill type and the star count. It then resets the stars,
 * arrows and counter before setting the sprite, the text and the colours for that state. It can be
 * called again on the same object, since every optional element is hidden first. Callers pass a
 * zero-based level and a maximum level for the counter, and a star count that applies only to
 * locked slots.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Tooltips;

public class SkillSlotItem : MonoBehaviour
{
    [SerializeField] private SpritesMap                 _spritesData;
    [SerializeField] private ColorsMap                  _colorsMap;
    [SerializeField] private GameObject                 _starsContainer;
    [SerializeField] private Image                      _counterBack;
    [SerializeField] private Image                      _downArrow;
    [SerializeField] private Image                      _superiorArrow;
    [SerializeField] private GameObject                 _superiorKnifes;
    [SerializeField] private AnimatedHeroStars          _stars;
    [SerializeField] private int                        _defaultHeight;
    [SerializeField] private int                        _maxHeight;
    [SerializeField] private Text                       _text;
    [SerializeField] private Text                       _counterValue;
    [SerializeField] private BoostHeroDialogProgressBar _progressBar;
    [SerializeField] private TooltipButton              _tooltipButton;
    [SerializeField] private Image                      _progressBarBg;
    [SerializeField] private Image                      _lockIcon;
    [SerializeField] private Text                       _restrictionText;
    [SerializeField] private Text                       _maximalLevelString;

    /// <summary>
    /// Set only by SetLayout; the other members do not read it.
    /// </summary>
    private State _state;

    /// <summary>
    /// Defaults describe an empty slot: no type and zero stars.
    /// </summary>
    public void SetLayout(string text = "", int level = -1, int maxSlotLevel = -1, string type = "", int starsCount = 0)
    {
        // A type wins over stars: type "fire" with 3 stars is HasSkill, no type with 3 stars is
        // Locked, and no type with 0 stars is Empty.
        this._state = string.IsNullOrEmpty(type) ? (starsCount == 0 ? State.Empty : State.Locked) : State.HasSkill;
        
        // Every optional element is reset before the switch, so a prior call's layout does not
        // leak into this one.
        if (_stars != null)
        {
            _stars.Clear();
        }

        if (_superiorArrow != null)
            _superiorArrow.gameObject.SetActive(false);

        if (_superiorKnifes != null)
            _superiorKnifes.gameObject.SetActive(false);

        if (_downArrow != null)
            _downArrow.gameObject.SetActive(false);
        
        _counterBack.gameObject.SetActive(false);
        
        var arrow = _downArrow;
        
        // Stars appear only for locked slots.
        _starsContainer.SetActive(_state == State.Locked);

        // Default text colour, replaced with the type's colour only for HasSkill.
        _text.color = _colorsMap["default"];

        switch (_state)
        {
            case State.Empty:
                _text.text = text;
                // Background sprite is taken from an Image on this same GameObject.
                GetComponent<Image>().sprite = _spritesData.GetSprite("empty");
                if (arrow != null)
                    arrow.gameObject.SetActive(false);
                break;

            case State.HasSkill:
                _counterBack.gameObject.SetActive(true);
                _counterBack.sprite = _spritesData.GetSprite("simpleCounter");
                // Counter and arrow share the type-plus-"arrow" colour key used by
                // SkillSlotItemView.
                _counterBack.color = _colorsMap.GetColor(type + "arrow");
                _text.text = text;
                // Level is zero-based, so level 0 with max 5 is shown as 1 of 5.
                _counterValue.text = "hero_skill_slot_format".Localize(level + 1, maxSlotLevel);

                _text.color = _colorsMap[type];
                GetComponent<Image>().sprite = _spritesData.GetSprite("normal");
                if (arrow != null)
                {
                    arrow.color = _colorsMap.GetColor(type + "arrow");
                    arrow.gameObject.SetActive(true);
                }
                break;

            case State.Locked:
                // The caller's text is ignored for locked slots and replaced with a localized
                // string.
                _text.text = "skill_slot_locked".Localize();
                GetComponent<Image>().sprite = _spritesData.GetSprite("locked");
                if (arrow != null)
                    arrow.gameObject.SetActive(false);
                // E.g. starsCount 3 draws three centred stars.
                _stars.Init(starsCount, TextAnchor.MiddleCenter);
                break;
        }
    }

    private enum State
    {
        Empty,
        Locked,
        HasSkill
    }
}
