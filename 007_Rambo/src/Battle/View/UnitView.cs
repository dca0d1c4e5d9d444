/*
 * Drives the on-screen body of one battle unit from commands issued elsewhere. The commands cover
 * moving, stopping, aiming, shooting, status effects, pausing and death. Move stores a
 * destination, direction, speed and remaining time, and each Update advances the transform by that
 * state and then turns the look-at controller toward the destination or the current target. Every
 * animation change goes through SwitchAnimation, which records _curAnimType and keeps one pending
 * coroutine that plays a random fun-idle while the unit stays idle. Init must run before other
 * calls: it binds the effect manager, starts Idle, and loads the buff bar asynchronously, queueing
 * buff changes until the bar exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Audio;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using Rambo.Common.Tasks;
using Rambo.Fx;
using evtedor.battle;
using evtedor.battle.entities;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class UnitView : MonoBehaviour
    {
        /// <summary>
        /// Bounds in seconds for the random wait before a fun-idle plays; SetFunAnimationDelays can
        /// replace them.
        /// </summary>
        private float _minFunIdleDelay = 10f;
        private float _maxFunIdleDelay = 40f;
        public int SquadId { get; private set; }
        public int UnitId { get; private set; }
        public string Def { get; private set; }

        /// <summary>
        /// Entering smoke while standing forces Idle; leaving smoke changes nothing here, and Move
        /// also forces Idle on arrival while in smoke.
        /// </summary>
        public bool InSmoke
        {
            get { return _inSmoke; }
            set
            {
                _inSmoke = value;
                if (value && !_isMoving)
                {
                    SwitchAnimation(AnimationType.Idle);
                }
            }
        }

        [SerializeField]
        protected AnimatorBase _animator;

        [SerializeField]
        private HealthBar _healthBar;
        [SerializeField]
        private GameObject _glow;
        [SerializeField]
        private AttackVisualizer _attackVisualizer;
        [SerializeField]
        protected LookAtController _lookAtController;

        [SerializeField]
        private bool _hideOnDeath = true;

        [SerializeField]
        private RenderHelper _renderHelper;

        private BuffBar _buffBar;

        public BattleAudio BattleAudio;
        private AudioData _audioData;
        /// <summary>
        /// Looks up the AudioData component on first use and caches it; the lookup repeats while
        /// the component is absent.
        /// </summary>
        private AudioData AudioData
        {
            get
            {
                if (_audioData == null)
                {
                    _audioData = gameObject.GetComponent<AudioData>();
                }

                return _audioData;
            }
        }
        [SerializeField]
        private Shader _alphaShader;

        private Vector3 _direction;
        protected Vector3 _moveTo;
        private float _moveTime;
        private float _speed;
        private bool _inSmoke;

        protected bool _isMoving;
        public AnimationType _curAnimType;
        private float _curHealth;

        private GameObject _spawnUnits;
        private GameObject _freeze;
        private GameObject _damageStun;
        private GameObject _burn;
        private GameObject _hitHeal;

        protected Transform _target;
        protected BoxCollider _targetCollider;

        private BattleFlareEffect _flare;

        protected LocationEffectManager _effectManager;

        protected Vector3 _targetPos;

        /// <summary>
        /// Turns the simulation unit's 2D moveDirection into a horizontal vector, mapping its y
        /// onto world z with zero height.
        /// </summary>
        protected Vector3 MoveDirection
        {
            get
            {
                Vec2f d = GetUnit().moveDirection;
                return new Vector3((float)d.x, 0, (float)d.y);
            }
        }

        private Unit _battleUnit;

        public virtual bool IsAttacker { get; private set; }
        public bool LookToTarget { get; protected set; }
        protected virtual IAttackVisualizer AttackVisualizer
        {
            get { return _attackVisualizer; }
        }

        public AnimatorBase Animator
        {
            get { return _animator; }
        }

        private bool _lookPointInited = false;

        /// <summary>
        /// unitId defaults to -1, which GetUnit uses to match a simulation unit by id.
        /// </summary>
        public void Init(LocationEffectManager effectManager, bool lookTarget, int unitId = -1)
        {
            UnitId = unitId;
            _effectManager = effectManager;
           
            if (AttackVisualizer != null)
            {
                AttackVisualizer.Init(_effectManager);
            }
            

            LookToTarget = lookTarget;
            SwitchAnimation(AnimationType.Idle);
            if (_healthBar != null)
            {
                _healthBar.Init(new Color(0.304688f, 0.902344f, 0.003906f), new Color(.96875f, .558594f, 0), new Color(0.898438f, 0.277344f, 0.113281f));
                // The buff bar arrives through a callback, so buff changes made before it loads
                // are stored in _delayedBuffInfoes and replayed here in their original order, then
                // cleared.
                ResourceStorage.Instance.Get<GameObject>("BuffBar").GetAsset((asset) =>
                {
                    // The view may be destroyed before the asset is delivered; Unity's overloaded
                    // equality then reports the health bar as null and the callback does nothing.
                    if (_healthBar == null)
                    {
                        return;
                    }

                    _buffBar = asset.InstantiateInParent<BuffBar>(_healthBar.transform, false);

                    foreach (var delayedBuffInfo in _delayedBuffInfoes)
                    {
                        SetBuffState(delayedBuffInfo.BuffId, delayedBuffInfo.Icon, delayedBuffInfo.Apply);
                    }

                    _delayedBuffInfoes.Clear();
                });
            }
        }

        /// <summary>
        /// Sets the combat identity, optionally plays the spawn sound, then delegates to the other
        /// Init with look-at enabled.
        /// </summary>
        public void Init(LocationEffectManager effectManager, string def, int squadId, int unitId, bool playSound, bool isAttacker)
        {
            _curHealth = 1f;
            SquadId = squadId;
            Def = def;
            IsAttacker = isAttacker;

            if (playSound)
            {
                AudioData.Play(AudioLibrary.BattleSpawnUnit, AudioPriority.Create);
            }

            Init(effectManager, true, unitId);
        }

        /// <summary>
        /// Searches the attackers or defenders list by IsAttacker and caches the first unit whose
        /// id equals UnitId; a failed search leaves the cache null, so the next call searches
        /// again.
        /// </summary>
        private Unit GetUnit()
        {
            if (_battleUnit != null)
            {
                return _battleUnit;
            }

            var units = IsAttacker ? State.instance.attackers.units : State.instance.defenders.units;
            var unit = units.FirstOrDefault(u => u != null && u.id == UnitId);
            _battleUnit = unit;
            
            return unit;
        }

        /// <summary>
        /// Readies the unit for display outside battle: hides the health bar and glow, puts the
        /// animator in preview mode, and plays Idle.
        /// </summary>
        public void SetupPreview()
        {
            if (_healthBar != null)
            {
                _healthBar.gameObject.SetActive(false);
            }

            if (_glow != null)
            {
                _glow.gameObject.SetActive(false);
            }

            _animator.SetPreviewMode();
            SwitchAnimation(AnimationType.Idle);
        }
        
        /// <summary>
        /// Movement is applied before aiming, so on the frame a move ends the unit already stands
        /// at _moveTo. While moving it faces _moveTo; when standing it faces the target, or nothing
        /// if no target is set.
        /// </summary>
        public virtual void Update()
        {
            var deltaTime = Time.deltaTime;
            Move(deltaTime);

            if (!LookToTarget || _lookAtController == null)
            {
                return;
            }

            var pos = _moveTo;
            if (!_isMoving && _target == null)
            {
                return;
            }

            if (!_isMoving && _target != null)
            {
                pos = _target.position;
                if (_targetCollider != null)
                {
                    // The collider's center is local to the target, so adding the target's world
                    // position shifts the aim point toward the middle of the box.
                    pos = _targetCollider.center + _target.position;
                }
            }
            
            _lookAtController.LookAt(pos);
        }

        /// <summary>
        /// Frame step of a move: translates by speed times deltaTime, and when the remaining time
        /// reaches zero, snaps exactly onto _moveTo so rounding errors don't build up.
        /// </summary>
        protected void Move(float deltaTime)
        {
            if (!_isMoving)
            {
                return;
            }

            _moveTime -= deltaTime;

            gameObject.transform.Translate(_direction * _speed * deltaTime, Space.World);
            if (_moveTime <= 0)
            {
                if (InSmoke)
                {
                    SwitchAnimation(AnimationType.Idle);
                }

                transform.position = _moveTo;
                _isMoving = false;
            }
        }

        /// <summary>
        /// Shoots at the stored _targetPos, which BeginAttack captured; it is recomputed first only
        /// when the target was registered as moving.
        /// </summary>
        public virtual void MakeShot(GameObject target, LocationEffectDamageType type, int hitDelay)
        {
            if (_movingTarget)
            {
                UpdateTargetPos();
            }

            MakeShot(_targetPos, type, hitDelay);
        }

        public virtual void MakeShot(Vector3 pos, LocationEffectDamageType type, int hitDelay)
        {
            SwitchAnimation(AnimationType.Fire);

            if (AttackVisualizer != null)
            {
                AttackVisualizer.VisualizeShot(pos, hitDelay, type);
            }
        }

        /// <summary>
        /// Casts a ray from the visualizer's effect point toward the target box's center and aims
        /// at the surface hit point, falling back to the box center on a miss. With no collider or
        /// visualizer it only logs, keeping the previous _targetPos.
        /// </summary>
        private void UpdateTargetPos()
        {
            if (_targetCollider != null && AttackVisualizer != null)
            {
                var direction = (_targetCollider.bounds.center - AttackVisualizer.EffectPos).normalized;
                var ray = new Ray(AttackVisualizer.EffectPos, direction);
  
                RaycastHit hit;
                if (_targetCollider.Raycast(ray, out hit, Mathf.Infinity))
                {
                    _targetPos = hit.point;
                }
                else
                {
                    _targetPos = _targetCollider.bounds.center;
                }
            }
            else
            {
                Tracer.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name);
            }
        }

        /// <summary>
        /// Captures the aim point before playing the preparation animation, so a following MakeShot
        /// can reuse it for a stationary target.
        /// </summary>
        public virtual void BeginAttack()
        {
            UpdateTargetPos();
            SwitchAnimation(AnimationType.FirePrepare);
        }

        /// <summary>
        /// Stops movement and aiming and hides the health bar. A retreat removes the object at
        /// once. Otherwise walk speed is reset to 1, and the death animation plays with DestroyUnit
        /// as its completion callback.
        /// </summary>
        public virtual void Dead(bool retreat)
        {
            LookToTarget = false;
            _isMoving = false;

            _healthBar.gameObject.SetActive(false);

            if (retreat)
            {
                Destroy(gameObject);
            }
            else
            {
                if (_animator != null)
                {
                    _animator.SetAnimationSpeed(AnimationType.Walk, 1f);
                }

                SwitchAnimation(AnimationType.Death, type => DestroyUnit());
                AudioData.Play(AudioLibrary.BattleObjectDestroyed);
            }
        }

        private void DestroyUnit()
        {
            // The animation callback can run after the component is gone, and Unity's overloaded
            // equality reports that case as null.
            if (this == null)
            {
                return;
            }

            if (_hideOnDeath)
            {
                StartCoroutine(MoveUnderground());
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Puts the unit's renderer on the Default layer, sinks it 0.5 units over one second of
        /// real time, then destroys it. Real time ignores Time.timeScale. Example: 0.5 s in, the
        /// lerp factor is 0.5 and the unit is 0.25 below its start.
        /// </summary>
        IEnumerator MoveUnderground()
        {
            Renderer unitRenderer = null;
            if (_renderHelper != null)
            {
                unitRenderer = _renderHelper.GetRenderer();
            }

            if (unitRenderer != null)
            {
                unitRenderer.gameObject.layer = LayerMask.NameToLayer("Default");
            }

            float time = 1;
            Vector3 startPos = transform.position;
            Vector3 endPos = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                transform.position = Vector3.Lerp(startPos, endPos, (Time.realtimeSinceStartup - start) / time);
                yield return null;
            }

            if (this != null)
            {
                Destroy(gameObject);
            }
        }
        
        /// <summary>
        /// Stores the value and forwards it unchanged to the health bar.
        /// </summary>
        public void SetHealth(float health)
        {
            _curHealth = health;
            _healthBar.SetCurrentValue(_curHealth);
        }

        public void UseExtraMaterial(Material extraMaterial, bool use)
        {
            _renderHelper.UseExtraMaterial(extraMaterial, use);
        }

        public void Shock(GameObject effectPrefab, Material extraMaterial, bool shocked)
        {
            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, shocked);
            }
        }

        /// <summary>
        /// One deferred buff change, holding the exact arguments of a SetBuffState call made before
        /// the buff bar loaded.
        /// </summary>
        private struct DelayedBuffInfo
        {
            public readonly string BuffId;
            public readonly Texture Icon;
            public readonly bool Apply;

            public DelayedBuffInfo(string buffId, Texture icon, bool apply)
            {
                BuffId = buffId;
                Icon = icon;
                Apply = apply;
            }
        }

        private List<DelayedBuffInfo> _delayedBuffInfoes = new List<DelayedBuffInfo>();

        /// <summary>
        /// apply true adds the buff with its icon and false removes it by id; before the bar
        /// exists, calls are queued rather than dropped.
        /// </summary>
        public void SetBuffState(string buffId, Texture icon, bool apply)
        {
            if (_buffBar == null)
            {
                _delayedBuffInfoes.Add(new DelayedBuffInfo(buffId, icon, apply));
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

        /// <summary>
        /// Creates the heal effect only once, however often it is applied, and destroys and clears
        /// it on removal; the extra material is toggled independently.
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

        /// <summary>
        /// Only the first apply creates the effect and halts the animator. Aiming is off while
        /// applied and back on after removal.
        /// </summary>
        public void Stun(GameObject effectPrefab, Material extraMaterial, bool apply)
        {
            if (apply)
            {
                if (_damageStun == null)
                {
                    _damageStun = effectPrefab.InstantiateInParent(transform, false);
                    _animator.StopAnimation();
                }
            }
            else if (_damageStun != null)
            {
                Destroy(_damageStun);
                _damageStun = null;
            }

            LookToTarget = !apply;
        }

        /// <summary>
        /// The effect object stays after removal; its particle systems are stopped, and a later
        /// apply reuses the same object and plays them again.
        /// </summary>
        public virtual void SpawnUnits(GameObject effectPrefab, Material extraMaterial, bool apply)
        {
            ApplyEffect(ref _spawnUnits, effectPrefab, extraMaterial, apply);

            if (_spawnUnits == null)
            {
                return;
            }

            _spawnUnits.GetComponentsInChildren<ParticleSystem>().ForEach(system =>
            {
                if (apply)
                {
                    system.Play();
                }
                else
                {
                    system.Stop();
                }
            });
        }

        /// <summary>
        /// Unlike SpawnUnits and Burn, removal destroys the frost effect; aiming is disabled while
        /// frozen and restored afterward.
        /// </summary>
        public void Freeze(GameObject effectPrefab, Material extraMaterial, bool freezed)
        {
            ApplyEffect(ref _freeze, effectPrefab, extraMaterial, freezed);

            if (_freeze != null && !freezed)
            {
                Destroy(_freeze);
            }

            LookToTarget = !freezed;
        }

        /// <summary>
        /// The burn object is kept between uses; each apply reinitialises its BattleEffectMesh with
        /// null arguments and starts it, and removal only stops it.
        /// </summary>
        public void Burn(GameObject effectPrefab, Material extraMaterial, bool burn)
        {
            ApplyEffect(ref _burn, effectPrefab, extraMaterial, burn);

            if (_burn != null)
            {
                BattleEffectMesh effect = _burn.GetComponent<BattleEffectMesh>();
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
        /// Heal only toggles the extra material; effectPrefab is not used here.
        /// </summary>
        public void Heal(GameObject effectPrefab, Material extraMaterial, bool heal)
        {
            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, heal);
            }
        }

        /// <summary>
        /// Adds a temporary RenderHelper to the glow, then fades the glow from transparent to its
        /// material color. The body fades from transparent through the alpha shader. The rate is
        /// 1/duration, e.g. 0.5 for a 2-second deploy. OnDeployed restores materials afterward.
        /// Requires _glow whenever _renderHelper is set.
        /// </summary>
        public void FadeIn(float duration)
        {
            if (_renderHelper != null)
            {
                RenderHelper glowRenderHelper = _glow.AddComponent<RenderHelper>();
                glowRenderHelper.Init(_glow.GetComponent<Renderer>(), _glow.GetComponent<Renderer>().material);

                Color glowColor = _glow.GetComponent<Renderer>().material.GetColor("_Color");
                glowRenderHelper.AnimateColors(Color.clear, glowColor, 1f / duration);
                _renderHelper.AnimateColors(Color.clear, Color.black, 1f / duration, false, _alphaShader);
                StartCoroutine(OnDeployed(duration));
            }
        }

        /// <summary>
        /// Runs after the fade: restores the glow's material and removes its temporary helper, then
        /// restores the body's material.
        /// </summary>
        private IEnumerator OnDeployed(float delay)
        {
            yield return new WaitForSeconds(delay);

            RenderHelper glowRenderHelper = _glow.GetComponent<RenderHelper>();
            if (glowRenderHelper != null)
            {
                glowRenderHelper.SetDefaultMaterial();
                Destroy(glowRenderHelper);
            }

            // Если уже не разрушен кем-то другим, за это время (UnityEngine "fake null")
            if (_renderHelper != null)
            {
                _renderHelper.SetDefaultMaterial();
            }
        }

        /// <summary>
        /// Selection animates the body colors from gray to black at rate 2; deselection restores
        /// the default material.
        /// </summary>
        public void Select(bool selected)
        {
            if (_renderHelper != null)
            {
                if (selected)
                {
                    _renderHelper.AnimateColors(Color.gray, Color.black, 2f);
                }
                else
                {
                    _renderHelper.SetDefaultMaterial();
                }
            }
        }

        /// <summary>
        /// Shared helper for effect slots passed by reference: instantiates the prefab under this
        /// unit only when applying and the slot is empty. It never destroys the effect, leaving
        /// removal to the caller. The extra material is toggled whenever both it and the render
        /// helper exist.
        /// </summary>
        private void ApplyEffect(ref GameObject target, GameObject effectPrefab, Material extraMaterial, bool apply)
        {
            if (apply && target == null)
            {
                target = effectPrefab.InstantiateInParent(transform, false);
            }

            if (_renderHelper != null && extraMaterial != null)
            {
                _renderHelper.UseExtraMaterial(extraMaterial, apply);
            }
        }


        /// <summary>
        /// Only defenders turn toward the deploy zone, but the flag is set for either side so Stop
        /// does not retry.
        /// </summary>
        public void SetInitLookAtPoint(Vector3 deployZoneToLookAt)
        {
            if (!IsAttacker && _lookAtController != null)
            {
                _lookAtController.LookAt(deployZoneToLookAt, true);
            }

            _lookPointInited = true;
        }

        /// <summary>
        /// Snaps to the final position and cancels movement. Idle is restarted only from other
        /// animations, so an already idle or fun-idling unit keeps its pending fun-idle timer.
        /// </summary>
        public void Stop(Vector3 target, Vector3 deployZoneToLookAt)
        {
            _moveTo = target;
            transform.position = target;
            _isMoving = false;

            if (!_lookPointInited)
            {
                SetInitLookAtPoint(deployZoneToLookAt);
            }

            if (_curAnimType != AnimationType.Idle && _curAnimType != AnimationType.FunIdle)
            {
                SwitchAnimation(AnimationType.Idle);
            }
        }

        /// <summary>
        /// time and sleepDuration are in milliseconds while Update works in seconds. Example: 5
        /// units over 2000 ms gives _moveTime 2 s and speed 2.5 units/s. A sleepDuration of 500
        /// then advances 1.25 units at once, leaving 1.5 s. A zero time is raised to float.Epsilon
        /// so the division stays finite and the next frame snaps to the target.
        /// </summary>
        public void Move(Vector3 from, Vector3 target, float time, int sleepDuration)
        {
            if (_curAnimType != AnimationType.Walk)
            {
                _animator.StopAnimation();
            }

            if (time < float.Epsilon)
            {
                time = float.Epsilon;
            }

            _moveTime = time / 1000f;
            _moveTo = target;
            transform.position = from;
            Vector3 direction = target - from;
            _direction = direction.normalized;
            var distance = direction.magnitude;
            _speed = (distance / time) * 1000f;
            _isMoving = true;

            if (_curAnimType != AnimationType.Walk)
            {
                SwitchAnimation(AnimationType.Walk);
            }

            if (sleepDuration > 0)
            {
                Move(sleepDuration / 1000f);
            }
        }

        private bool _movingTarget;
        /// <summary>
        /// A null target is ignored and the previous target is kept; the BoxCollider is cached for
        /// aiming and ray casts.
        /// </summary>
        public virtual void SetTarget(Transform target, bool movingTarget)
        {
            if (target == null)
            {
                return;
            }

            _target = target;
            _targetCollider = target.GetComponent<BoxCollider>();
            _movingTarget = movingTarget;
        }

        /// <summary>
        /// Clears the target, its collider and the moving flag together, so Update stops facing it
        /// and MakeShot stops recomputing the aim point.
        /// </summary>
        public void CancelTarget()
        {
            _target = null;
            _targetCollider = null;
            _movingTarget = false;
        }

        /// <summary>
        /// Releases any previous marker first, then parents the new one at the unit's origin so it
        /// follows the unit.
        /// </summary>
        public void AttachMarker(BattleFlareEffect flare)
        {
            DisposeFlare();

            _flare = flare;
            _flare.transform.SetParent(transform);
            _flare.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Idle schedules a fresh fun-idle and any other animation except FunIdle cancels it.
        /// FunIdle itself leaves the timer alone, since PlayFunIdleAnimation clears it.
        /// </summary>
        public virtual void SwitchAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null)
        {
            _animator.PlayAnimation(animationType, onPlayed);

            _curAnimType = animationType;
            if (_curAnimType == AnimationType.Idle)
            {
                PlayFunIdleAfterRandomDelay();
            }
            else if(_curAnimType != AnimationType.FunIdle)
            {
                StopFunIdleAfterRandomDelay();
            }
        }

        /// <summary>
        /// Deactivating the GameObject halts Update and its coroutines. On resume during a move,
        /// walking restarts and the unit catches up by the paused milliseconds.
        /// </summary>
        public void Pause(bool pause, int sleepDuration)
        {
            gameObject.SetActive(!pause);

            if (!pause && _isMoving)
            {
                SwitchAnimation(AnimationType.Walk);
                Move(sleepDuration / 1000f);
            }
        }

        void OnApplicationQuit()
        {
            _playFunIdleAfterDelay = null;
        }

        /// <summary>
        /// On reactivation an idle unit plays one fun-idle straight away and then returns to Idle,
        /// which reschedules the timer; any other state is reset to Idle.
        /// </summary>
        void OnEnable()
        {
            if (_curAnimType == AnimationType.Idle)
            {
                SwitchAnimation(AnimationType.FunIdle, (type) =>
                {
                    SwitchAnimation(AnimationType.Idle);
                });
            }
            else
            {
                SwitchAnimation(AnimationType.Idle);
            }
        }

        /// <summary>
        /// Deactivation halts coroutines, so the stored reference is dropped here to let the next
        /// Idle start a new one.
        /// </summary>
        void OnDisable()
        {
            StopFunIdleAfterRandomDelay();
        }

        /// <summary>
        /// Disposes the audio helper if one is attached, stops all coroutines including the sink
        /// and fun-idle, and detaches the marker.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (BattleAudio != null)
            {
                BattleAudio.Dispose();
            }

            StopAllCoroutines();

            DisposeFlare();
        }

        /// <summary>
        /// The marker is returned to its default parent and hidden rather than destroyed, so it
        /// outlives this unit.
        /// </summary>
        private void DisposeFlare()
        {
            if (_flare != null)
            {
                _flare.SetDefaultParent();
                _flare.gameObject.SetActive(false);
                _flare = null;
            }
        }

        public void SetFunAnimationDelays(float minDelay, float maxDelay)
        {
            _minFunIdleDelay = minDelay;
            _maxFunIdleDelay = maxDelay;
        }

        private IEnumerator _playFunIdleAfterDelay;

        /// <summary>
        /// Animators without a FunIdle clip never schedule one. Any pending timer is replaced, e.g.
        /// a delay drawn between 10 and 40 s. On an inactive object the enumerator is stored but
        /// not started.
        /// </summary>
        private void PlayFunIdleAfterRandomDelay()
        {
            if (!Animator.HasAnimation(AnimationType.FunIdle))
            {
                return;
            }

            StopFunIdleAfterRandomDelay();
            float delay = UnityEngine.Random.Range(_minFunIdleDelay, _maxFunIdleDelay);
            _playFunIdleAfterDelay = PlayFunIdleAfterDelay(delay);
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(_playFunIdleAfterDelay);
            }
        }

        private void StopFunIdleAfterRandomDelay()
        {
            if (_playFunIdleAfterDelay != null)
            {
                StopCoroutine(_playFunIdleAfterDelay);
                _playFunIdleAfterDelay = null;
            }
        }

        /// <summary>
        /// Waits the drawn delay in scaled game time, then plays the fun-idle.
        /// </summary>
        private IEnumerator PlayFunIdleAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            PlayFunIdleAnimation();
        }

        /// <summary>
        /// Plays the fun-idle once and returns to Idle when it finishes, which schedules the next
        /// one; the reference is cleared because this coroutine has ended.
        /// </summary>
        private void PlayFunIdleAnimation()
        {
            SwitchAnimation(AnimationType.FunIdle, (type) =>
            {
                SwitchAnimation(AnimationType.Idle);
            });
            _playFunIdleAfterDelay = null;
        }
    }
}
