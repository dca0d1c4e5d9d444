/*
 * Turns touches into callbacks, polled every frame through UpdateProvider once OnContainerSet
 * subscribes OnUpdate. TapDone subscribers wait in a pending list and join the invoked delegate
 * only at the end of an update. SetAction registers a WorldTargetTapHandler that fires when the
 * first touch hits the ground within its radius; disposed handlers are dropped on a later touch.
 * Dispose and Reset clear all handlers.
 */
using System;
using System.Collections.Generic;

using Elravan.Common;
using UnityEngine;

using ExtendedEventTrigger = Rambo.Input.ExtendedEventTrigger;
using EventSystemManager = Rambo.Input.EventSystemManager;

namespace Rambo.Tutorial
{
	/// <summary>
	/// Service for tracking taps on buttons in UI or on map
	/// </summary>
	public class TapProvider: ServiceBase, ITapProvider
	{
		private Action _approvedTapDoneHandlers;
		private readonly List<Action> _pendingTapDoneHandlers = new List<Action>();
		private readonly List<WorldTargetTapHandler> _targetTapHandlers = new List<WorldTargetTapHandler>();

		public event Action TapDone
		{
			add { _pendingTapDoneHandlers.Add(value); }
			remove
			{
				// Removal checks the pending list first, so a handler can be removed before it was
				// ever approved.
				if (_pendingTapDoneHandlers.Remove(value)) return;
				_approvedTapDoneHandlers -= value;
			}
		}
		
		public bool IsTouched
		{
			get { return AnyButtonMousePressed(); }
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			UpdateProvider.Instance.SubscribeUpdate(OnUpdate);
		}

		protected override void OnDispose()
		{
			UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
			ClearHandlers();
			base.OnDispose();
		}

		#region ITapProvider methods
		public WorldTargetTapHandler SetAction(Action action, Vector3 clickPoint, float radius)
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}

			var handler = new WorldTargetTapHandler(clickPoint, radius, action);
			_targetTapHandlers.Add(handler);
			return handler;
		}
		#endregion

		private void ClearHandlers()
		{
			_pendingTapDoneHandlers.Clear();
			_approvedTapDoneHandlers = null;
			_targetTapHandlers.Clear();
		}

		private void OnUpdate()
		{
			// A held touch counts on every frame, so callbacks run once per frame for as long as a
			// finger stays down.
			if (_approvedTapDoneHandlers != null || _targetTapHandlers.Count > 0)
			{
				if (AnyButtonMousePressed())
				{
					#region Old tapping style
					if (_approvedTapDoneHandlers != null)
						_approvedTapDoneHandlers();
					#endregion

					#region Global map tapping style
					TryHandleTargetTap(GetClickPosition());
					#endregion
				}
			}

			// Pending handlers are approved after the tap check, so one added during this frame,
			// even from a callback above, first fires on a later frame.
			for (var i = _pendingTapDoneHandlers.Count - 1; i >= 0; i--)
			{
				_approvedTapDoneHandlers += _pendingTapDoneHandlers[i];
				_pendingTapDoneHandlers.RemoveAt(i);
			}
		}

		private Vector3 GetClickPosition()
		{
			// Only the first touch is used; its screen position is a Vector2 widened to Vector3
			// with z set to 0.
			return UnityEngine.Input.touches[0].position;
		}

		private bool AnyButtonMousePressed()
		{
			return UnityEngine.Input.touches.Length > 0;
		}

		private bool CheckGlobalTap(WorldTargetTapHandler data, Vector2 click)
		{
			// The screen point is projected onto the ground, and no hit means no match. Example: a
			// ground hit 3 units from the center with radius 5 counts as a tap.
			Vector3? v = Common.CameraManager.Instance.GetGroundCollision(click);
			if (v != null)
			{
				if ((v.Value - data.CenterPoint).magnitude <= data.Radius)
					return true;
			}
			return false;
		}

		private bool IsMousePressed(int id)
		{
			return UnityEngine.Input.GetMouseButton(id);
		}

		private bool TryHandleTargetTap(Vector2 tapPosition)
		{
			bool anyInvoked = false;
			//Удалим уже отстрелявшие
			for (var i = _targetTapHandlers.Count - 1; i >= 0; i--)
			{
				if (_targetTapHandlers[i].IsDisposed)
				{
					_targetTapHandlers.RemoveAt(i);
				}
			}

			// A callback that subscribes a new handler here does not affect this pass, which
			// enumerates a snapshot of the list.
			foreach (var tapHandler in _targetTapHandlers.ToArray())
			{
				// Every handler whose area contains the touch fires, not just the first one.
				if (CheckGlobalTap(tapHandler, tapPosition))
				{
					tapHandler.OnClick();
					anyInvoked = true;
				}
			}

			return anyInvoked;
		}

		/// <summary>
		/// Unlike disposing, a reset keeps the update subscription.
		/// </summary>
		void IResettable.Reset()
		{
            ClearHandlers();
        }
	}
}
