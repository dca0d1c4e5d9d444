/*
 * Base view for objects on the battle map. It holds the definition and level, an optional health
 * bar with a buff bar, and shows stun, freeze, burn and heal states by spawning effect prefabs as
 * children and toggling extra materials through a RenderHelper. Awake sets up the RenderHelper
 * before the effect and highlight calls use it, and Init then wires in the effect manager and
 * health bar. Freeze and its fade-out share a material entry and a coroutine handle, so a new
 * freeze cancels a pending fade. Subclasses extend SetTarget, ApplyEffect, Dead and OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Fx;
using Elravan.Audio;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle.Fx;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Fx;
using evtedor.battle;
using RSG;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class MapItem : MonoBehaviour
    {
        private RenderHelper _renderHelper;
        protected GameObject _freeze;
        protected GameObject _damageStun;
        private Coroutine _unfreezeCoroutine;
        private GameObject _burn;
        private GameObject _hitHeal;
        protected LocationEffectManager _effectManager;
        private HealthBar _healthBar;
        private BuffBar _buffBar;
        protected float _curHealth;
        /// <summary>
        /// For each child Animation found when a stun was applied, records whether it was playing
        /// then, so that removing the stun replays only those.
        /// </summary>
        private Dictionary<Animation, bool> _animations;

        protected MaterialCopyCollection _materials = new MaterialCopyCollection();
        
        /// <summary>
        /// Freeze and Unfreeze switch emission on whatever this holds; it is reset to empty when an
        /// unfreeze finishes.
        /// </summary>
        private ParticleSystem[] _freezeParticles = new ParticleSystem[0];
        
        protected AudioData AudioData { get; private set; }
        public ViewData ViewData { get; private set; }
        public MapObjectDef Definition { get; private set; }
        public int Level { get; private set; }

        public int ObjectId { get; set; }

        /// <summary>
        /// Reuses the ViewData, AudioData and RenderHelper components already attached; a missing
        /// ViewData or AudioData leaves that property null.
        /// </summary>
        protected virtual void Awake()
        {
            var oldData = gameObject.GetComponent<ViewData>();
            if (oldData != null)
            {
                ViewData = oldData;
            }
            var oldAudio = gameObject.GetComponent<AudioData>();
            if (oldAudio != null)
            {
                AudioData = oldAudio;
            }
            var renderHelper = gameObject.GetComponent<RenderHelper>();
            if (renderHelper != null)
            {
                _renderHelper = renderHelper;
            }
            else
            {
                // The added RenderHelper is stored once set up with the item's renderer, so the
                // material, highlight and heal calls can use it.
                var addedHelper = gameObject.AddComponent<RenderHelper>();
                var itemRenderer = gameObject.GetComponentInChildren<Renderer>();
                if (itemRenderer != null)
                {
                    addedHelper.Init(itemRenderer, itemRenderer.sharedMaterial);
                    _renderHelper = addedHelper;
                }
            }
        }

        public void Init(MapObjectDef def, int level)
        {
            Level = level;
            Definition = def;
        }

        /// <summary>
        /// Definition and level are always set; with no health bar the method returns early, so no
        /// buff bar is created and SetBuffState later does nothing.
        /// </summary>
        public virtual void Init(
            LocationEffectManager effectManager,
            HealthBar healthBar,
            MapObjectDef def,
            int level,
            string stateId,
            bool battle = false)
        {
            Init(def, level);
            _effectManager = effectManager;
            _healthBar = healthBar;

            if (_healthBar == null)
            {
                return;
            }

            // Health starts at 1, a BuffBar is created under the health bar's transform, and the
            // same color is used for all three bar colors.
            _curHealth = 1f;
            var color = new Color(0.39453125f, 0.453125f, 0.90234375f);
            _buffBar = ResourceStorage.Instance.Get<GameObject>("BuffBar").Asset
                .InstantiateInParent<BuffBar>(_healthBar.transform, false);
            _healthBar.Init(color, color, color);
        }

        public virtual void SetTarget(Transform target)
        {
        }

        /// <summary>
        /// Applying creates at most one stun effect instance, so repeated applies do not stack;
        /// removing it destroys that instance.
        /// </summary>
        public void Stun(GameObject effectPrefab, Material extramaterial, bool apply)
        {
            if (apply)
            {
                if (_damageStun == null)
                {
                    _damageStun = effectPrefab.InstantiateInParent(transform, false);
                }
            }
            else if (_damageStun != null)
            {
                Destroy(_damageStun);
                _damageStun = null;
            }

            var animations = GetComponentsInChildren<Animation>();
            if (apply)
            {
                // Each apply starts a fresh record, so only the playing states seen at the latest
                // apply are restored.
                _animations = new Dictionary<Animation, bool>();
            }
            foreach (var animation1 in animations)
            {
                if (apply)
                {
                    _animations.Add(animation1, animation1.isPlaying);
                    animation1.Stop();
                }
                else if (_animations.ContainsKey(animation1) && _animations[animation1])
                {
                    animation1.Play();
                }
            }
        }

        /// <summary>
        /// When freezing while the fade-out is still running, the fade is stopped, _ParticleSpawn
        /// is set back to 1 and emission is turned on again, so the item returns to fully frozen
        /// before the effect is reapplied. Unfreezing does not happen at once; it only starts the
        /// fade coroutine.
        /// </summary>
        public virtual void Freeze(GameObject effectPrefab, Material extraMaterial, bool freezed)
        {
            if (freezed)
            {
                var mat = _materials.Get(extraMaterial);
                if (_unfreezeCoroutine != null)
                {
                    StopCoroutine(_unfreezeCoroutine);
                    _unfreezeCoroutine = null;
                    mat.SetFloat("_ParticleSpawn", 1f);
                    foreach (var particle in _freezeParticles)
                    {
                        var em = particle.emission;
                        em.enabled = true;
                    }
                }
                ApplyEffect(ref _freeze, effectPrefab, mat, true);
            }
            else
            {
                _unfreezeCoroutine = StartCoroutine(Unfreeze(effectPrefab, extraMaterial));
            }
        }

        IEnumerator Unfreeze(GameObject effectPrefab, Material baseMaterial)
        {
            var startTime = Time.time;

            var mat = _materials.Get(baseMaterial);
            foreach (var particle in _freezeParticles)
            {
                var em = particle.emission;
                em.enabled = false;
            }
            while (Time.time < startTime + 1f)
            {
                // Elapsed time is the Lerp factor, so the fade lasts one second; for example, 0.25
                // s in, the value is 0.75.
                mat.SetFloat("_ParticleSpawn", Mathf.Lerp(1f, 0f, Time.time - startTime));
                yield return null;
            }
            // The material entry is removed before ApplyEffect switches the material off, and the
            // handle is cleared last so Freeze and OnDestroy see no pending fade.
            _materials.Remove(baseMaterial);
            ApplyEffect(ref _freeze, effectPrefab, mat, false);
            if (_freeze != null)
            {
                Destroy(_freeze);
            }
            _freezeParticles = new ParticleSystem[0];
            _freeze = null;
            _unfreezeCoroutine = null;
        }

        /// <summary>
        /// ApplyEffect creates the burn object only if none exists and never destroys it, so one
        /// object is kept and its BattleEffectMesh is started or stopped each time.
        /// </summary>
        public virtual void Burn(GameObject effectPrefab, Material extraMaterial, bool burn)
        {
            ApplyEffect(ref _burn, effectPrefab, extraMaterial, burn);
            if (_burn != null)
            {
                var effect = _burn.GetComponent<BattleEffectMesh>();
                if (burn)
                {
                    effect.Init(null, null, null);
                    effect.StartEffect();
                }
                else
                {
                    effect.StopEffect();
                }
            }
        }

        /// <summary>
        /// The RenderHelper is used only when an extra material is given; the effect instance is
        /// created once and destroyed on removal.
        /// </summary>
        public void HitHeal(GameObject effectPrefab, Material extraMaterial, bool apply)
        {
            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, apply);
            }
            if (apply)
            {
                if (_hitHeal == null)
                {
                    _hitHeal = effectPrefab.InstantiateInParent(transform, false);
                }
            }
            else if (_hitHeal != null)
            {
                Destroy(_hitHeal);
                _hitHeal = null;
            }
        }

        public void Heal(GameObject effectPrefab, Material material, bool apply)
        {
            if (_renderHelper != null)
            {
                _renderHelper.UseExtraMaterial(material, apply);
            }
        }

        /// <summary>
        /// Creates the effect object only on apply when none exists, and never destroys it; callers
        /// handle that. The material toggle runs both on apply and on removal.
        /// </summary>
        protected virtual void ApplyEffect(ref GameObject target, GameObject effectPrefab, Material material, bool apply)
        {
            if (apply && target == null)
            {
                target = effectPrefab.InstantiateInParent(transform, false);
            }
            if (_renderHelper != null)
            {
                _renderHelper.UseExtraMaterial(material, apply);
            }
        }

        /// <summary>
        /// Setting Health passes the value to the health bar when there is one.
        /// </summary>
        public virtual float Health
        {
            get
            {
                return _curHealth;
            }
            set
            {
                _curHealth = value;
                if (_healthBar != null)
                {
                    _healthBar.SetCurrentValue(_curHealth);
                }
            }
        }

        public virtual void Dead(bool playSound = true)
        {
            if (playSound && AudioData != null)
            {
                AudioData.Play(AudioLibrary.BattleObjectDestroyed);
            }
            Destroy(gameObject);
        }

        protected virtual void OnDestroy()
        {
            if (_unfreezeCoroutine != null)
            {
                StopCoroutine(_unfreezeCoroutine);
            }
            _unfreezeCoroutine = null;
        }

        /// <summary>
        /// Both highlight calls need the RenderHelper; without it they log an error and change
        /// nothing. Unhilight restores the default material.
        /// </summary>
        public void Hilight()
        {
            if (_renderHelper != null)
            {
                _renderHelper.AnimateColors(new Color(0f, 0f, 0.3f, 1f), new Color(0.3f, 0.3f, 1f, 1f), 0.7f, true);
            }
            else
            {
                Tracer.LogError("no _renderHelper for map item: " + gameObject.name);
            }
        }

        public void Unhilight()
        {
            if (_renderHelper != null)
            {
                _renderHelper.SetDefaultMaterial();
            }
            else
            {
                Tracer.LogError("no _renderHelper for map item: " + gameObject.name);
            }
        }

        /// <summary>
        /// Does nothing when Init ran without a health bar, because the buff bar is only created
        /// there.
        /// </summary>
        public void SetBuffState(string buffId, Texture icon, bool apply)
        {
            if (_buffBar == null)
            {
                return;
            }
            if (apply)
            {
                _buffBar.AddBuff(buffId, icon);
            }
            else
            {
                _buffBar.RemoveBuff(buffId);
            }
        }
    }
}
