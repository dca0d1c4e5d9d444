/*
 * Renders one invite reward preview: a description text plus at most one of three panels, for a
 * chest, a hero or a currency amount. Init restores the title and content sprites and the glow
 * material, hides all three panels, and turns on the panel for the first reward kind present,
 * checked in the order chest, hero, currency. OnClicked plays a resource grab effect on the top
 * canvas for currency rewards, starting at the currency text's position.
 */
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Fx;
using Rambo.Gui.Canvases;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Common;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
    public class InviteRewardTaskItem : MonoBehaviour
    {
        #region Serialized fields

        [SerializeField] private Text _text;

        [SerializeField] private GameObject _real;
        [SerializeField] private GameObject _chest;
        [SerializeField] private GameObject _hero;

        [SerializeField] private Text _realText;
        [SerializeField] private Image _chestImage;

        [SerializeField] private Image _heroImage;
        [SerializeField] private HeroStarsProgressBar _heroStars;
        [SerializeField] private Text _heroLevel;

        [SerializeField] private Image _title;
        [SerializeField] private Image _content;
        [SerializeField] private Sprite _titleSprite;
        [SerializeField] private Sprite _contentSprite;

        [SerializeField] private Material _glowMaterial;

        [SerializeField] private GameObject _grabResourceEffectPrefab;

        #endregion

        private ISharedLogic _logic;
        private InviteRewardDef _reward;

        public void Init(InviteRewardDef reward, ISharedLogic logic, string desc)
        {
            _reward = reward;
            _logic = logic;

            _title.sprite = _titleSprite;
            _content.sprite = _contentSprite;

            // Both images share the same glow material.
            _title.material = _content.material = _glowMaterial;

            _text.text = desc;

            // All panels are hidden first so a reused item drops the panel from an earlier Init; a
            // null reward then leaves only the description visible.
            _real.SetActive(false);
            _chest.SetActive(false);
            _hero.SetActive(false);

            if (reward == null)
                return;

            if (reward.chest != null)
            {
                _chest.SetActive(true);
                var chestDef = _logic.Defs.chests[reward.chest.id];
                var resource = ResourceStorage.Instance.Get<Sprite>(chestDef.icon);
                _chestImage.gameObject.SetActive(false);
                // The load can finish after this object has been destroyed; Unity's null check on
                // the image stops the callback from touching a destroyed component.
                resource.GetAsset(s =>
                {
                    if (_chestImage == null)
                        return;
                    _chestImage.gameObject.SetActive(true);
                    _chestImage.sprite = s;
                });
            }
            else if (reward.hero != null)
            {
                _hero.SetActive(true);

                var heroDef = _logic.Defs.heroes[reward.hero.defId];
                var fusion = 0;
                if (reward.hero.boost != null)
                {
                    fusion = reward.hero.boost.fusionCounter ?? 0;
                }
                else
                {
                    fusion = heroDef.boost != null ? heroDef.boost.fusionCounter ?? 0 : 0;
                }
                _heroStars.Init(fusion, TextAnchor.MiddleCenter);

                // The level label appears only when the boost gives an explicit level, and it is
                // shown one-based through "lvl_formatted", so level 4 displays as 5.
                if (reward.hero.boost != null && reward.hero.boost.level.HasValue)
                {
                    _heroLevel.gameObject.SetActive(true);
                    _heroLevel.text = "lvl_formatted".TryGet((reward.hero.boost.level ?? 0) + 1);
                }
                else
                {
                    _heroLevel.gameObject.SetActive(false);
                }

                _heroImage.gameObject.SetActive(false);
                // This preview uses the hero's small icon.
                var heroSpriteResource = ResourceStorage.Instance.Get<Sprite>(heroDef.smallIcon);
                heroSpriteResource.GetAsset(s =>
                {
                    if (_heroImage == null)
                        return;
                    _heroImage.gameObject.SetActive(true);
                    _heroImage.sprite = s;
                });
            }
            else if (reward.real.HasValue)
            {
                _real.SetActive(true);
                _realText.text = reward.real.Value.ToString();
            }
        }

        public void OnClicked()
        {
            // The effect is shown only for currency rewards and only when a prefab is assigned.
            if (_reward != null && _reward.real.HasValue && _grabResourceEffectPrefab != null)
            {
                var t = FindObjectOfType<TopCanvas>();
                var effect = _grabResourceEffectPrefab.InstantiateInParent<GrabResourceGuiEffect>(t.transform);
                // Concatenating the nullable amount yields its value, so a reward of 50 reads
                // "+50".
                effect.Init("real", "+" + _reward.real);
                var realCorners = new Vector3[4];
                // Corner 0 is the text's bottom-left corner; it is converted to viewport
                // coordinates (0 to 1) by the UI camera and then scaled by the canvas size, so
                // viewport (0.5, 0.2) on a 1920x1080 canvas becomes (960, 216).
                _realText.rectTransform.GetWorldCorners(realCorners);
                var realPos = CameraManager.Instance.UiCamera.WorldToViewportPoint(realCorners[0]);
                realPos.Scale(t.CanvasRect.size);
                (effect.transform as RectTransform).anchoredPosition = realPos;
            }
        }
    }
}
