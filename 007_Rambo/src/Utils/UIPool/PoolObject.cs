/*
 * Pooled UI item that returns itself through its base pool. On Deinit it goes back under its
 * stored parent with its transform reset and the object hidden.
 */
using UnityEngine;
using Rambo.Common.Pool;

namespace Rambo.Utils.UIPool
{
    public class PoolObject : PoolableMonoBehaviour
    {
	    private Transform deinitParent;

		public void Unspawn()
		{
			ReturnToPool();
		}

		public override void Deinit()
		{
			transform.SetParent(deinitParent);
			transform.localPosition = Vector3.zero;
			transform.localEulerAngles = Vector3.zero;
			transform.localScale = Vector3.one;
			gameObject.SetActive(false);
		}

		public void SetDeinitParent(Transform deinitParent)
		{
			this.deinitParent = deinitParent;
		}
    }
}
