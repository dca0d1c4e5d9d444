/*
 * Switches an NPC chain base's visuals between render helpers registered per state, and plays a
 * level-up particle effect. Awake registers the default and passed helpers and keeps only the one
 * matching the current state active. Setting State toggles all registered helpers so only the
 * matching one stays on. Effects requested while the object is inactive in the hierarchy are
 * queued and played in Start.
 */
using System;
using System.Collections.Generic;
using Rambo.Fx;
using UnityEngine;

namespace Rambo.GlobalMap
{
    public class NpcChainBase : MonoBehaviour
    {
        [SerializeField] Effects effects;

        [SerializeField] RenderHelper _defaultRenderHelper;

        [SerializeField] RenderHelper _passedRenderHelper;

        NpcChainBaseState _currentState;

        List<ParticleSystem> _pendingEffects = new List<ParticleSystem>();
        
        readonly IDictionary<NpcChainBaseState, RenderHelper> _renderHelpers =
            new Dictionary<NpcChainBaseState, RenderHelper>();

        /// <summary>
        /// Null when no helper was registered for the current state, for example because its
        /// serialized field was left empty.
        /// </summary>
        public RenderHelper RenderHelper => _renderHelpers.ContainsKey(_currentState) ? _renderHelpers[_currentState] : null;

        public NpcChainBaseState State
        {
            get { return _currentState; }
            set
            {
                // Assigning the same state does nothing, so helpers are toggled only on an actual
                // change.
                if (_currentState == value)
                {
                    return;
                }
                _currentState = value;
                StateChanged();
            }
        }
        
        private void StateChanged()
        {
            foreach (var kv in _renderHelpers)
            {
                kv.Value.gameObject.SetActive(kv.Key == State);
            }
        }
        
        private void Awake()
        {
            RegisterHelper(NpcChainBaseState.Default, _defaultRenderHelper);
            RegisterHelper(NpcChainBaseState.Passed, _passedRenderHelper);
        }

        private void Start()
        {
            // Plays each queued effect and returns true, so RemoveAll also empties the queue.
            _pendingEffects.RemoveAll(effect =>
            {
                effect.Play();
                return true;
            });
        }

        private void RegisterHelper(NpcChainBaseState state, RenderHelper renderHelper)
        {
            if (renderHelper == null)
            {
                return;
            }

            renderHelper.gameObject.SetActive(state == _currentState);
            _renderHelpers[state] = renderHelper;
        }

        private void PlayEffect(ParticleSystem effect)
        {
            if (effect == null)
            {
                return;
            }
            if (!gameObject.activeInHierarchy)
            {
                _pendingEffects.Add(effect);
                return;
            }
            effect.Play();
        }

        public void PlayLevelUpEffect()
        {
            PlayEffect(effects.LevelUp);
        }
        
        [Serializable]
        class Effects
        {
            public ParticleSystem LevelUp;
        }
    }
}
