/*
 * Runs a placement tool for putting a hero down, using a temporary "heroPlace" map item the player
 * drags, with Accept and Cancel buttons. Init takes its dependencies as arguments, creates the
 * idle prefab and selects the tool; OnMapObjectInited loads the hero model under
 * EffectPoint/HeroPlace and adds a move effect and, for heroes with a ranged skill effect, a range
 * circle. Dragging moves the tool on the ground grid, or, beyond the far z bound outside carrier
 * state, raycasts for a training ground and snaps to its hero place. Every mode change recomputes
 * and highlights the items the hero would boost at the current position. Accepting closes the tool
 * and passes the target, outside flag and position to PlacingHeroController.FinishHeroPlacement.
 */
using Rambo.Common;
using Rambo.Configuration;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Gui.Controllers;
using Rambo.Models;
using static Rambo.Models.HeroEffectManager.MapHeroEffectManager;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Rambo.Tools
{
    public class HeroTool : MapItemBase
    {
        /// <summary>
        /// Hero being replaced, or null when none; only forwarded to FinishHeroPlacement.
        /// </summary>
        private int? _replacingHeroId;
        private int _heroId;
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private HeroLoader _loader;
        /// <summary>
        /// True while the drag is past the far z bound outside carrier state, where the target is a
        /// training ground held in _tgView instead of a map cell.
        /// </summary>
        private bool _isOutside = false;
        private TrainingGroundView _tgView;
        private HeroActionData _currentHeroActionData;
        private HeroActionData _targetHeroActionData;
        private LocationMapItemMenuManager _menuManager;
        private MapItemLocation _mapItemLocation;

        protected override IDataCenter DataCenter
        {
            get
            {
                // Returns the field set by Init, so it is null until Init runs.
                return _dataCenter;
            }
        }
        protected override MapItemMenuManager MenuManager
        {
            get
            {
                if (_menuManager == null)
                {
                    _menuManager = gameObject.AddComponent<LocationMapItemMenuManager>();
                }
                return _menuManager;
            }
        }
        protected override void CreateMenuManager()
        {
        }

        protected override void OnDispose()
        {
            // Stops any hero load still in progress before base disposal.
            if (_loader != null)
            {
                _loader.StopLoadingHero();
            }
            base.OnDispose();
        }

        public void Init(int heroId, IDataCenter dataCenter, HeroActionData currentHeroActionData, HeroActionData targetHeroActionData, ISharedLogic logic, IGuiManager guiManager, int? replacingHeroId = null)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            // _dataCenter must already be set here, because the DataCenter property just returns
            // that field.
            _mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, _logic, DataCenter);

            _currentHeroActionData = currentHeroActionData;
            _targetHeroActionData = targetHeroActionData;

            // The base item is always the "heroPlace" def, whatever the hero.
            Init(_logic.Defs.mapItems["heroPlace"]);
            _heroId = heroId;
            _replacingHeroId = replacingHeroId;
            _guiManager = guiManager;

            CreateObject(_def.levels[0].states["idle"].prefabId);
            EventProvider.Selected = this;

            HeroModel hero = DataCenter.HeroesModel.Heroes[_heroId];
            // Decides whether OnMapObjectInited adds a range circle.
            _hasRangeEffect = hero.HasRangedSkillEffect();
        }

        private bool _hasRangeEffect;

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            SetLocationMode(LocationMode.Buying);
            CreateEffect(EffectType.Move, OnMoveEffectCreated);
            // The loader is created once and reused if the map object is initialised again.
            if (_loader == null)
            {
                _loader = new HeroLoader(DataCenter, transform.Find("EffectPoint/HeroPlace"), false);
            }

            // The hero def id comes from the player's own hero data keyed by _heroId; a missing
            // hero makes the indexer throw.
            string defId = _logic.Data.self.heroes[_heroId].defId;
            _loader.LoadHero(defId);
            if (_hasRangeEffect)
            {
                CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
            }
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            CircleRange circleRange = effectObject.GetComponent<CircleRange>();

            HeroModel hero = DataCenter.HeroesModel.Heroes[_heroId];

            // The ring always starts at 0 and reaches the hero's effect radius.
            circleRange.SetRange(0, hero.GetEffectRadius());
        }

        protected override void SetLocationMode(LocationMode mode)
        {
            base.SetLocationMode(mode);
            HeroModel hero = DataCenter.HeroesModel.Heroes[_heroId];
            // The position is truncated to whole cells, e.g. (7.9, 3.4) is looked up as (7, 3).
            Dictionary<int, List<HeroEffect>> affectedItems = DataCenter.MapModel.HeroEffectManager.GetAffectedItems(hero, (int)_curPos.x, (int)_curPos.y);
            DataCenter.MapView.SetBoostedItems(hero.Id, affectedItems);
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            buttons[CanvasButtonType.Cancel] = OnCanceled;
            buttons[CanvasButtonType.Accept] = OnAccepted;
        }

        public void OnAccepted()
        {
            // Close runs first, clearing the highlights and destroying the tool at frame end,
            // before the placement is finished with the last dragged state.
            Close();
            PlacingHeroController.FinishHeroPlacement(_logic, DataCenter, _guiManager, _currentHeroActionData, _targetHeroActionData, _heroId, _isOutside, _tgView, transform.position, _replacingHeroId, _mapItemLocation, null);
        }

        public void OnCanceled()
        {
            Close();
        }

        private void Close()
        {
            GameObject.Destroy(this.gameObject);
            // Calls the base directly: the override would recompute boosted items just before the
            // next line clears them.
            base.SetLocationMode(LocationMode.Normal);
            DataCenter.MapView.ClearBoostedItems();
        }

        protected override void ValidPosChanged()
        {
            if (_menuManager != null)
            {
                _menuManager.EnableButton(CanvasButtonType.Accept, IsValidPos);
            }
        }

        public override void OnPointerClick(BaseEventData eventData)
        {
            if (IsThisSelected)
            {
                return;
            }
            base.OnPointerClick(eventData);
        }

        public override void SwitchState(bool clear = false)
        {
            if (clear)
            {
                Close();
            }
        }

        public override void OnPointerUp(BaseEventData eventData)
        {
            // Outside the map, validity was already set from the training ground during the drag,
            // so the mode is plain Normal.
            if (_isOutside)
            {
                SetLocationMode(LocationMode.Normal);
            }
            else
            {
                SetLocationMode(IsValidPos ? LocationMode.Normal : LocationMode.NonValidPos);
            }
            base.OnPointerUp(eventData);
        }

        public override void OnDrag(BaseEventData eventData)
        {
            _pressTime = -1;
            // A non-moveable tool ignores drags entirely.
            if (!_moveable)
            {
                return;
            }

            if (IsThisSelected)
            {
                PointerEventData pointerEventData = eventData as PointerEventData;
                if (pointerEventData == null)
                {
                    return;
                }

                // Drags whose pointer does not hit the ground are ignored without consuming the
                // event.
                Vector3? nullableCollision = CameraManager.Instance.GetGroundCollision(pointerEventData.position);
                if (nullableCollision == null)
                {
                    return;
                }

                // The offset is taken on the first drag step and kept, so the item keeps its
                // distance from the pointer.
                if (_moveOffset == null)
                {
                    Vector3? position = CameraManager.Instance.GetGroundCollision(pointerEventData.position);
                    if (position == null)
                    {
                        return;
                    }
                    _moveOffset = transform.position - position.Value;
                }
                // Example: tool at (10,0,5), first hit (9.6,0,4.8) gives offset (0.4,0,0.2); a
                // later hit (11.6,0,6.8) gives (12,0,7).
                Vector3 normalCollision = nullableCollision.Value + _moveOffset.Value;
                Vector3 roundedPos = RoundVector(normalCollision);
                Vector3 newPos;

                // Nothing moves while the rounded position equals the last position applied.
                if (!roundedPos.Equals(_prevNormPos))
                {
                    // Positions short of the far z bound, or any position in carrier state, stay
                    // on the ground grid.
                    if (roundedPos.z < _maxGroundBounds.z || GameStateTools.IsCarrier(GameStateManager.GameState))
                    {
                        newPos = normalCollision;

                        newPos.z = roundedPos.z;

                        // z is clamped into min to max-1, e.g. with a maximum of 40 a rounded 41
                        // becomes 39.
                        if (roundedPos.z < _minGroundBounds.z)
                        {
                            newPos.z = _minGroundBounds.z;
                        }
                        else if (roundedPos.z > _maxGroundBounds.z - 1)
                        {
                            newPos.z = _maxGroundBounds.z - 1;
                        }

                        // x is clamped the same way; inside the range it takes the rounded value,
                        // while y keeps the raw collision height.
                        if (roundedPos.x > _maxGroundBounds.x - 1)
                        {
                            newPos.x = _maxGroundBounds.x - 1;
                        }
                        else if (roundedPos.x < _minGroundBounds.x)
                        {
                            newPos.x = _minGroundBounds.x;
                        }
                        else
                        {
                            newPos.x = roundedPos.x;
                        }

                        // Validity and mode are updated only after a start position exists;
                        // IsVacantPlace is given the def size and that start position.
                        if (_startPos != null)
                        {
                            _curPos = Converter.Vector3ToVector2(newPos);
                            SetValidPos(DataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos.Value));
                            SetLocationMode(LocationMode.Moving);
                        }
                        // Back on the grid, any training-ground target from an earlier step is
                        // dropped.
                        _tgView = null;
                        _isOutside = false;
                    }
                    else
                    {
                        _isOutside = true;
                        // The training ground is found by raycast from the screen point, not from
                        // the world collision.
                        _tgView = GetTraningGround(pointerEventData.position);

                        if (_startPos != null)
                        {
                            if (_tgView != null && !_tgView.HasHero)
                            {
                                if (_tgView.HeroPlace != null)
                                {
                                    // Snaps to the free ground's hero place, shifted half a cell
                                    // on x and z; otherwise the raw collision is used.
                                    normalCollision = _tgView.HeroPlace.position - new Vector3(0.5f, 0, 0.5f);
                                }
                            }
                            _curPos = Converter.Vector3ToVector2(normalCollision);
                            // Valid only when a training ground is found and has no hero.
                            SetValidPos(_tgView != null && !_tgView.HasHero);
                            SetLocationMode(LocationMode.Normal);
                        }
                        newPos = normalCollision;
                    }
                    transform.position = newPos;
                    _prevNormPos = newPos;
                };

                // Marks the event as used once the selected tool has handled the drag.
                pointerEventData.Use();
            }
        }

        public TrainingGroundView GetTraningGround(Vector2 position)
        {
            // Rays go through the local island camera; RaycastAll returns hits in no guaranteed
            // order, so with several grounds under the ray any of them may be returned.
            Ray ray = CameraManager.Instance.GetCameraGameObject(Rambo.Common.CameraType.LocalIsland).GetComponent<Camera>().ScreenPointToRay(position);
            RaycastHit[] hits = Physics.RaycastAll(ray);
            foreach (RaycastHit hit in hits)
            {
                // Looks in the hit collider's children too, so a collider on a parent object still
                // finds the view.
                TrainingGroundView tgView = hit.collider.gameObject.GetComponentInChildren<TrainingGroundView>();
                if (tgView != null)
                {
                    return tgView;
                }
            }
            return null;
        }

        protected override void ShowMenu(bool show)
        {
            // The requested flag is ignored: the menu is shown exactly when this tool is selected.
            base.ShowMenu(IsThisSelected);
        }
    }
}
