/*
 * Shows a range indicator as two scaled circles plus a mesh whose transparency marks whether a
 * minimum range exists, and removes it after an end animation. On the lowest quality level, Awake
 * disables the animator and the hide call destroys the object at once.
 */
using System.Collections;
using UnityEngine;

namespace Rambo.Fx
{
	public class CircleRange : MonoBehaviour
	{
		private const float zero = 0.001f;

		[SerializeField]
		private GameObject internalCircle;
		[SerializeField]
		private GameObject externalCircle;
		[SerializeField]
		private GameObject rangeMesh;
		[SerializeField]
		private Animator _animator;

		void Awake()
		{
			if(QualitySettings.GetQualityLevel() == 0)
			{
				GetComponent<Animator>().enabled = false;
			}
		}

		/// <summary>
		/// Ranges are in hundredths of a unit, e.g. 250 scales to 2.5. A minimum of zero or less is
		/// clamped to 0.001 so the inner circle keeps a non-zero scale, and the mesh transparency
		/// factor is set to 1. Any positive minimum sets it to 0.
		/// </summary>
		public void SetRange(int minRange, int maxRange)
		{
			var minrangeFloat = minRange / 100.0f;
			var maxRangeFloat = maxRange / 100.0f;

			if (minrangeFloat <= zero)
			{
				minrangeFloat = zero;
				SetTransparent(1.0f);
			}
			else
			{
				SetTransparent(0.0f);
			}

			if (internalCircle != null)
			{
				internalCircle.transform.localScale = Vector3.one * minrangeFloat;
			}

			if (externalCircle != null)
			{
				externalCircle.transform.localScale = Vector3.one * maxRangeFloat;
			}
		}

		private void SetTransparent(float transparency)
		{
			if (rangeMesh != null)
			{
				var rangeRenderer = rangeMesh.GetComponent<Renderer>() as SkinnedMeshRenderer;
				if (rangeRenderer != null)
				{
					rangeRenderer.material.SetFloat("_TransparentFactor", transparency);
				}
			}
		}

		public void PlayHideAnimationAndDestroy()
		{
			if (QualitySettings.GetQualityLevel() == 0)
			{
				Destroy(this.gameObject);
				return;
			}
			
			_animator.Play("End");
			StartCoroutine(DestroyAfterPlay());
		}

		private IEnumerator DestroyAfterPlay()
		{
			// Waits a frame before each check so the state reflects the End animation. It destroys
			// the object only once the animation has played through and no transition is running.
			AnimatorStateInfo stateInfo;
			
			do
			{
				yield return null;
				stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
			}
			while(stateInfo.normalizedTime < 1.0f || _animator.IsInTransition(0));
			
			Destroy(this.gameObject);
		}
	}
}
