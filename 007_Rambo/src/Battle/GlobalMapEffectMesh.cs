/*
 * Plays a one-shot effect animation found on a child object, then removes the effect. Start
 * subscribes to the animator's completion and starts it, completion destroys this game object, and
 * OnDestroy detaches the handler and raises OnFinish.
 */
using System;
using Elravan.Log;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle
{
    public class GlobalMapEffectMesh : MonoBehaviour
    {
        public event Action OnFinish;

        protected EffectMeshAnimator _meshAnimator;

        private void Start()
        {
            _meshAnimator = GetComponentInChildren<EffectMeshAnimator>();
            // Without an animator the error is logged and this component never destroys its own
            // object.
            if (_meshAnimator == null)
            {
                Tracer.LogError("GlobalMapEffectMesh has no EffectMeshAnimator Component", TagType.Map);
                return;
            }

            _meshAnimator.OnDone += OnAnimDone;
            _meshAnimator.BeginAnimation();
        }

        private void OnDestroy()
        {
            if (_meshAnimator != null)
            {
                _meshAnimator.OnDone -= OnAnimDone;
            }

            // This runs on any destruction, including one from elsewhere; clearing the event
            // afterwards keeps subscribers from being called again.
            OnFinish?.Invoke();
            OnFinish = null;
        }

        protected void OnAnimDone()
        {
            Destroy(gameObject);
        }
    }
}
