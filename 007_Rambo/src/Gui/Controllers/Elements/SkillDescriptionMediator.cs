using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Extension;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// A skill shown beside the hero card when a chest gives a talent or a rare skill: the icon of
    /// its kind (attack, defense, clan, trainer) and its level; with the text on, also what the
    /// skill does at that level, as a skill slot's skill.
    /// </summary>
    public class SkillDescriptionMediator : MonoBehaviour
    {
        [SerializeField] private Image _typeIcon;
        [SerializeField] private SpritesMap _typeIcons;
        [SerializeField] private Text _level;
        [SerializeField] private Text _description;

        public void Init(ISharedLogic logic, string skillId, int level, bool isShowText = false)
        {
            var def = logic.Defs.heroSkills[skillId];
            _typeIcon.sprite = _typeIcons.GetSprite(def.type);
            _level.text = "formated_level".Localize(level + 1);

            _description.gameObject.SetActive(isShowText);
            if (isShowText)
            {
                _description.text = skillId.GetSkillDescription(level, true, logic);
            }
        }
    }
}
