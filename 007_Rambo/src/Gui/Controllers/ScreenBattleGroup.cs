/*
 * Drives one squad button in the battle UI. Init binds it to a squad, loads its icons and clones
 * the pulsing materials; Update then polls the squad every frame to refresh the cooldown fill,
 * spawn storage, unit count and hero health. Clicks go through OnClicked, where a quick second
 * click raises SelectAll and a single click sets Selected, whose setter restyles position, sprites
 * and materials and raises Select on a false-to-true change. Cooldown records a start time and
 * duration that both IsSelectable and the cooldown fill read, and it starts a delayed shake that
 * InitSize will not interrupt. Init must run before Update, which reads the squad without a null
 * check.
 */
using System;
using System.Collections;
using System.Linq;
using Rambo.Gui;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ScreenBattleGroup : MonoBehaviour, ISelectable
    {
        /// <summary>
        /// Seconds allowed between two clicks for them to count as a double click, compared against
        /// Time.time differences in OnClicked.
        /// </summary>
        private const float _doubleClickTime = 0.3f;

        [SerializeField] private RectTransform _curTransform;
        [SerializeField] private Image _actionFrame;
        [SerializeField] private Image _deployFrame;
        [SerializeField] private Image _innerGroupsDeployFrame;
        [SerializeField] private Image _actionImage;
        [SerializeField] private Image _unitImage;
        [SerializeField] private Image _heroImage;
        [SerializeField] private Image _cooldownProgress;
        [SerializeField] private Image _frameImage;
        [SerializeField] private Image _selectionImage;
        [SerializeField] private SpritesMap _frameSprites;
        [SerializeField] private SpritesMap _actionFrameSprites;
        [SerializeField] private SpritesMap _actionImageSprites;
        [SerializeField] private Text _unitsCountText;
        [SerializeField] private int _normalYPos;
        [SerializeField] private int _selectedYPos;
        [SerializeField] private GameObject _heroCooldownObject;
        [SerializeField] private Image _healthBar;
        [SerializeField] private SpecialButton _button;
        [SerializeField] private Material _pulsingMaterial;
        [SerializeField] private Material _desaturateMaterial;
        [SerializeField] private Material _pulsingDesaturateMaterial;
        [SerializeField] private Color _normalColor;
        [SerializeField] private Color _selectedColor;
        [SerializeField] private Color _desaturateColor;
        [SerializeField] private Color _selectedDesaturateColor;
        [SerializeField] private float _pulsingSpeed = 100;

        [SerializeField] private Animator _animator;
        [SerializeField] private AnimationClip _shakeAnimation;

        [SerializeField] private GameObject _spawnGroupParent;
        [SerializeField] private Image _progressBar;

        /// <summary>
        /// Static, so setting it false blocks clicks on every group at once; OnClicked returns
        /// immediately while it is false.
        /// </summary>
        public static bool EnableClick = true;

        private evtedor.battle.Squad _squad;

        /// <summary>
        /// Cleared by Disable and not set back anywhere here; a disabled group is never selectable
        /// and gets the desaturate material.
        /// </summary>
        private bool _enabled = true;
        /// <summary>
        /// Filled in Init, including inactive children; UpdateImages does nothing while this is
        /// null.
        /// </summary>
        private Image[] _allImages;
        /// <summary>
        /// Last seen sum of deadCount and extraDeadUnitsCount; Update refreshes the count text and
        /// death state only when the sum changes.
        /// </summary>
        private int _prevDeadCount;
        /// <summary>
        /// Last leader health written to the bar, so the bar is rewritten only when that health
        /// changes.
        /// </summary>
        private int _prevHeroHealth;
        private bool _selected;
        /// <summary>
        /// Chooses the pulsing material; it is set together with _selected, but FakeSelect leaves
        /// it true after clearing _selected.
        /// </summary>
        private bool _isBlinking;
        /// <summary>
        /// Time of the last single click; it is reset to 0 after a double click so that a third
        /// quick click starts a new pair.
        /// </summary>
        private float _clickTime;
        /// <summary>
        /// Zero until Cooldown is first called, and Update treats zero as no cooldown having
        /// started.
        /// </summary>
        private float _cooldownStart;
        private float _cooldownDuration;
        /// <summary>
        /// Set in Init when the hero starts with no health and never cleared here, so the hero
        /// image stays desaturated.
        /// </summary>
        private bool _heroOnCooldown;

        public event Action<ISelectable> Select;
        public event Action SelectAll;

        public string HeroDef { get { return _squad.hero != null ? _squad.hero.def : null; } }

        public bool IsBlinking
        {
            get { return _isBlinking; }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Captured before assignment so that Select fires only on a false-to-true change,
                // not when re-selecting or deselecting.
                var prevSelected = _selected;
                // Any assignment resets blinking to match the selection, which ends a FakeSelect
                // blink.
                _isBlinking = _selected = value;
                InitSize();
                InitSprites();
                UpdateImages();
                // The action frame shows only for a selected group in "flare" mode, while the
                // deploy frames show in "deploy" mode whether or not the group is selected.
                _actionFrame.gameObject.SetActive(Selected && Action == "flare");
                _deployFrame.gameObject.SetActive(Action == "deploy");
                _innerGroupsDeployFrame.gameObject.SetActive(Action == "deploy");
                if (!prevSelected && _selected && Select != null)
                    Select(this);
            }
        }

        public string Action { get; private set; }

        #region ISelectable

        public int SquadId
        {
            get { return _squad.extId; }
        }

        private void SetUnitsCount(int count)
        {
            // For a count of 12 the label reads "×12".
            _unitsCountText.text = '×' + count.ToString();
        }

        #endregion //ISelectable

        public void Init(evtedor.battle.Squad squad, string unitIcon, string heroIcon)
        {
            _squad = squad;

            // A hero that enters with no health starts on cooldown, which shows the cooldown
            // overlay and desaturates the hero image.
            if (_squad.hero != null && _squad.hero.health <= 0)
            {
                _heroOnCooldown = true;
            }

            _healthBar.fillAmount = (float)_squad.getHeroRelativeHealth();

            _allImages = GetComponentsInChildren<Image>(true);

            SetUnitsCount(_squad.unitsCount);
            // Icons load asynchronously; each image is shown once loading finishes with a sprite
            // and hidden if it finishes without one.
            _unitImage.SetLoadableSprite(unitIcon).Then(_ => OnIconLoaded(_unitImage));
            // Without a hero icon, both hero images keep the state set in the prefab.
            if (heroIcon != null)
            {
                _heroImage.SetLoadableSprite(heroIcon).Then(_ => OnIconLoaded(_heroImage));
                _cooldownProgress.SetLoadableSprite(heroIcon).Then(_ => OnIconLoaded(_cooldownProgress));
            }

            if (_heroOnCooldown)
            {
                _heroCooldownObject.SetActive(true);
            }

            // Each field is replaced through ref by a configured copy, so the colour and speed
            // settings leave the shared material assets unchanged.
            InitializePulsingMaterial(ref _pulsingMaterial, _normalColor, _selectedColor, _pulsingSpeed);
            InitializePulsingMaterial(ref _pulsingDesaturateMaterial, _desaturateColor, _selectedDesaturateColor, _pulsingSpeed);

            _spawnGroupParent.SetActive(_squad.containSpawnUnits());

            // Runs the setter once to apply the initial frame, position and materials; Select is
            // not raised because the value goes from false to false.
            Selected = false;
        }

        private void InitializePulsingMaterial(ref Material material, Color color1, Color color2, float speed)
        {
            // The name is read before cloning so the copy is named after the source material plus
            // "-COPY".
            var copyName = material.name + "-COPY";
            material = Instantiate(material);
            material.name = copyName;
            // These property names must match those in the pulsing shaders; _Color1 and _Color2
            // are the two ends of the pulse.
            material.SetFloat("_PulseSpeed", speed);
            material.SetColor("_Color1", color1);
            material.SetColor("_Color2", color2);
        }

        private void OnIconLoaded(Image image)
        {
            image.gameObject.SetActive(image.sprite != null);
        }

        public void Cooldown(int duration)
        {
            // The duration arrives in milliseconds: 2500 becomes 2.5 seconds, and IsSelectable
            // stays false until Time.time passes _cooldownStart + 2.5.
            _cooldownDuration = duration / 1000f;
            _cooldownStart = Time.time;
            // Each call starts a new coroutine and earlier ones keep running, so overlapping calls
            // each play the shake when their own delay ends.
            StartCoroutine(StartAnimateFlareCooldown(_cooldownDuration));
        }

        IEnumerator StartAnimateFlareCooldown(float delay)
        {
            yield return new WaitForSeconds(delay);
            // Re-enables the animator that OnClicked switches off, then restarts the shake clip
            // from normalized time 0.
            _animator.enabled = true;
            _animator.Play(_shakeAnimation.name, -1, 0f);
        }

        private void Update()
        {
            // Once Cooldown has been called this branch runs every frame, including after the
            // cooldown has ended.
            if (_cooldownStart > 0)
            {
                // Reassigning false while on cooldown reruns the styling each frame and clears any
                // FakeSelect blink.
                if (!Selected && !IsSelectable)
                {
                    Selected = false;
                }
                // For a 2 s cooldown started at 10 s, at 11.5 s left is 0.5 and the fill is 0.25;
                // after 12 s it clamps to 0.
                float left = Mathf.Max(0f, _cooldownDuration + _cooldownStart - Time.time);
                _cooldownProgress.fillAmount = left / _cooldownDuration;

                _cooldownProgress.color = Color.gray;
            }

            if (_squad.containSpawnUnits())
            {
                _progressBar.fillAmount = (float)_squad.getSpawnStorageLevel();
            }

            // Summing both death counters means a change in either one triggers the refresh.
            int deadCount = _squad.deadCount + _squad.extraDeadUnitsCount;
            if (_prevDeadCount != deadCount)
            {
                // Shows living units only: 10 units with 3 dead shows ×7.
                SetUnitsCount(_squad.unitsCount - _squad.deadUnitsCount);

                // deadCount exceeding deadUnitsCount is read as the hero having died, so the bar
                // is emptied and the hero image is desaturated.
                if (_squad.deadCount > _squad.deadUnitsCount)
                {//HeroDead
                    _healthBar.fillAmount = 0;
                    UpdateHeroImage();
                }

                if (_squad.allDead)
                {//SquadDead
                    // Disable also deselects, so a wiped-out squad loses its selection.
                    Disable();
                    _unitsCountText.gameObject.SetActive(false);
                }
                // Stored last so that the block runs once per change.
                _prevDeadCount = deadCount;
            }

            UpdateHealthBar();
        }

        /// <summary>
        /// Writes the bar only while the hero counts as alive and the leader's health differs from
        /// the last value written; the guard checks both hero and leader, but the bar shows the
        /// leader's relative health.
        /// </summary>
        private void UpdateHealthBar()
        {
            //Update health
            if (_squad.deadCount <= _squad.deadUnitsCount && _squad.leader != null && _squad.hero != null && _squad.hero.health > 0
                && _prevHeroHealth != _squad.leader.health)
            {
                _healthBar.fillAmount = (float)_squad.leader.getRelativeHealth();
                _prevHeroHealth = _squad.leader.health;
            }
        }

        public void Disable()
        {
            _enabled = false;
            // Deselects after clearing _enabled so that the setter's UpdateImages picks the
            // desaturate material.
            Selected = false;
        }

        public void OnClicked()
        {
            if (!EnableClick)
            {
                return;
            }

            // Stops any shake so that InitSize can reposition the group again.
            _animator.enabled = false;

            // Clicks at 5.0 s and 5.2 s differ by 0.2, which is under 0.3, so the second click
            // raises SelectAll and skips single-click handling.
            if (Time.time - _clickTime < _doubleClickTime)
            {//double click
                OnDoubleClicked();
                _clickTime = 0;
                return;
            }
            else
            {
                _clickTime = Time.time;
            }
            if (IsSelectable)
            {
                // Clicking a group already selected in flare mode raises Select with null, without
                // checking for subscribers, and leaves _selected true.
                if (Selected && Action == "flare")
                {
                    Select(null);
                }
                else
                {
                    // If the group is already selected in another mode, the setter reruns the
                    // styling but does not raise Select again.
                    Selected = true;
                }
            }
        }

        public bool IsSelectable
        {
            // Strictly greater, so the group becomes selectable only after the full duration;
            // before any Cooldown call both fields are zero, so any positive Time.time passes.
            get { return _enabled && Time.time > _cooldownStart + _cooldownDuration; }
        }

        private void OnDoubleClicked()
        {
            if (SelectAll != null)
                SelectAll();
        }

        public void OnPointerExit(UnityEngine.EventSystems.BaseEventData eventData)
        {
            // Pointer exits are ignored while the button component is disabled.
            if (!_button.enabled)
                return;

            var pointer = eventData as UnityEngine.EventSystems.PointerEventData;
            // Leaving the button during a drag selects all groups.
            if (pointer.dragging)
            {
                if (SelectAll != null)
                    SelectAll();
            }
        }

        public void SetMode(string action)
        {
            // Only the sprites are refreshed; the frames toggled in the Selected setter keep their
            // state until Selected is next assigned.
            Action = action;
            InitSprites();
        }

        /// <summary>
        /// Shows the selected look once without selecting: _selected is cleared at the end,
        /// _isBlinking stays true so the pulse remains until Selected is next assigned, and Select
        /// is not raised.
        /// </summary>
        public void FakeSelect()
        {
            if (!IsSelectable)
                return;
            _isBlinking = _selected = true;
            InitSize();
            InitSprites();
            UpdateImages();
            _actionFrame.gameObject.SetActive(Selected && Action == "flare");
            _selected = false;
        }

        private void UpdateImages()
        {
            if (_allImages == null)
            {
                return;
            }

            // Blinking takes priority over disabled; an enabled group that is not blinking gets
            // null, which restores the default UI material.
            Material mat = null;
            if (_isBlinking)
            {
                mat = _pulsingMaterial;
            }
            else if (!_enabled)
            {
                mat = _desaturateMaterial;
            }

            foreach (var image in _allImages)
            {
                image.material = mat;
            }

            UpdateHeroImage();
        }

        private void UpdateHeroImage()
        {
            Material mat = null;
            // The hero images desaturate for a disabled group, a hero on cooldown or a dead hero,
            // and blinking then picks the pulsing variant of that look.
            var needDesaturate = !_enabled || _heroOnCooldown || _squad.deadCount > _squad.deadUnitsCount;
            if (_isBlinking) {
                mat = needDesaturate ? _pulsingDesaturateMaterial : _pulsingMaterial;
            } else {
                mat = needDesaturate ? _desaturateMaterial : null;
            }

            _heroImage.material = mat;
            _cooldownProgress.material = mat;
        }

        private void InitSize()
        {
            if (_curTransform == null)
                return;

            // While the shake clip is playing on layer 0, the position is left to the animation.
            if (_animator.isActiveAndEnabled && _animator.layerCount > 0 && _animator.GetCurrentAnimatorClipInfo(0).FirstOrDefault().clip != null 
                && _animator.GetCurrentAnimatorClipInfo(0).FirstOrDefault().clip.name == _shakeAnimation.name)
            {
                return;
            }

            // Only a selected group in flare mode is raised to _selectedYPos.
            var yPos = Selected && Action == "flare" ? _selectedYPos : _normalYPos;
            _curTransform.anchoredPosition = new Vector2(_curTransform.anchoredPosition.x, yPos);
        }

        private void InitSprites()
        {
            // Missing references log a warning and also skip the selection highlight toggle.
            if (_frameImage == null || _actionFrame == null)
            {
                Elravan.Log.Tracer.LogWarning("_frameImage == null || _actionFrame == null in ScreenBattleGroup : " + name);
                return;
            }

            // With no action set, the current sprites stay as they are.
            if (Action != null)
            {
                _frameImage.sprite = _frameSprites.GetSprite(Action);
                _actionFrame.sprite = _actionFrameSprites.GetSprite(Action);
                _actionImage.sprite = _actionImageSprites.GetSprite(Action);
            }

            _selectionImage.gameObject.SetActive(Selected);
        }

        void OnDestroy()
        {
            // Clearing subscribers and stopping coroutines ensures a destroyed group keeps no
            // listeners and plays no pending shake.
            Select = null;
            SelectAll = null;
            StopAllCoroutines();
            _animator = null;
            _shakeAnimation = null;
        }
    }
}
