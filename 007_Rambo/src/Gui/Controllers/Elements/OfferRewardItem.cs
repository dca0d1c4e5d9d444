/*
 * Fills one reward row of an offer with a hero, builder, chest or boost consumable, in either a
 * detailed or a short layout. Each Init* method picks the title and description, using the given
 * locale keys when they are not null and the def's own text otherwise. It then calls Init, which
 * writes the text, sets the row height and shows exactly one of the two layouts. Hero and builder
 * rows are always detailed. Chests and consumables pass their detailed flag on to the icon and
 * count helpers, so everything lands in the same layout. A hero row keeps its def id so
 * OnHeroClicked can report it through HeroClicked.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Extension;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class OfferRewardItem : MonoBehaviour
    {
        /// <summary>
        /// _detailed and _short are the two alternative layouts; Init activates one and deactivates
        /// the other.
        /// </summary>
        [SerializeField] private GameObject _detailed;
        [SerializeField] private GameObject _short;
        [SerializeField] private LayoutElement _layout;

        [SerializeField] private Image _builderIcon;
        [SerializeField] private Image _heroIcon;
        [SerializeField] private SpecialButton _heroButton;
        [SerializeField] private Image _rarityIcon;
        [SerializeField] private HeroStarsProgressBar _heroStars;

        [SerializeField] private Image _detailedIcon;
        [SerializeField] private Image _shortIcon;
        [SerializeField] private Text _detailedTitle;
        [SerializeField] private Text _detailedDesc;
        [SerializeField] private Text _stackableDesc;
        [SerializeField] private Image _detailedDescBack;
        [SerializeField] private Image _stackableDescBack;
        [SerializeField] private Text _shortDesc;
        [SerializeField] private Text _textCountShort;
        [SerializeField] private Text _textCountDetailed;

        /// <summary>
        /// Sprites for the skill description backgrounds, looked up by hero skill type.
        /// </summary>
        [SerializeField] private SpritesMap _heroSkillBack;
        
        private IResource<Sprite> _iconResource;
        /// <summary>
        /// Set by InitHero and sent with HeroClicked; it stays null for rows that are not hero
        /// rows.
        /// </summary>
        private string _heroDefId;

        public event Action<string> HeroClicked;

        /// <summary>
        /// Always uses the detailed layout. The star bar and the skill description both take the
        /// boost's fusion counter, so a null boost shows zero fusions.
        /// </summary>
        public void InitHero(ISharedLogic logic, string heroDefId, HeroBoostData boost, string titleId, string descId)
        {
            _heroDefId = heroDefId;
            var heroDef = logic.Defs.heroes[heroDefId];

            var count = boost?.fusionCounter ?? 0;
            var title = titleId == null ? heroDef.name.Localize().ToUpper() : titleId.Localize();

            var heroSkillDef = logic.Defs.heroSkills[heroDef.skillId];

            // Both description backgrounds get the same sprite, keyed by skill type, so the
            // background matches whichever text block is visible.
            _detailedDescBack.sprite = _heroSkillBack[heroSkillDef.type];
            _stackableDescBack.sprite = _heroSkillBack[heroSkillDef.type];

            var desc = descId == null ? heroDef.skillId.GetSkillDescription(count, false, logic, true, null) : descId.Localize();
            _stackableDescBack.gameObject.SetActive(true);
            Init(true, title, desc);
            // Written after Init, so the stackable text block enabled above holds the skill's
            // additional description.
            _stackableDesc.text = heroSkillDef.additionalDesc.Localize();

            // Enables the hero sub-panel inside the detailed layout, which is looked up by its
            // child name "Hero".
            _detailed.transform.Find("Hero").gameObject.SetActive(true);
            _heroStars.Init(count, TextAnchor.UpperRight, new Vector2(16f, 16f));
            _heroIcon.SetLoadableSprite(heroDef.smallIcon);
        }
        
        public void LockHeroButton()
        {
            _heroButton.interactable = false;
        }
        
        public void UnlockHeroButton()
        {
            _heroButton.interactable = true;
        }

        /// <summary>
        /// Raises HeroClicked with the def id stored by InitHero; nothing happens when no handler
        /// is attached.
        /// </summary>
        public void OnHeroClicked()
        {
            HeroClicked?.Invoke(_heroDefId);
        }

        /// <summary>
        /// Falls back to the novice pack builder strings when no keys are given. The row is always
        /// detailed and hides the stackable description.
        /// </summary>
        public void InitBuilder(string titleId, string descId)
        {
            var title = titleId == null ? "novice_pack_builder_name".Localize().ToUpper() : titleId.Localize();
            var desc = descId == null ? "novice_pack_builder_desc".Localize() : descId.Localize();

            _builderIcon.SetLoadableSprite("builder_icon");
            Init(true, title, desc);
            _stackableDescBack.gameObject.SetActive(false);
            _detailed.transform.Find("Builder").gameObject.SetActive(true);
        }

        /// <summary>
        /// A chest may use either layout; the flag is passed on so that text, icon and count all go
        /// into the same layout.
        /// </summary>
        public void InitChest(ChestDef chest, int count, bool detailed, string titleId, string descId)
        {
            string title = titleId == null ? chest.name.Localize() : titleId.Localize();
            string desc = descId == null ? chest.desc.Localize() : descId.Localize();

            _stackableDescBack.gameObject.SetActive(false);
            Init(detailed, title, desc);
            InitIcon(detailed, chest.icon);
            SetCount(detailed, count);
        }

        public void InitBoostConsumable(HeroBoostConsumableDef mat, int count, bool detailed, string titleId, string descId)
        {
            string title = titleId == null ? mat.name.Localize() : titleId.Localize();
            // With no desc key, a consumable that has an exp value gets the boost offer text
            // formatted with that value; otherwise it gets its own description.
            string desc = descId == null ? (mat.exp.HasValue ? "boosthero_offerDesc".Localize(mat.exp.Value) : mat.desc.Localize()) : descId.Localize();

            _stackableDescBack.gameObject.SetActive(false);
            Init(detailed, title, desc);
            InitIcon(detailed, mat.icon);
            SetCount(detailed, count);
        }

        /// <summary>
        /// The title is written only for the detailed layout, since the short one has just a
        /// description. Height is pinned to 157 for detailed and 100 for short by setting both the
        /// preferred and the minimum height.
        /// </summary>
        public void Init(bool detailed, string titleText, string descText)
        {
            if (detailed)
                SetText(_detailedTitle, titleText);
            SetText(detailed ? _detailedDesc : _shortDesc, descText);

            _layout.preferredHeight = _layout.minHeight = detailed ? 157 : 100;
            _detailed.SetActive(detailed);
            _short.SetActive(!detailed);
        }

        private void SetText(Text textItem, string text)
        {
            textItem.text = text;
        }

        /// <summary>
        /// Shows a count such as x3 in the active layout's count text. A count of zero or less
        /// hides that text, so a chest passed with count 0 shows no counter.
        /// </summary>
        private void SetCount(bool detailed, int count)
        {
            var countText = detailed ? _textCountDetailed : _textCountShort;
            if (count > 0)
            {
                countText.gameObject.SetActive(true);
                countText.text = string.Format("x{0}", count);
            }
            else
            {
                countText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Picks the icon of the active layout and makes it visible once its sprite has loaded.
        /// </summary>
        private void InitIcon(bool detailed, string iconId)
        {
            DisposeIconResource();
            var icon = detailed ? _detailedIcon : _shortIcon;
            icon.SetLoadableSprite(iconId)
                .Then(_ =>
                {
                    // The row may be destroyed before loading completes; Unity's overloaded null
                    // check is true for destroyed objects, so the callback skips them.
                    if (icon != null)
                        icon.gameObject.SetActive(true);
                });
        }

        private void DisposeIconResource()
        {
            if (_iconResource != null)
            {
                _iconResource.Dispose();
                _iconResource = null;
            }
        }

        /// <summary>
        /// Drops subscribers so their handlers are no longer referenced by this destroyed row.
        /// </summary>
        private void OnDestroy()
        {
            HeroClicked = null;
            DisposeIconResource();
        }
    }
}
