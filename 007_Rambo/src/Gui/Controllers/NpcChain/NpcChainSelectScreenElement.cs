/*
 * Drives one card in the NPC chain selection carousel. After SetEnvironment supplies the data
 * center, GUI manager and shared logic, Init reads the player's chain record and level to pick an
 * ElementState. It then shows one of the available, in-progress, locked or set-preview panels and
 * hands the card's data to the matching handler. A card whose event belongs to a set and is not
 * itself a child becomes a group header that spawns child cards through
 * NpcChainSelectScreenGroupElement. Clear undoes the visual changes so the component can be reused
 * with different data.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    /// <summary>
    /// Implements ICarouselItem so the carousel can hand it NpcChainSelectScreenElementData; Rect
    /// exposes the root transform as a RectTransform for layout.
    /// </summary>
    public class NpcChainSelectScreenElement : MonoBehaviour, ICarouselItem<NpcChainSelectScreenElementData>
    {
        [SerializeField] private RectTransform _inProgressPanel;
        [SerializeField] private RectTransform _availablePanel;
        [SerializeField] private RectTransform _lockedPanel;

        [SerializeField] private NpcChainSelectScreenAvailableElementHandler _availableHandler;
        [SerializeField] private NpcChainSelectScreenInProgressElementHandler _inProgressHandler;

        [SerializeField] private Sprite _defaultImage;

        [SerializeField] private Image _background;
        [SerializeField] private Text _title;
        [SerializeField] private Text _stage;
        [SerializeField] private Image _icon;

        [SerializeField] private RectTransform _durationTimerContainer;
        [SerializeField] private TimeProgressBar _durationTimer;

        [SerializeField] private Text _lockLevel;

        [SerializeField] private Text _setTitle;
        [SerializeField] private Text _setDescription;
        [SerializeField] private RectTransform _previewSetPanel;
        
        [SerializeField] private RectTransform _mainContentContainer;

        [SerializeField] private NpcChainSelectScreenGroupElement _groupElement;
        
        [SerializeField] private RectTransform _lockedElementBlockingOverlay;

        [SerializeField] private ColorsMap _colorMap;
        
        /// <summary>
        /// Holds the four panels that compete for display; it is rebuilt on each Init, and the
        /// Init* helpers use it to show one panel at a time.
        /// </summary>
        private GameObjectsGroup _group;
        
        /// <summary>
        /// Set by CheckState during Init and decides which Init* branch runs; group headers return
        /// before CheckState, so for them it keeps whatever it held before (Available on a fresh
        /// card).
        /// </summary>
        private NpcChainSelectScreenElement.ElementState _elementState;
        
        /// <summary>
        /// The player's record found by the last CheckState call, or null when the player has none
        /// for that id.
        /// </summary>
        private ChainEvent _eventState;
        
        /// <summary>
        /// Tracks whether the glow material is applied, so HighlightItem only swaps materials on a
        /// real change.
        /// </summary>
        private bool _highlighted;
        private Dictionary<string, NpcChainSelectScreenGroupElement> _npcChainSets;

        private SpriteLoader _iconLoader;

        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private ISharedLogic _logic;

        public RectTransform Rect => (RectTransform) transform;

        public NpcChainSelectScreenElementData Data { get; private set; }

        /// <summary>
        /// Raised instead of initializing when the player has no record or no event for the given
        /// id, so the owner can rebuild the carousel data; Data is left untouched in that case.
        /// </summary>
        public event Action ReinitRequired;

        /// <summary>
        /// Must be called before Init, because Init, CheckState and the Init* helpers read _logic
        /// and _dataCenter.
        /// </summary>
        public void SetEnvironment(IDataCenter dataCenter, IGuiManager guiManager, ISharedLogic logic)
        {
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _logic = logic;
        }

        public virtual void Init(NpcChainSelectScreenElementData entry)
        {
            // Both the player's record and the event must exist; later steps such as the
            // in-progress handler index the record directly by this id.
            if (!_logic.Data.self.npcChains.ContainsKey(entry.NpcChainEventDefId) || !_logic.Queries.NpcChain.HasEvent(entry.NpcChainEventDefId))
            {
                if (ReinitRequired != null) ReinitRequired();
                return;
            }
            
            Data = entry;
            // Subscribes to highlight changes and applies the current highlight at once, so a card
            // created already highlighted starts glowing.
            Data.HighlightChanged += this.HighlightItem;

            this.HighlightItem(this.Data.Highlight);
            
            this._group = new GameObjectsGroup(_availablePanel.gameObject, _lockedPanel.gameObject, _inProgressPanel.gameObject, _previewSetPanel.gameObject);

            // The blocking overlay is hidden on every Init and is shown again only for locked set
            // children in InitLockedSetElement.
            if (_lockedElementBlockingOverlay != null)
                _lockedElementBlockingOverlay.gameObject.SetActive(false);
            
            // A set event shown at top level becomes a header: InitGroup hides the main content
            // and builds child cards, and no state panel is chosen for the header itself. Children
            // are created with IsChildItem set, so they skip this branch and never nest further.
            if (Data.ChainEventDef.chainsSetId != null && !Data.IsChildItem)
            {
                this.InitGroup();
                return;
            }
            
            // Re-enables the regular content and hides the set widgets, which matters when a
            // reused card previously acted as a group header.
            if (_mainContentContainer != null)
                _mainContentContainer.gameObject.SetActive(true);
            
            if (_setTitle != null)
                _setTitle.gameObject.SetActive(false);
            
            if (_groupElement != null)
                _groupElement.gameObject.SetActive(false);
            
            _elementState = CheckState(Data.NpcChainEventDefId);
            
            NpcChainEntity def = _logic.Defs.npcChains.events[Data.NpcChainEventDefId];
            
            // Events with saveDamage set get the "special" color; InitInProgress may later
            // overwrite it with "highlighted".
            _background.color = def.saveDamage.GetValueOrDefault() ? _colorMap["special"] : _colorMap["default"];

            InitCommon();
            
            // An available child inside a set first shows only the set preview;
            // OnSetPreviewClicked later swaps in its real panel through InitElementState.
            if (Data.IsChildItem && _elementState == ElementState.Available)
            {
                InitSetPreview();
                return;
            }
            
            InitElementState();
        }

        private void InitElementState()
        {
            switch (_elementState)
            {
                case ElementState.Available:
                    InitAvailable();
                    break;
                case ElementState.InProgress:
                    InitInProgress();
                    break;
                case ElementState.Locked:
                    InitInProgress();
                    break;
                case ElementState.NotAvailable:
                    InitLocked();
                    break;
                case ElementState.LockedSetElement:
                    InitLockedSetElement();
                    break;
            }
        }
        
        /// <summary>
        /// Lets a child card move from the preview panel to its state panel, reusing the
        /// _elementState computed in the last Init.
        /// </summary>
        public void OnSetPreviewClicked()
        {
            InitElementState();
        }

        /// <summary>
        /// Unlike Init, this touches _mainContentContainer, _setTitle and _groupElement without
        /// null checks, so header cards must have them assigned.
        /// </summary>
        private void InitGroup()
        {
            _mainContentContainer.gameObject.SetActive(false);
            _setTitle.gameObject.SetActive(true);
            _groupElement.Init(_logic, _dataCenter, _guiManager, Data);
        }
        
        private void InitCommon()
        {
            gameObject.SetActive(true);

            // Localizes the event name, trims it and upper-cases it with the invariant culture so
            // casing does not depend on the device locale.
            _title.text = Data.ChainEventDef.name.Localize(string.Empty).Trim().ToUpperInvariant();
            
            // Locked cards do not start the duration timer; others tick from the model's total
            // duration and the time already elapsed.
            if (_elementState != ElementState.Locked)
                _durationTimer.StartTick(
                    _dataCenter.NpcChainsModel.GetDuration(this.Data.NpcChainEventDefId),
                    _dataCenter.NpcChainsModel.GetElapsed(this.Data.NpcChainEventDefId));

            LoadIcon(Data.ChainEventDef.iconUrl);
            // The stage index is zero-based, so it is shown plus one: index 0 appears as stage 1.
            _stage.text = "npcchain_select_dialog_stage_value".Localize(_logic.Queries.NpcChain.GetCurrentStageIndex(Data.NpcChainEventDefId) + 1);
        }
        
        private void InitLockedSetElement()
        {
            // For a top-level card this state changes nothing; a child is greyed out, covered by
            // the blocking overlay and left on the set preview.
            if (Data.IsChildItem)
            {
                GuiEffect.DesaturateEnable(true, gameObject, this);
                if (_lockedElementBlockingOverlay != null)
                    _lockedElementBlockingOverlay.gameObject.SetActive(true);
                InitSetPreview();
            }
        }
        
        private void InitSetPreview()
        {
            // Shows only the preview panel; the description key falls back to an empty string when
            // the event has no set description.
            this._group.SetActive(go => go == _previewSetPanel.gameObject);
            
            _setDescription.text = (this.Data.ChainEventDef.chainSetDesc ?? "").Localize();
        }

        private void InitInProgress()
        {
            this._group.SetActive(go => go == _inProgressPanel.gameObject);

            // This color replaces the default or special color chosen in Init.
            _background.color = _colorMap["highlighted"];
            
            // GoTo is passed as the continue callback; the handler keeps it until Dispose.
            this._inProgressHandler.Handle(GoTo, _logic, this.Data);
        }
        
        private void InitAvailable()
        {
            _group.SetActive(go => go == _availablePanel.gameObject);
            
            _availableHandler.Handle(GoTo, _logic, Data);
        }
        
        /// <summary>
        /// Looks up NpcChainSelectScreen through the GUI manager and calls GoToNpcChain on it with
        /// this card's event id.
        /// </summary>
        private void GoTo()
        {
            _guiManager.TryGet<NpcChainSelectScreen>(z => z.GoToNpcChain(this.Data.NpcChainEventDefId));
        }
        
        private void InitLocked()
        {
            _group.SetActive(go => go == _lockedPanel.gameObject);
            
            // Stage and timer are hidden here; Clear turns them back on so a reused card starts
            // with them visible.
            _stage.gameObject.SetActive(false);
            _durationTimerContainer.gameObject.SetActive(false);
            
            GuiEffect.DesaturateEnable(true, _icon.gameObject, this);
            
            // Shows the model's minimum level plus one, e.g. a stored minimum of 4 appears as 5.
            _lockLevel.text = "npcchain_select_dialog_locked_lvl".Localize(_dataCenter.NpcChainsModel.GetMinLevel(Data.NpcChainEventDefId) + 1);
        }
        
        /// <summary>
        /// Returns NotAvailable when there is no player record or the player's level is below the
        /// event's minimum, e.g. level 5 against minimum 7. Otherwise the stored state is cast
        /// straight to ElementState, so the enum's order must match the numeric states in the
        /// record.
        /// </summary>
        public ElementState CheckState(string eventDefId)
        {
            _eventState = _logic.Data.self.npcChains != null && _logic.Data.self.npcChains.ContainsKey(eventDefId) ?
                _logic.Data.self.npcChains[eventDefId] : null;

            var elementState = (_eventState != null) && _dataCenter.PlayerModel.Level >= _dataCenter.NpcChainsModel.GetMinLevel(eventDefId)
                ? (ElementState) _eventState.state : ElementState.NotAvailable;

            return elementState;
        }

        private void OnDestroy()
        {
            Close();
        }

        /// <summary>
        /// The default sprite shows immediately and stays when the URL is null or empty; otherwise
        /// SpriteLoader loads into the same _icon image.
        /// </summary>
        private void LoadIcon(string url)
        {
            _icon.gameObject.SetActive(true);

            _icon.sprite = _defaultImage;
            _icon.preserveAspect = true;

            if (string.IsNullOrEmpty(url))
                return;

            _iconLoader = SpriteLoader.Create(_icon, url);
            _iconLoader.Load();
        }

        /// <summary>
        /// Returns the card to a neutral look for reuse: handlers drop their callbacks, the color
        /// goes back to default, the stage and timer hidden by InitLocked reappear, set children
        /// are removed, and desaturation or custom materials on the icon and root are reset.
        /// </summary>
        public void Clear()
        {
            if (_availableHandler != null)
                _availableHandler.Dispose();
            
            if (_inProgressHandler != null)
                _inProgressHandler.Dispose();

            _background.color = _colorMap["default"];
            
            _durationTimerContainer.gameObject.SetActive(true);
            _stage.gameObject.SetActive(true);
            
            if (_groupElement != null)
                _groupElement.Clear();
            
            GuiEffect.Reset(_icon.gameObject, this);
            GuiEffect.Reset(gameObject, this);
        }

        /// <summary>
        /// Only delegates to Clear; OnDestroy calls it so the handlers release GoTo when the card
        /// is destroyed.
        /// </summary>
        public void Close()
        {
            Clear();
        }

        /// <summary>
        /// Loads the glow material from Resources on each activation and resets the effect on
        /// deactivation; repeating the current value does nothing.
        /// </summary>
        private void HighlightItem(bool enable)
        {
            if (!_highlighted && enable)
            {
                _highlighted = true;
                
                GuiEffect.SetCustomMaterial(Rect.gameObject, this, Resources.Load<Material>("Materials/TutorialButtonGlow"), true);
            }
            else if (_highlighted && !enable)
            {
                _highlighted = false;
                GuiEffect.Reset(Rect.gameObject, this);
            }
        }

        /// <summary>
        /// CheckState casts stored chain states to these values, so reordering them changes how
        /// records are read.
        /// </summary>
        public enum ElementState
        {
            Available,
            InProgress,
            Completed,
            Locked,
            LockedSetElement,
            NotAvailable
        }
    }
}
