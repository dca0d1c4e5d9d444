using System.Collections;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	/// <summary>
	/// Base for markers placed sideways by a progress fraction of this view's width.
	/// </summary>
	public abstract class HeadhuntingMovableView<T> : GuiView<T> where T : HeadhuntingMovableViewModel
	{
		[SerializeField]
		protected RectTransform _movingObject;

		private bool _firstMoveComplete;
		private RectTransform _rectTransform;

		protected HeadhuntingMovableView()
		{
		}

		protected float PixelPerScreen => _rectTransform.rect.width;

		private float Progress
		{
			get => default(float);
			set
			{
				// Coroutines cannot start on inactive objects, so updates while hidden are dropped
				// until Start or OnEnable reapplies them.
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(Move(value));
				}
			}
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			Bind(() => Progress, (T vm) => vm.Progress);
		}

		public override void OnCreate()
		{
			base.OnCreate();
			_rectTransform = GetComponent<RectTransform>();
		}

		protected override void Start()
		{
			base.Start();
			if (ContainsViewModel)
			{
				// Applies progress that may have been set before the object became active.
				Progress = ViewModel.Progress;
			}
		}

		private void OnEnable()
		{
			// Reapplies progress that may have changed while the object was hidden.
			if (_firstMoveComplete && ContainsViewModel)
			{
				Progress = ViewModel.Progress;
			}
		}

		protected IEnumerator Move(float relativeProgress)
		{
			if (!_firstMoveComplete)
			{
				_firstMoveComplete = true;
				// The first move waits a frame so layout has produced real rect sizes.
				yield return new WaitForEndOfFrame();
			}

			//position on enemy clan milestone depending on the points
			var sizeDelta = _movingObject.rect.size;
			// Centres the object on the progress point; e.g. 0.5 on 400 px with a 40 px object
			// gives a left edge of 180.
			var pos = new Vector2(relativeProgress * PixelPerScreen - sizeDelta.x / 2,
				_movingObject.offsetMin.y);
			_movingObject.offsetMin = pos;
			// Width is kept by setting both offsets from the same size.
			_movingObject.offsetMax = pos + sizeDelta;
			OnMove();
		}

		protected virtual void OnMove()
		{
			//to override methods that need to be called after moving
		}
	}
}
