/*
 * Gives a map item selection, dragging on a whole-unit grid and an asynchronously loaded visual
 * object. Selection runs through the shared EventProvider.Selected slot: selecting records a start
 * position, creates the move effect and plays feedback, and deselecting reports any moved position
 * and removes them. A drag snaps the pointer's ground hit to whole units and clamps it inside the
 * build location bounds, then rechecks whether the footprint is vacant. Init must follow
 * SetDataCenter, and the visual object arrives through CreateObject or Preload, after which the
 * collider is copied, local bounds are computed and the menu is built.
 */
using System;
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Common.GuideContent;
using Rambo.Common.Tasks;
using Rambo.Fx;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Input;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Views.Common
{
	public abstract class MapItemBase : MapEffectsContainer, IEffectDataProvider
	{
		/// <summary>
		/// Does nothing without a selection; otherwise the selected item switches state with clear
		/// set, then the shared slot and the event system's clicked object are emptied.
		/// </summary>
		public static void ClearSelection()
		{
			if (EventProvider.Selected == null)
				return;

			EventProvider.Selected.SwitchState(true);
			EventProvider.Selected = null;
			EventSystemManager.SetClickedObject(null);
		}

		public bool Loaded { get; protected set; }

		protected virtual CommonMapItemSettings Settings
		{
			get
			{
				if (_settings == null)
					_settings = GetComponent<CommonMapItemSettings>();

				return _settings;
			}
		}

		protected AudioData AudioData
		{
			get
			{
				if (_audioData == null && _mapObject != null)
					_audioData = _mapObject.GetComponent<AudioData>();

				return _audioData;
			}
		}

		public bool IsValidPos
		{
			get { return _isValidPos; }
			private set { _isValidPos = value; }
		}

		/// <summary>
		/// Throws on a null def or a missing data center. A currently valid item takes its
		/// transform position as start position, which is then passed to the vacancy check with the
		/// item's size.
		/// </summary>
		protected void Init(MapItemDef def)
		{
			if (def == null)
                throw new ArgumentNullException("def");

			if (DataCenter == null)
				throw new System.Exception("dataCenter should not be null. Invoke SetDataCenter method before Init.");

			_def = def;

			_moveable = _def.canMove;
			_minGroundBounds = DataCenter.MapModel.GetBuildLocationBounds().min;
			_maxGroundBounds = DataCenter.MapModel.GetBuildLocationBounds().max;

			if (IsValidPos)
				SaveStartPosition();

			// _curPos.y holds world z, as ReturnToStartPos shows when it rebuilds the transform
			// position.
			_curPos = _startPos != null ? _startPos.Value : transform.position.Vector3ToVector2();
			// Items that cannot move are always marked valid and skip the vacancy check.
			if (!_moveable)
			{
				SetValidPos(true);
				return;
			}

			SetValidPos(DataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos));
		}

		/// <summary>
		/// ValidPosChanged fires only on a real change; since _isValidPos starts true, a first call
		/// with true raises nothing.
		/// </summary>
		protected void SetValidPos(bool valid)
		{
			if (IsValidPos == valid)
				return;

			IsValidPos = valid;
			ValidPosChanged();
		}

		protected virtual void ValidPosChanged()
		{
		}

		/// <summary>
		/// While moving, the ground plane and the menu are hidden; the location view gets the world
		/// position shifted by the collider's ground-level center.
		/// </summary>
		protected virtual void SetLocationMode(LocationMode mode)
		{
			if (ViewData != null && ViewData.GroundPlane != null)
				ViewData.GroundPlane.SetActive(mode != LocationMode.Moving);

			if (_moveEffect != null)
				_moveEffect.SetLocationMode(mode, IsValidPos);

			ShowMenu(IsThisSelected && mode != LocationMode.Moving);

			if (DataCenter != null)
				DataCenter.LocationView.SetLocationMode(mode, transform.position + _centerPoint);
		}

		protected virtual void ShowMenu(bool show)
		{
			if (MenuManager != null)
				MenuManager.ShowMenu(show);
		}

		/// <summary>
		/// Only a selected, movable item reacts, and only to pointer events that hit the ground.
		/// </summary>
		public override void OnDrag(BaseEventData eventData)
		{
			base.OnDrag(eventData);

			if (!_moveable)
				return;

			if (IsThisSelected)
			{
				var pointer = eventData as PointerEventData;
				if (pointer == null)
					return;

				var groundPosition = CameraManager.Instance.GetGroundCollision(pointer.position);

				if (groundPosition == null)
					return;

				// _moveOffset is cleared on every pointer down, so the first drag frame stores the
				// grab offset. Example: item at (10,0,10), hit at (11.3,0,9.6) gives offset
				// (-1.3,0,0.4); a later hit at (14.1,0,9.6) yields (12.8,0,10), rounded to
				// (13,0,10).
				if (_moveOffset == null)
				{
					var position = CameraManager.Instance.GetGroundCollision(pointer.position);

					if (position == null)
						return;

					_moveOffset = transform.position - position;

					PlaySound(AudioLibrary.StartMoving);
				}

				Vector3 newPosition = groundPosition.Value + _moveOffset.Value;
				// Round new position
				newPosition = RoundVector(newPosition);

				// Work is done only when the rounded cell changes. The clamp keeps local bounds
				// inside the ground bounds: with ground min x 0 and _boundsMin x -2, x cannot drop
				// below 2.
				if (!newPosition.Equals(_prevNormPos))
				{
					newPosition = MaxVector(RoundVector(_minGroundBounds - _boundsMin), newPosition);
					newPosition = MinVector(RoundVector(_maxGroundBounds - _boundsMax), newPosition);

					transform.position = newPosition;
					_prevNormPos = newPosition;
					_curPos = newPosition.Vector3ToVector2();
					StartLevitation();

					OnMoved();

					if (!_isDragging)
						_isDragging = true;
				}

				// The event is consumed even when the cell did not change.
				eventData.Use();
			}
		}

		/// <summary>
		/// Rechecks vacancy at the new cell and refreshes the moving mode so the move effect shows
		/// the current validity.
		/// </summary>
		protected virtual void OnMoved()
		{
			var newValidPos = DataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos);
			SetValidPos(newValidPos);
			SetLocationMode(LocationMode.Moving);
		}

		/// <summary>
		/// Adds the Levitation component at most once; StopLevitation destroys it and clears the
		/// reference.
		/// </summary>
		public void StartLevitation()
		{
			if (_levitation == null && _mapObject != null)
				_levitation = _mapObject.AddComponent<Levitation>();
		}

		public void StopLevitation()
		{
			if (_levitation != null)
				Destroy(_levitation);

			_levitation = null;
		}

		protected void SaveStartPosition()
		{
			_startPos = transform.position.Vector3ToVector2();
		}

		protected void PlaySound(AudioLibrary type)
		{
			if (AudioData != null)
				AudioData.Play(type, AudioPriority.Default, false);
		}

		public virtual void PlaySelectedAnimation()
		{
			// Skipped at the lowest quality level.
			if (QualitySettings.GetQualityLevel() == 0)
				return;

			if (_renderHelper != null)
				_renderHelper.PlaySelectAnimation(Settings);
		}

		/// <summary>
		/// Returns early when another item holds the selection. After the base toggle, a non-empty
		/// slot means this item claims the selection; an empty one runs the deselect path.
		/// </summary>
		public override void SwitchState(bool clear = false)
		{
			if (EventProvider.Selected != null && !IsThisSelected)
				return;
			base.SwitchState(clear);

			if (EventProvider.Selected != null)
			{
				EventProvider.Selected = this;

				if (_def != null)
				{
					// The start position is saved only once per selection, so the drag origin
					// survives later toggles while selected.
					if (_startPos == null)
					{
						SaveStartPosition();
						_curPos = _startPos != null ? _startPos.Value : transform.position.Vector3ToVector2();
					}
				}

				if (_moveable)
					CreateEffect(EffectType.Move, OnMoveEffectCreated);

				if (_renderHelper != null)
				{
					if (_def != null)
						DataCenter.MapView.SetHighlightOfAllItemsWithCertainDef<IMapItemView>(_def.type, false);

					_renderHelper.AnimateColors(Color.white, Color.gray, 0.7f, false, null);
				}

				PlaySelectedAnimation();
				PlaySound(AudioLibrary.MapItemSelect);
			}
			else
			{
				// Reports a moved position before _startPos is cleared, since CheckPositionChanged
				// needs it.
				CheckPositionChanged();
				EventProvider.Selected = null;
				_startPos = null;

				if (_moveable)
				{
					StopLevitation();
					DestroyEffect(EffectType.Move);
					_moveEffect = null;
				}

				if (_renderHelper != null)
				{
					_renderHelper.SetDefaultMaterial();
				}

				SetLocationMode(LocationMode.Normal);
			}

			// The looped selection sound is muted whenever nothing is selected.
			if(ViewData != null)
				ViewData.BattleAudio.SetMuteLoopedSelectedSound(EventProvider.Selected == null);

			ShowMenu(IsThisSelected);
		}

		public override void OnPointerDown(BaseEventData eventData)
		{
			base.OnPointerDown(eventData);
			_moveOffset = null;
		}

		/// <summary>
		/// Releasing the pointer ends dragging and reports the new cell if it differs from the
		/// start.
		/// </summary>
		public override void OnPointerUp(BaseEventData eventData)
		{
			_isDragging = false;
			base.OnPointerUp(eventData);
			CheckPositionChanged();
		}

		private void CheckPositionChanged()
		{
			// Nothing fires without a start position or when the item ended where it started.
			if (_startPos != null && !_curPos.Equals(_startPos.Value))
				OnPositionChanged(_curPos);
		}

		/// <summary>
		/// Throws on a null or empty id. A new id cancels any pending load, marks the item unloaded
		/// and requests the asset; the same id with no pending load reruns OnMapObjectInited
		/// directly.
		/// </summary>
		protected void CreateObject(string objId)
		{
			if (string.IsNullOrEmpty(objId))
				throw new ArgumentNullException();

			if (_currentObjId != objId)
			{
				_currentObjId = objId;
				DisposeResource(ref _loadingAsset);
				Loaded = false;
				_loadingAsset = ResourceStorage.Instance.Get<GameObject>(objId);
				_loadingAsset.GetAsset(OnObjectLoaded);
			}
			else
			{
				if (_loadingAsset == null)
					OnMapObjectInited();
			}
		}

		protected DynamicCanvas DynamicCanvas
		{
			get { return DynamicCanvas.Instance; }
		}

		/// <summary>
		/// The menu manager is rebuilt each time; without view data its bottom anchor falls back to
		/// _boundsMax minus (1,0,1).
		/// </summary>
		protected virtual void InitMenu()
		{
			DisposeMenuManager();
			CreateMenuManager();
			if (MenuManager != null)
			{
				MenuManager.Init(Settings, DynamicCanvas, gameObject.transform);
				MenuManager.SetBottomGuiAnchor(ViewData != null ? ViewData.BottomGuiAnchor : _boundsMax - new Vector3(1, 0, 1));
			}

		}

		protected abstract MapItemMenuManager MenuManager { get; }

		protected abstract void CreateMenuManager();

		/// <summary>
		/// Subclasses fill the button map, which is handed to the menu manager in one call.
		/// </summary>
		protected void InitMenuButtons()
		{
			if (MenuManager == null)
				return;

			var btns = new Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction>();
			AddMenuButtons(btns);

			MenuManager.InitButtons(btns);
		}

		protected abstract void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons);

		/// <summary>
		/// Logs an error when no start position exists. IsValidPos is set directly, so
		/// ValidPosChanged is not raised here.
		/// </summary>
		protected void ReturnToStartPos()
		{
			if (_startPos == null)
			{
				Tracer.LogError("Can't return object : " + name + " to start pos. Object has no start rect", TagType.Critical);
				return;
			}

			_curPos = _startPos.Value;
			transform.position = new Vector3(_curPos.x, transform.position.y, _curPos.y);
			IsValidPos = true;
		}

		protected virtual void OnPositionChanged(Vector2 point)
		{
			PlaySound(AudioLibrary.EndMoving);
		}

		/// <summary>
		/// The show animation plays only when no move effect existed yet; later callbacks reuse the
		/// state without re-animating.
		/// </summary>
		protected void OnMoveEffectCreated(GameObject effectObject)
		{
			if (effectObject == null || _def == null)
				return;

			bool effectHadAlreadyCreated = _moveEffect != null;
			_moveEffect = effectObject.GetComponent<MoveEffect>();
			_moveEffect.SetSize(_def.size);
			_moveEffect.ShowAnimated(!effectHadAlreadyCreated);
			_moveEffect.SetLocationMode(LocationMode.Normal, IsValidPos);
		}

		protected bool _moveable = true;
		protected MapItemDef _def;
		private MoveEffect _moveEffect;
		protected Levitation _levitation;
		/// <summary>
		/// Null until the first drag frame after a pointer down.
		/// </summary>
		protected Vector3? _moveOffset;
		protected Vector2? _startPos;
		protected Vector2 _curPos;
		private Vector3 _centerPoint;
		protected Vector3 _boundsMin, _boundsMax;
		/// <summary>
		/// Build location bounds from the map model, cached in Init and used to clamp drags.
		/// </summary>
		protected Vector3 _minGroundBounds, _maxGroundBounds;
		protected Vector3 _prevNormPos;
		private bool _isValidPos = true;
		private AudioData _audioData;
		protected string _currentObjId;
		protected bool _isDragging;
		private CommonMapItemSettings _settings;

		protected virtual void OnMapObjectInstantiated()
		{
		}

		/// <summary>
		/// CopyCollider must run before UpdateLocalBounds, because the bounds are centered on
		/// _centerPoint. With view data, menu setup waits until terrain has loaded.
		/// </summary>
		protected override void OnObjectLoaded(GameObject obj)
		{
			base.OnObjectLoaded(obj);
			OnMapObjectInstantiated();

			CopyCollider();
			UpdateLocalBounds();

			if (ViewData == null)
                OnMapObjectInited();
			else
				ViewData.LoadTerrain(OnMapObjectInited);

			if (ViewData != null)
				ViewData.BattleAudio.StartLoopedSelectedSound(true);
		}

		/// <summary>
		/// Obstacles are never preloaded. The preload prefab is used only if no map object exists
		/// when it arrives.
		/// </summary>
		protected void Preload(MapItemDef mapItemDef)
		{
			if (mapItemDef.type == "obstacle")
				return;

			if (mapItemDef.preloadPrefabId == null)
			{
				Tracer.LogWarning("No preloadPrefabId for " + name, TagType.Critical);
				return;
			}
			
			DisposeResource(ref _loadingPreloadAsset);

			_loadingPreloadAsset = ResourceStorage.Instance.Get<GameObject>(mapItemDef.preloadPrefabId);
			_loadingPreloadAsset.GetAsset(asset =>
			{
				if (_mapObject == null)
					OnObjectLoaded(asset);
			});
		}

		public virtual void Preload()
		{
			Preload(_def);
		}

		protected virtual void OnMapObjectInited()
		{
			Loaded = true;
			InitAndShowMenu();
		}

		protected void InitAndShowMenu()
		{
			InitMenu();
			InitMenuButtons();
			ShowMenu(IsThisSelected);
		}

		private void DisposeMenuManager()
		{
			if (MenuManager == null)
				return;

			MenuManager.Dispose();
		}

		protected override void OnDispose()
		{
			SetLocationMode(LocationMode.Normal);
			DisposeMenuManager();
			base.OnDispose();
		}

		/// <summary>
		/// Half extents come from the collider but are replaced by the def size when a def exists:
		/// size 4 with center (0.5,0,0.5) gives min (-1.5,0,-1.5) and max (2.5,0,2.5).
		/// </summary>
		private void UpdateLocalBounds()
		{
			if (GetComponent<Collider>() != null)
			{
				Vector3 size = new Vector3(GetComponent<Collider>().bounds.size.x / 2, 0, GetComponent<Collider>().bounds.size.z / 2);
				if (_def != null)
					size = new Vector3(1, 0, 1) * _def.size / 2;
				_boundsMin = _centerPoint - size;
				_boundsMax = _centerPoint + size;
			}
		}

		protected Vector3 MinVector(Vector3 vector1, Vector3 vector2)
		{
			return new Vector3(
				Mathf.Min(vector1.x, vector2.x),
				Mathf.Min(vector1.y, vector2.y),
				Mathf.Min(vector1.z, vector2.z)
			);
		}

		protected Vector3 MaxVector(Vector3 vector1, Vector3 vector2)
		{
			return new Vector3(
				Mathf.Max(vector1.x, vector2.x),
				Mathf.Max(vector1.y, vector2.y),
				Mathf.Max(vector1.z, vector2.z)
			);
		}

		protected Vector3 RoundVector(Vector3 vector)
		{
			return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z));
		}

		/// <summary>
		/// Only a BoxCollider is moved from the loaded object onto this item; its center's y is
		/// zeroed so bounds lie on the ground plane.
		/// </summary>
		private void CopyCollider()
		{
			if (_mapObject == null)
				return;

			BoxCollider collider = _mapObject.GetComponent<Collider>() as BoxCollider;
			if (collider != null)
			{
				BoxCollider myCollider = gameObject.EnsureComponent<BoxCollider>();
				myCollider.size = collider.size;
				_centerPoint = myCollider.center = collider.center;
				_centerPoint.y = 0;
				Destroy(collider);
			}
		}

		/// <summary>
		/// Does nothing if already selected; otherwise clears any other selection, selects this
		/// item and registers it as the clicked object.
		/// </summary>
		public void SetSelected()
		{
			if (IsThisSelected)
				return;

			ClearSelection();
			SwitchState();
            EventSystemManager.SetClickedObject(gameObject);
		}
	}
}
