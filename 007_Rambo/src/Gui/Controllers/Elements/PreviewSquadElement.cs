/*
 * Shows one squad's preview: a hero icon, a unit icon with a "×count" label or an empty-units
 * text, a hero cooldown marker, an optional health bar and an inner-groups marker. Init first
 * decides whether any units are chosen and then draws the count through SetUnitsCount. That order
 * matters because SetEmptyField and SetCountField read the flag to choose between the count label
 * and the empty text. Subclasses may override SetUnitsCount and OnDestroy. OnClicked only forwards
 * to Clicked subscribers.
 */
using System;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PreviewSquadElement : MonoBehaviour
    {
        [SerializeField] private Image _heroIcon;
        [SerializeField] private Image _unitIcon;
        [SerializeField] protected Text _coundField;
        [SerializeField] protected Text _emptyUnitsText;
        [SerializeField] private GameObject _heroCooldownObject;
        [SerializeField] private Image _healthBar;
        [SerializeField] private GameObject innerItemViewParent;

        /// <summary>
        /// True when no unit icon id is given, or in the carrier game state when the count is zero;
        /// SetEmptyField and SetCountField read it to pick which text to show.
        /// </summary>
        private bool _noChoosenUnits;
        private bool _heroAvailable = true;

        public event Action Clicked;

        /// <summary>
        /// The setter does nothing when the value is unchanged, so the desaturate effect is toggled
        /// only on real changes. The field starts true, so a first Init with the hero available
        /// applies no effect.
        /// </summary>
        private bool HeroAvailable
        {
            set
            {
                if (_heroAvailable == value)
                    return;
                _heroAvailable = value;
                GuiEffect.DesaturateEnable(!_heroAvailable, _heroIcon.gameObject, this, true);
            }
            get { return _heroAvailable; }
        }

        public void Init(string heroIconId, string unitIconId, int count, bool heroOnCooldown, bool hasInnerGroups,
            float heroHealth = -1)
        {
            _noChoosenUnits = unitIconId == null || unitIconId == string.Empty;

            // In the carrier state a squad with zero units counts as empty even when it has a unit
            // icon.
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
                _noChoosenUnits |= count == 0;

            SetUnitsCount(count);

            if (_noChoosenUnits)
            {
                _unitIcon.gameObject.SetActive(false);
            }
            else
            {
                if (unitIconId != null)
                    _unitIcon.SetLoadableSprite(unitIconId).Then(sprite =>
                    {
                        _unitIcon.gameObject.SetActive(true);
                        _unitIcon.SetNativeSize();
                    });
            }

            if (heroIconId != null)
                _heroIcon.SetLoadableSprite(heroIconId).Then(sprite => { _heroIcon.SetNativeSize(); });

            HeroAvailable = !heroOnCooldown;

            if (_heroCooldownObject != null)
                _heroCooldownObject.SetActive(heroOnCooldown);
            if (_healthBar != null)
            {
                // The default heroHealth of -1 hides the bar's parent. Any larger value shows it,
                // e.g. 0.5 gives a half-filled bar.
                _healthBar.transform.parent.gameObject.SetActive(heroHealth > -1);
                _healthBar.fillAmount = heroHealth;
            }

            if (innerItemViewParent != null)
            {
                innerItemViewParent.SetActive(hasInnerGroups);
            }
        }

        protected virtual void SetUnitsCount(int count)
        {
            SetEmptyField();
            SetCountField(count);
        }

        protected void SetEmptyField()
        {
            _emptyUnitsText.gameObject.SetActive(_noChoosenUnits);
        }

        protected void SetCountField(int count)
        {
            _coundField.gameObject.SetActive(!_noChoosenUnits);
            _coundField.text = '×' + count.ToString();
        }

        public void OnClicked()
        {
            Clicked?.Invoke();
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
