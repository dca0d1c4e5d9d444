using System;
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    /// <summary>
    /// Animates an effect's mesh from BeginAnimation; OnDone tells when the animation has played
    /// out.
    /// </summary>
    public abstract class EffectMeshAnimator : MonoBehaviour
    {
        public event Action OnDone;

        public abstract void BeginAnimation();

        public abstract void EndAnimation();

        protected void Done()
        {
            if (OnDone != null)
                OnDone();
        }
    }
}
