/*
 * Tracks the UI's registered buttons and toggles by GameObject instance id and applies tutorial
 * setups to buttons: tutorial locking, click and before-click listeners, pointer arrows and a
 * highlight material. Each public Add or Set call builds a SetupButton, keeps it in a pending list
 * and applies it at once to the one chosen matching active named button. A button that registers
 * later receives every pending setup whose name matches it, and consumable setups leave the list
 * once applied. Arrows and materials are recorded per button id so they can be removed per button,
 * by name or all together. SetArrowPrefab, SetArrowContainer, SetSelectedButtonMaterial and
 * SetTopCanvas must be called before arrows, materials or tooltip queries are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Common;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Locales;
using Rambo.Tutorial.Helpers;
using Rambo.Utils.GuiEffect;
using Elravan.Locale;
using Elravan.Log;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Tutorial
{
    public class ButtonsController
    {
        /// <summary>
        /// Created once by the static constructor and handed out by Instance.
        /// </summary>
        private static volatile ButtonsController _instance;
        /// <summary>
        /// While false, register and unregister calls return without doing anything.
        /// </summary>
        private bool _enabled = true;
        private bool _filterActiveInTutorial = false;
        /// <summary>
        /// Same object passed to GuiEffect both when the highlight material is set and when it is
        /// reset.
        /// </summary>
        private readonly object _tutorialMaterialToken = new object();

        public event Action<bool> FilterActiveInTutorialChanged;

        private TopCanvas _topCanvas;
        /// <summary>
        /// Toggles keyed by their GameObject instance id; they take part only in batch locking,
        /// never in setups.
        /// </summary>
        private IDictionary<int, SpecialToggle> _toggles;
        private IDictionary<int, SpecialButton> _buttons;
        /// <summary>
        /// Sequence number of each registered button, taken from _registrationCounter, used to rank
        /// buttons for the LastAdded priority.
        /// </summary>
        private Dictionary<SpecialButton, int> _registrationOrder;
        private int _registrationCounter;
        /// <summary>
        /// When set, every newly registered button is locked or unlocked with the tutorial token;
        /// null leaves new buttons untouched.
        /// </summary>
        private bool? _newButtonEnableStatus;

        /// <summary>
        /// Setups waiting to be applied to buttons that register later; consumable ones are removed
        /// after their first application.
        /// </summary>
        private List<SetupButton> _setupButtons;
        private Dictionary<SetupButton.Type, Action<SetupButton, SpecialButton>> setupHandlers;

        private GameObject _arrowPrefab;
        /// <summary>
        /// At most one arrow GameObject per button instance id.
        /// </summary>
        private Dictionary<int, GameObject> _arrows;
        /// <summary>
        /// Added to the direction angle of every arrow, so prefabs drawn in another orientation can
        /// be corrected.
        /// </summary>
        private float _arrowStartRotation = 0f;
        /// <summary>
        /// Parent for arrows not placed inside their button; its CanvasRect size converts viewport
        /// coordinates into canvas units.
        /// </summary>
        private TopCanvas _arrowsContainer;

        /// <summary>
        /// Passed to SpecialButton.Lock for tutorial enable and disable calls, while
        /// _batchLockToken is passed for batch locking.
        /// </summary>
        public readonly object _tutorialLockToken = new object();
        public readonly object _batchLockToken = new object();

        /// <summary>
        /// Swaps left and right directions and keeps Top, Bottom and None, for mirrored buttons in
        /// right-to-left locales; hashing goes through ArrowTargetEqualityComparer.
        /// </summary>
        static readonly Dictionary<ArrowTarget, ArrowTarget> _horizontalFlipDictionary =
            new Dictionary<ArrowTarget, ArrowTarget>(new ArrowTargetEqualityComparer())
            {
                { ArrowTarget.Top, ArrowTarget.Top },
                { ArrowTarget.TopRight, ArrowTarget.TopLeft },
                { ArrowTarget.Right, ArrowTarget.Left },
                { ArrowTarget.BottomRight, ArrowTarget.BottomLeft },
                { ArrowTarget.Bottom, ArrowTarget.Bottom },
                { ArrowTarget.BottomLeft, ArrowTarget.BottomRight },
                { ArrowTarget.Left, ArrowTarget.Right },
                { ArrowTarget.TopLeft, ArrowTarget.TopRight },
                { ArrowTarget.None, ArrowTarget.None }
            };

        /// <summary>
        /// Images that received the selected material, keyed by button instance id, so the material
        /// can be reset per button.
        /// </summary>
        private Dictionary<int, Image> _imagesWithMaterials;
        private Material _selectedButtonMaterial;

        static ButtonsController()
        {
            _instance = new ButtonsController();
        }

        /// <summary>
        /// Collections are created and handlers registered before any registration can arrive;
        /// _enabled starts true, so the instance begins enabled.
        /// </summary>
        private ButtonsController()
        {
            _toggles = new Dictionary<int, SpecialToggle>();
            // Sorted by instance id, so the enumeration order of _buttons is the id order, not the
            // registration order; the LastAdded chooser ranks by _registrationOrder instead.
            _buttons = new SortedDictionary<int, SpecialButton>();
            _registrationOrder = new Dictionary<SpecialButton, int>();
            _setupButtons = new List<SetupButton>();
            _arrows = new Dictionary<int, GameObject>();
            _imagesWithMaterials = new Dictionary<int, Image>();

            InitSetupHandlers();

            if (_enabled)
            {
                Enable();
            }
        }

        public static ButtonsController Instance
        {
            get { return _instance; }
        }
        
        /// <summary>
        /// The setter raises FilterActiveInTutorialChanged on every assignment, even when the value
        /// does not change.
        /// </summary>
        public bool FilterActiveInTutorial
        {
            get { return _filterActiveInTutorial; }
            set
            {
                _filterActiveInTutorial = value;
                if (FilterActiveInTutorialChanged != null)
                {
                    FilterActiveInTutorialChanged(value);
                }
            }
        }

        /// <summary>
        /// Covers every registered button and toggle; those without LockOnBatch are skipped by
        /// LockButton and LockToggle.
        /// </summary>
        public void LockAllButtons(bool locked)
        {
            foreach (var b in _buttons.Values)
            {
                LockButton(b, locked);
            }

            foreach (var b in _toggles.Values)
            {
                LockToggle(b, locked);
            }
        }

        public void SetTopCanvas(TopCanvas canvas)
        {
            _topCanvas = canvas;
        }

        /// <summary>
        /// Collects HelpTooltip components on direct children of the top canvas only; deeper
        /// tooltips are not found.
        /// </summary>
        public List<HelpTooltip> TryGetHelpTooltips()
        {
            List<HelpTooltip> helpTooltips = new List<HelpTooltip>();
            var go = _topCanvas.gameObject;

            for ( int i = 0; i < go.transform.childCount; ++i )
            {
                var tooltip = go.transform.GetChild( i ).GetComponent<HelpTooltip>();
                if ( tooltip != null )
                {
                    helpTooltips.Add( tooltip );
                }
            }

            return helpTooltips;
        }

        /// <summary>
        /// Unlike TryGetHelpTooltips, this searches the whole hierarchy below the top canvas, but
        /// GetComponentInChildren without includeInactive finds only components on active objects.
        /// </summary>
        public bool FastCheckIfAnyTooltipOpened()
        {
            var go = _topCanvas.gameObject;
            var tooltip = go.GetComponentInChildren<HelpTooltip>();
            return tooltip != null;
        }

        /// <summary>
        /// Desaturates the button with the locked material and locks it with the batch token, or
        /// reverses both when locked is false.
        /// </summary>
        void LockButton(SpecialButton b, bool locked)
        {
            if (!b.LockOnBatch)
                return;

            GuiEffect.DesaturateEnable(
                locked, b.gameObject, this, b.DesaturateTextOnLock, UiLockController.LockedMaterial
            );

            b.Lock(locked, _batchLockToken);
        }

        void LockToggle(SpecialToggle b, bool locked)
        {
            if (!b.LockOnBatch)
                return;

            GuiEffect.DesaturateEnable(
                locked, b.gameObject, this, b.DesaturateTextOnLock, UiLockController.LockedMaterial
            );

            b.Lock(locked, _batchLockToken);
        }

        /// <summary>
        /// Runs when a button registers; it checks every pending setup against this one button,
        /// without the active-in-hierarchy filter or the priority chooser used by TryApplySetup.
        /// </summary>
        void TryApplySetupToButton(SpecialButton button)
        {
            if (_setupButtons.Count == 0)
            {
                return;
            }

            // Iterates a copy because consumable setups are removed from _setupButtons inside the
            // loop; each removed setup then reaches no later button.
            List<SetupButton> setupButtons = _setupButtons.GetRange(0, _setupButtons.Count);
            foreach (var setup in setupButtons)
            {
        
                if (IsButtonFitsForSetup(setup, button))
                {
                    ApplySetupToButton( setup, button );

                    if (setup.consumable)
                    {
                        _setupButtons.Remove(setup);
                    }
                }
            }
        }

        /// <summary>
        /// Example: setup name "Buy" fits a button named "ShopBuyButton" with Contains, but only a
        /// button named exactly "Buy" with Exact.
        /// </summary>
        bool IsButtonFitsForSetup(SetupButton setup, SpecialButton button)
        {
            switch (setup.additionalParams.buttonMatching)
            {
                case TutorialButtonNameMatching.Contains:
                    return button.TutorialName.Contains(setup.name);
                case TutorialButtonNameMatching.Exact:
                    return button.TutorialName == setup.name;
                default:
                    throw new Exception("Unhandlen TutorialButtonNameMatching type");
            }
        }

        /// <summary>
        /// One handler per SetupButton.Type value; each of the five enum values has an entry, so
        /// ApplySetupToButton finds a handler for every setup.
        /// </summary>
        void InitSetupHandlers()
        {
            setupHandlers = new Dictionary<SetupButton.Type, Action<SetupButton, SpecialButton>>
            {
                { SetupButton.Type.Enable, ApplySetButtonEnabled },
                { SetupButton.Type.AddArrow, ApplyAddButtonArrow },
                { SetupButton.Type.AddMaterial, ApplyAddButtonMaterial },
                { SetupButton.Type.AddListner, ApplyButtonListener },
                { SetupButton.Type.AddBeforeClickListner, ApplyBeforeClickButtonListener },
            };
        }

        void ApplySetupToButton(SetupButton setup, SpecialButton button)
        {
            setupHandlers[setup.type](setup, button);
        }

        /// <summary>
        /// A repeated registration of the same GameObject is ignored and keeps its first sequence
        /// number; buttons registered as A, B, C get 1, 2, 3.
        /// </summary>
        public void RegisterButton(SpecialButton button)
        {
            if (!_enabled)
                return;

            int id = button.gameObject.GetInstanceID();
            if (_buttons.ContainsKey(id))
                return;

            _buttons[id] = button;
            _registrationOrder[button] = ++_registrationCounter;

            if (_newButtonEnableStatus != null)
                button.Lock(!_newButtonEnableStatus.Value, _tutorialLockToken);

            // Pending setups run after the default enable status, so a matching Enable setup's
            // Lock call comes last.
            TryApplySetupToButton(button);

            // A button that appears while the UI lock is active is batch-locked at once, like the
            // buttons locked earlier.
            if (UiLockController.Locked)
            {
                LockButton(button, true);
            }
        }

        /// <summary>
        /// Removes this button's arrow and material; a button without either is left as it is.
        /// </summary>
        public void DropButtonEffects(SpecialButton button)
        {
            RemoveButtonArrow(button.gameObject.GetInstanceID());
            RemoveButtonMaterial(button.gameObject.GetInstanceID());
        }

        /// <summary>
        /// Only a button that was registered drops its sequence number and effects; pending setups
        /// stay in the list.
        /// </summary>
        public void UnregisterButton(SpecialButton button)
        {
            if (!_enabled)
                return;

            if (!_buttons.Remove(button.gameObject.GetInstanceID()))
                return;

            _registrationOrder.Remove(button);
            DropButtonEffects(button);
        }

        /// <summary>
        /// Toggles get no setups, only the batch lock when the UI is already locked.
        /// </summary>
        public void RegisterToggle(SpecialToggle toggle)
        {
            if (!_enabled)
                return;

            int id = toggle.gameObject.GetInstanceID();
            if (_toggles.ContainsKey(id))
                return;

            _toggles[id] = toggle;

            if (UiLockController.Locked)
            {
                LockToggle(toggle, true);
            }
        }

        public void UnregisterToggle(SpecialToggle toggle)
        {
            if (!_enabled)
                return;

            _toggles.Remove(toggle.gameObject.GetInstanceID());
        }

        /// <summary>
        /// Clears only the default enable status for new buttons; registrations, setups, arrows and
        /// materials remain.
        /// </summary>
        public void Reset()
        {
            _newButtonEnableStatus = null;
        }

        public void SetNewButtonEnableStatus(bool enableStatus)
        {
            _newButtonEnableStatus = enableStatus;
        }

        /// <summary>
        /// Applies at once to at most one matching active button and stays pending for buttons that
        /// register later, unless it is consumable and found a target.
        /// </summary>
        public void SetButtonEnabled(string name, bool enabled, AdditionalParams additionalParams)
        {
            var setup = new SetupButton(SetupButton.Type.Enable, name, additionalParams);
            setup.enabled = enabled;
            _setupButtons.Add(setup);
            TryApplySetup(setup);
        }

        /// <summary>
        /// GetTargetButtons returns zero or one button; a consumable setup with no target stays
        /// pending so a later registration can receive it.
        /// </summary>
        void TryApplySetup(SetupButton setup)
        {
            List<SpecialButton> targetButtons = GetTargetButtons(setup);
            foreach (var b in targetButtons)
            {
                ApplySetupToButton(setup, b);
            }
            if (targetButtons.Count > 0 && setup.consumable)
            {
                _setupButtons.Remove(setup);
            }
        }

        /// <summary>
        /// Results come in instance-id order because _buttons is sorted; buttons with a null or
        /// empty tutorial name are excluded.
        /// </summary>
        private List<SpecialButton> GetNamedButtons()
        {
            return _buttons
                .Select(b => b.Value)
                .Where(b => !string.IsNullOrEmpty(b.TutorialName))
                .ToList();
        }

        /// <summary>
        /// Keeps active buttons whose name matches under the setup's matching mode, then lets the
        /// priority chooser pick one; an empty match list yields an empty result.
        /// </summary>
        private List<SpecialButton> GetTargetButtons(SetupButton setup)
        {
            Predicate<SpecialButton> predicate = (x) =>
            {
                return CommonButtonFilter(x) && GetButtonMatcher(setup)(x);
            };

            var buttons = GetNamedButtons();
            var buttonsFound = buttons.FindAll(predicate);
            var buttonsReturn = new List<SpecialButton>();

            SpecialButton buttonToReturn = GetButtonChooser(setup)(buttonsFound);
            if (buttonToReturn != null)
            {
                buttonsReturn.Add(buttonToReturn);
            }

            return buttonsReturn;
        }

        /// <summary>
        /// Same matching rules as IsButtonFitsForSetup, returned as a delegate; an unknown mode
        /// throws.
        /// </summary>
        private Func<SpecialButton, bool> GetButtonMatcher(SetupButton setup)
        {
            switch (setup.additionalParams.buttonMatching)
            {
                case TutorialButtonNameMatching.Contains:
                    return x => x.TutorialName.Contains(setup.name);
                case TutorialButtonNameMatching.Exact:
                    return x => x.TutorialName == setup.name;
                default:
                    throw new Exception("Unhandlen TutorialButtonNameMatching type");
            }
        }

        /// <summary>
        /// Picks one button from the candidates or returns null when there are none, since
        /// LastOrDefault on an empty list gives null.
        /// </summary>
        private Func<List<SpecialButton>, SpecialButton> GetButtonChooser(SetupButton setup)
        {
            switch (setup.additionalParams.buttonPriority)
            {
                // Sorts by GameObject name with String.Compare and takes the last; among "Slot1"
                // and "Slot2", "Slot2" is chosen.
                case TutorialButtonOrderPriority.AlphabeticalLast:
                    return buttonsFound =>
                    {
                        buttonsFound.Sort((x, y) => String.Compare(x.name, y.name));
                        return buttonsFound.LastOrDefault();
                    };
                // The most recently registered button wins: with sequence numbers 4 and 7, the
                // button with 7 is chosen.
                case TutorialButtonOrderPriority.LastAdded:
                    return buttonsFound =>
                    {
                        // Zero or one candidate needs no sort; LastOrDefault already gives null or
                        // that button.
                        if ( buttonsFound.Count > 1 )
                        {
                            
                            // The rank is the registration sequence number of the button. A button
                            // missing from it ranks as 0.
                            var buttonsOrder = _registrationOrder;
                            
                            buttonsFound.Sort((x, y) =>
                            {
                                int ox = buttonsOrder.TryGetValue(x, out ox) ? ox : 0;
                                int oy = buttonsOrder.TryGetValue(y, out oy) ? oy : 0;
                                return ox.CompareTo(oy);
                            });
                        }

                        return buttonsFound.LastOrDefault();
                    };
                default:
                    throw new Exception("Unhandlen TutorialButtonOrderPriority type");
            }
        }

        /// <summary>
        /// Only buttons active in the hierarchy can be targeted by newly added setups.
        /// </summary>
        private bool CommonButtonFilter(SpecialButton button)
        {
            return button.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// enabled false calls Lock(true) and enabled true calls Lock(false), both with the
        /// tutorial token.
        /// </summary>
        void ApplySetButtonEnabled(SetupButton setup, SpecialButton button)
        {
            button.Lock(!setup.enabled, _tutorialLockToken);
        }

        /// <summary>
        /// Matches names exactly. Pending setups are applied only at registration, so a renamed
        /// button becomes a target only for setups added after the rename.
        /// </summary>
        public void RenameButtons(string oldName, string newName)
        {
            List<SpecialButton> targetButtons = GetNamedButtons();

            foreach (var b in targetButtons)
            {
                if (b.TutorialName == oldName)
                {
                    b.TutorialName = newName;
                }
            }
        }


        /// <summary>
        /// Applies the tutorial lock to all registered buttons regardless of name or activity and
        /// also shows or hides FakeSpecialButtonBubbleWrapper instances; toggles are untouched.
        /// </summary>
        public void SetAllButtonsEnabled(bool enabled)
        {
            foreach (var b in _buttons.Values)
            {
                b.Lock(!enabled, _tutorialLockToken);
                var fakeButton = b as FakeSpecialButtonBubbleWrapper;
                if (fakeButton != null)
                    fakeButton.SetActive(enabled);
            }
        }

        public void AddButtonListener(string name, UnityEngine.Events.UnityAction onClick, AdditionalParams additionalParams)
        {
            var setup = new SetupButton(SetupButton.Type.AddListner, name, additionalParams);
            setup.onClick = onClick;
            _setupButtons.Add(setup);
            TryApplySetup(setup);
        }

        /// <summary>
        /// Adds the listener to the button's onClick event; applying the same setup again adds it
        /// again.
        /// </summary>
        void ApplyButtonListener(SetupButton setup, SpecialButton button)
        {
            button.onClick.AddListener(setup.onClick);
        }

        /// <summary>
        /// Matches by Contains on active buttons whatever mode the listener was added with; pending
        /// listener setups stay, so buttons registering later still receive the listener.
        /// </summary>
        public void RemoveButtonListener(string name, UnityEngine.Events.UnityAction onClick)
        {
            List<SpecialButton> targetButtons = GetAllCompatibleButtonToRemoveSetup(name);
            foreach (var t in targetButtons)
            {
                Tracer.Log("Rem l " + t.TutorialName, TagType.TUTORIAL);
                t.onClick.RemoveListener(onClick);
            }
        }

        public void AddBeforeClickButtonListener(string name, System.Action onClick, AdditionalParams additionalParams)
        {
            var setup = new SetupButton(SetupButton.Type.AddBeforeClickListner, name, additionalParams);
            setup.beforeClick = onClick;
            _setupButtons.Add(setup);
            TryApplySetup(setup);
        }

        /// <summary>
        /// The before-click callback is held by the SpecialButton itself through
        /// AddBeforeClickListner.
        /// </summary>
        void ApplyBeforeClickButtonListener(SetupButton setup, SpecialButton specialButton)
        {
            if (specialButton != null)
                specialButton.AddBeforeClickListner(setup.beforeClick);
        }

        /// <summary>
        /// Unlike RemoveButtonListener, this also reaches inactive buttons, since it filters only
        /// by a Contains match.
        /// </summary>
        public void RemoveBeforeClickButtonListener(string name, System.Action onClick)
        {
            var buttons = GetNamedButtons();

            foreach (var b in buttons)
            {
                if(b.TutorialName.Contains(name))
                    b.RemoveBeforeClickListner(onClick);
            }
        }

        public void Enable()
        {
            _enabled = true;
        }

        /// <summary>
        /// Clears setups, arrows, materials and button registrations; toggles stay registered.
        /// Enable does not restore anything, so buttons must register again.
        /// </summary>
        public void Disable()
        {
            _enabled = false;

            ClearCurrentSetups();

            _buttons.Clear();
            _registrationOrder.Clear();
        }

        /// <summary>
        /// Arrow and material setups go first with their objects, then all remaining pending setups
        /// of every type.
        /// </summary>
        public void ClearCurrentSetups()
        {
            RemoveAllArrows();
            RemoveAllMaterials();
            _setupButtons.Clear();
        }

        /// <summary>
        /// The prefab must have a RectTransform, because AddButtonArrow casts the instance's
        /// transform to one.
        /// </summary>
        public void SetArrowPrefab(GameObject arrowPrefab, float arrowStartRotation = 0f)
        {
            _arrowPrefab = arrowPrefab;
            _arrowStartRotation = arrowStartRotation;
        }

        public void SetArrowContainer(TopCanvas arrowsContainer)
        {
            _arrowsContainer = arrowsContainer;
        }

        /// <summary>
        /// Shows or hides existing arrows without destroying them or touching pending setups.
        /// </summary>
        public void SetArrowsVisibility(bool visible)
        {
            foreach (var p in _arrows)
            {
                p.Value.SetActive(visible);
            }
        }

        /// <summary>
        /// additionalParams.inScene decides whether the arrow is parented to the button itself or
        /// to the shared arrow container.
        /// </summary>
        public void AddButtonArrow(string name, ArrowTarget target, AdditionalParams additionalParams)
        {
            var setup = new SetupButton(SetupButton.Type.AddArrow, name, additionalParams);
            setup.hasArrow = true;
            setup.arrowTarget = target;
            setup.placeArrowInButton = additionalParams.inScene;
            setup.arrowScale = additionalParams.scale;
            _setupButtons.Add(setup);
            TryApplySetup(setup);
        }

        void ApplyAddButtonArrow(SetupButton setup, SpecialButton button)
        {
            AddButtonArrow(button, setup.arrowTarget, setup.placeArrowInButton, setup.arrowScale);
        }

        /// <summary>
        /// Places the arrow on the target side of the button: the pivot is the arrow's own point
        /// that touches the button, and oppositePivot is the button's point it touches. Outside the
        /// button the position starts at the button's bottom-left corner, which GetWorldCorners
        /// stores first in its bottom-left, top-left, top-right, bottom-right order, and is moved
        /// along the button's size.
        /// </summary>
        void AddButtonArrow(SpecialButton button, ArrowTarget target, bool placeInButton, float scale)
        {
            Transform arrowContainer = placeInButton ? button.transform : _arrowsContainer.transform;
            GameObject arrow = _arrowPrefab.InstantiateInParent(arrowContainer, false);

            RectTransform arrowRTransform = arrow.transform as RectTransform;
            arrowRTransform.localScale = new Vector3(scale, scale, scale);

            var ch = (RectTransform)button.transform;
            var corners = new Vector3[4];
            ch.GetWorldCorners(corners);

            var min = corners[0];
            var pivot = new Vector2();

            float rotation = _arrowStartRotation;

            // In right-to-left locales a horizontally mirrored button swaps left and right
            // targets, and its reference corner becomes the leftmost, then lowest, world corner.
            if (Locale.Current.IsRtl() && !placeInButton)
            {
                target = GetArrowTargetFromScale(target, corners);
                min = GetMinCorner(corners);
            }

            // Each step around the button turns the arrow a further 45 degrees clockwise. Example
            // Right: pivot (0, 0.5), rotation start minus 90, so the arrow's left-middle point
            // meets the button's right-middle point (1, 0.5).
            switch (target)
            {
                case ArrowTarget.Top:
                    pivot = new Vector2(0.5f, 0);
                    rotation = rotation - 0;
                    break;
                case ArrowTarget.TopRight:
                    pivot = new Vector2(0, 0);
                    rotation = rotation + -45;
                    break;
                case ArrowTarget.Right:
                    pivot = new Vector2(0, 0.5f);
                    rotation = rotation + -90;
                    break;
                case ArrowTarget.BottomRight:
                    pivot = new Vector2(0, 1);
                    rotation = rotation + -135;
                    break;
                case ArrowTarget.Bottom:
                    pivot = new Vector2(0.5f, 1);
                    rotation = rotation + -180;
                    break;
                case ArrowTarget.BottomLeft:
                    pivot = new Vector2(1, 1);
                    rotation = rotation + -225;
                    break;
                case ArrowTarget.Left:
                    pivot = new Vector2(1, 0.5f);
                    rotation = rotation + -270;
                    break;
                case ArrowTarget.TopLeft:
                    pivot = new Vector2(1, 0);
                    rotation = rotation + -315;
                    break;
            }

            // Pivot components lie in 0..1, so this is the mirrored point (1 - x, 1 - y); Top's
            // (0.5, 0) gives (0.5, 1), the button's top centre.
            var oppositePivot = new Vector2(
                Mathf.Abs(1 - pivot.x),
                Mathf.Abs(1 - pivot.y)
            );

            arrowRTransform.Rotate(0, 0, rotation);

            var coordinates = new Vector2();

            // Inside the button both anchors sit on the button's touch point, so the position
            // starts from zero there.
            if (placeInButton)
            {
                arrowRTransform.anchorMin = oppositePivot;
                arrowRTransform.anchorMax = oppositePivot;
            }
            else
            {
                var canvas = button.GetComponentInParent<Canvas>();

                // Overlay canvases use screen pixels, so dividing by scaleFactor gives canvas
                // units; camera canvases go through the UI camera's viewport, 0..1, scaled by the
                // container's canvas size.
                if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
                {
                    coordinates = new Vector2(min.x, min.y);
                    coordinates.Scale(Vector2.one / canvas.scaleFactor);
                }
                else
                {
                    coordinates = CameraManager.Instance.UiCamera.WorldToViewportPoint(min);
                    coordinates.Scale(_arrowsContainer.CanvasRect.size);
                }

                // Moves from the bottom-left corner to the touch point: with sizeDelta (200, 80)
                // and target Right, (200, 40) is added.
                var correction = (RectTransform)button.transform;
                var deltaCorrection = correction.sizeDelta;
                deltaCorrection.Scale(oppositePivot);
                coordinates = coordinates + deltaCorrection;
            }

            // Shifts from the arrow's own pivot to the chosen touch point. Example: arrow size
            // (50, 100), own pivot (0.5, 0.5), Top pivot (0.5, 0), scale 1 gives x + 0 and y + 50.
            coordinates.x += arrowRTransform.sizeDelta.x * (arrowRTransform.pivot.x - pivot.x) * scale;
            coordinates.y += arrowRTransform.sizeDelta.y * (arrowRTransform.pivot.y - pivot.y) * scale;

            arrowRTransform.anchoredPosition = coordinates;

            // Only one arrow is kept per button. An earlier arrow on the same button is destroyed
            // before the new one is stored.
            RemoveButtonArrow(button.gameObject.GetInstanceID());
            _arrows[button.gameObject.GetInstanceID()] = arrow;
        }

        /// <summary>
        /// Returns the corner with the smallest x, with ties of approximately equal x settled by
        /// the smaller y. From (10,0), (10,5), (2,5), (2,0) it returns (2,0).
        /// </summary>
        private Vector3 GetMinCorner(Vector3[] corners)
        {
            if (corners.Length < 1)
                throw new ArgumentOutOfRangeException();

            var min = corners[0];
            for (int i = corners.Length - 1; i >= 0; i--)
            {
                if (corners[i].x > min.x)
                {
                    continue;
                }
                else if (Mathf.Approximately(corners[i].x, min.x) != false && corners[i].y > min.y)
                {
                    continue;
                }
                else
                {
                    min = corners[i];
                }
            }
            return min;
        }

        /// <summary>
        /// Corners 0 and 3 are the bottom-left and bottom-right in local space; when corner 0 lies
        /// right of corner 3 in world space, the button is mirrored, and TopRight becomes TopLeft.
        /// </summary>
        private ArrowTarget GetArrowTargetFromScale(ArrowTarget desiredTarget, Vector3[] targetCorners)
        {
            if (targetCorners.Length < 4)
                throw new ArgumentOutOfRangeException();

            var isHorizontalFlipped = targetCorners[0].x > targetCorners[3].x;

            if (isHorizontalFlipped)
            {
                return _horizontalFlipDictionary[desiredTarget];
            }
            return desiredTarget;
        }

        /// <summary>
        /// Matches by Contains on active buttons only; pending arrow setups stay in the list, so
        /// buttons registering later still get arrows.
        /// </summary>
        public void RemoveButtonArrow(string name)
        {
            List<SpecialButton> targetButtons = GetAllCompatibleButtonToRemoveSetup(name);
            foreach (var b in targetButtons)
            {
                RemoveButtonArrow(b.gameObject.GetInstanceID());
            }
        }

        /// <summary>
        /// Always uses Contains matching, limited to active buttons with a tutorial name.
        /// </summary>
        private List<SpecialButton> GetAllCompatibleButtonToRemoveSetup(string name)
        {
            var buttons = GetNamedButtons();
            return buttons.FindAll(x => x.TutorialName.Contains(name) && x.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Returns whether the button had an arrow; the arrow is destroyed after its entry is
        /// removed.
        /// </summary>
        private bool RemoveButtonArrow(int gameObjectId)
        {
            if (_arrows.ContainsKey(gameObjectId))
            {
                var arrow = _arrows[gameObjectId];
                _arrows.Remove(gameObjectId);
                UnityEngine.Object.Destroy(arrow);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removing the arrow setups as well keeps destroyed arrows from returning when buttons
        /// register later.
        /// </summary>
        public void RemoveAllArrows()
        {
            foreach (var arrow in _arrows.Values)
            {
                UnityEngine.Object.Destroy(arrow);
            }

            _arrows.Clear();

            for (int si = 0; si < _setupButtons.Count; ++si)
            {
                var stp = _setupButtons[si];
                if (stp.hasArrow)
                {
                    // Stepping the index back keeps the loop on the element that moved into the
                    // freed slot: [arrow, arrow, enable] ends as [enable].
                    _setupButtons.RemoveAt(si);
                    si--;
                }
            }
        }

        public void SetSelectedButtonMaterial(Material material)
        {
            _selectedButtonMaterial = material;
        }

        /// <summary>
        /// Applies _selectedButtonMaterial, so SetSelectedButtonMaterial must be called first.
        /// </summary>
        public void AddButtonMaterial(string name, AdditionalParams additionalParams)
        {
            var setup = new SetupButton(SetupButton.Type.AddMaterial, name, additionalParams);
            setup.hasMaterial = true;
            _setupButtons.Add(setup);
            TryApplySetup(setup);
        }

        /// <summary>
        /// Passes the named buttons in instance-id order to GuiHelper.FindLastButtonWithName.
        /// </summary>
        public SpecialButton GetLastButtonWithName(string name)
        {
            return GuiHelper.FindLastButtonWithName(name, GetNamedButtons());
        }

        /// <summary>
        /// Uses the button's own image, or otherwise an Image on the same GameObject; with neither,
        /// nothing is changed or recorded. A repeated application overwrites the recorded image.
        /// </summary>
        void ApplyAddButtonMaterial(SetupButton setup, SpecialButton specialButton)
        {
            Image img = specialButton.image ?? specialButton.gameObject.GetComponent<Image>();

            if (img != null)
            {
                GuiEffect.SetCustomMaterial(img.gameObject, _tutorialMaterialToken, _selectedButtonMaterial, false);

                _imagesWithMaterials[specialButton.gameObject.GetInstanceID()] = img;
            }
        }

        /// <summary>
        /// Contains match on active buttons; pending material setups remain pending.
        /// </summary>
        public void RemoveButtonMaterial(string name)
        {
            List<SpecialButton> targetButtons = GetAllCompatibleButtonToRemoveSetup(name);
            foreach (var t in targetButtons)
            {
                RemoveButtonMaterial(t.gameObject.GetInstanceID());
            }
        }

        /// <summary>
        /// Resets the material with the tutorial token and returns whether the button had one
        /// recorded.
        /// </summary>
        private bool RemoveButtonMaterial(int gameObjectId)
        {
            if (_imagesWithMaterials.ContainsKey(gameObjectId))
            {
                Image img = _imagesWithMaterials[gameObjectId];
                _imagesWithMaterials.Remove(gameObjectId);

                GuiEffect.Reset(img.gameObject, _tutorialMaterialToken);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets every recorded image, then drops material setups from the pending list with the
        /// same step-back loop as RemoveAllArrows.
        /// </summary>
        public void RemoveAllMaterials()
        {
            foreach (var img in _imagesWithMaterials.Values)
            {
                GuiEffect.Reset(img.gameObject, _tutorialMaterialToken);
            }

            _imagesWithMaterials.Clear();

            for (int si = 0; si < _setupButtons.Count; ++si)
            {
                var stp = _setupButtons[si];
                if (stp.hasMaterial)
                {
                    _setupButtons.RemoveAt(si);
                    si--;
                }
            }
        }

        /// <summary>
        /// One pending instruction; only the fields used by its type are filled in, and consumable
        /// is copied from the parameters when it is built.
        /// </summary>
        private class SetupButton
        {
            public enum Type
            {
                Enable, AddArrow, AddMaterial, AddListner, AddBeforeClickListner
            }

            public string name;
            public bool consumable;
            public Type type;
            public bool enabled;
            public bool hasArrow;
            public float arrowScale = 1f;
            public ArrowTarget arrowTarget;
            public bool placeArrowInButton;
            public bool hasMaterial;
            public AdditionalParams additionalParams;
            public UnityEngine.Events.UnityAction onClick;
            public System.Action beforeClick;

            public SetupButton(Type typeValue, string nameValue, AdditionalParams additionalParams)
            {
                type = typeValue;
                name = nameValue;
                consumable = additionalParams.consumable;
                this.additionalParams = additionalParams;
            }
        }

        /// <summary>
        /// Compares and hashes ArrowTarget values by their integer value, for the flip dictionary.
        /// </summary>
        private class ArrowTargetEqualityComparer : EqualityComparer<ArrowTarget>
        {
            public override int GetHashCode(ArrowTarget obj)
            {
                return (int)obj;
            }

            public override bool Equals(ArrowTarget x, ArrowTarget y)
            {
                return x == y;
            }
        }
    }
}
