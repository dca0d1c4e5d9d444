/*
 * Drives a legacy Animation component from a serialized list of setup entries grouped by animation
 * type. Awake groups the entries, putting extra entries of a type at random positions. Each lookup
 * takes the head of that type's list and rotates it to the back, so variants play in turn.
 * PlayAnimation cross-fades the clip at the speed stored by SetAnimationSpeed and starts its
 * sound; a callback, if given, is queued with a due time that Update checks every frame.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Elravan.Log;

namespace Rambo.Battle.Visualization
{
    public class SkinMeshAnimator : AnimatorBase
    {
        /// <summary>
        /// Pending completion callback; Time is the Time.time value at or after which Update
        /// invokes it.
        /// </summary>
        class CallbackAndTime
        {
            public System.Action<AnimationType> CallBack;
            public float Time;
            public AnimationType AnimationType;
        }

        private static readonly AnimationTypeEqualityComparer AnimationTypeEqualityComparer = new AnimationTypeEqualityComparer();

        [SerializeField]
        private Animation _animation;
        [SerializeField]
        private float _crossFadeLength = 0.3f;//seconds

        [SerializeField]
        private List<SkinMeshAnimation> _animationSetup = new List<SkinMeshAnimation>();
        
        /// <summary>
        /// Set by every PlayAnimation call, even when nothing played; SetAnimationSpeed changes the
        /// live clip speed only for this type.
        /// </summary>
        private AnimationType _currentAnimationType;
        private readonly List<CallbackAndTime> _afterAnimationPlayedActions =
            new List<CallbackAndTime>();

        /// <summary>
        /// Variants per type; the list order is the play order, rotated by GetSkinMeshAnimation.
        /// </summary>
        private Dictionary<AnimationType, List<SkinMeshAnimation>> _animations = 
            new Dictionary<AnimationType, List<SkinMeshAnimation>>(AnimationTypeEqualityComparer);
        private Dictionary<AnimationType, float> _animSpeed = 
            new Dictionary<AnimationType, float>(AnimationTypeEqualityComparer);
        
        #region Awake
        private void Awake()
        {
            foreach (SkinMeshAnimation animationStateData in _animationSetup)
            {
                // A missing clip is only logged; the entry is still registered, and PlayAnimation
                // later skips the clip but still plays its sound.
                if (!string.IsNullOrEmpty(animationStateData.ClipName) && _animation.GetClip(animationStateData.ClipName) == null)
                    Tracer.LogError("Animation " + _animation + " does not contain clip: " + animationStateData.ClipName, TagType.GameLogic);

                if (!_animations.ContainsKey(animationStateData.AnimationType))
                    _animations.Add(animationStateData.AnimationType, new List<SkinMeshAnimation>{ animationStateData });
                else
                {
                    // Range with int arguments excludes the maximum, so the slot is 0..Count: with
                    // two entries already listed, the new one lands first, middle or last.
                    var rnd = UnityEngine.Random.Range(0, _animations[animationStateData.AnimationType].Count + 1);
                    _animations[animationStateData.AnimationType].Insert(rnd, animationStateData);
                }
            }
        }

        private void OnDestroy()
        {
            if (_animation != null)
                _animation.Stop();

            StopLoopedSound();
        }
        #endregion

        public override GameObject RendererGameObject
        {
            get { return _animation.gameObject; }
        }

        public override bool IsPlaying
        {
            get { return _animation.isPlaying; }
        }

        public override void SwitchToLow(bool low)
        {
            //Nothing to do
        }

        //Block hero animation during battle preview
        public override void SetPreviewMode()
        {
            // Removes blocked entries in place; i-- revisits the index the next element shifted
            // into. A type stripped of every entry keeps an empty list, so HasAnimation still
            // reports it while lookups return null.
            foreach (List<SkinMeshAnimation> animationList in _animations.Values)
            {
                for (int i = 0; i < animationList.Count; i++)
                {
                    if (animationList[i].BlockInPreview)
                    {
                        animationList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the head of the type's list and moves it to the back: [A, B, C] returns A and
        /// leaves [B, C, A]. Null when the type is absent or its list is empty.
        /// </summary>
        private SkinMeshAnimation GetSkinMeshAnimation(AnimationType animationType)
        {
            List<SkinMeshAnimation> skinMeshAnimations = null;
            if (!_animations.TryGetValue(animationType, out skinMeshAnimations))
                return null;

            if (skinMeshAnimations.Count > 0)
            {
                var skinMeshAnimation = skinMeshAnimations[0];
                skinMeshAnimations.RemoveAt(0);
                skinMeshAnimations.Add(skinMeshAnimation);
                _animations[animationType] = skinMeshAnimations;

                return skinMeshAnimation;
            }

            return null;
        }
        
        public override bool HasAnimation(AnimationType animationType)
        {
            return _animations.ContainsKey(animationType);
        }

        public override void SetAnimationSpeed(AnimationType animationType, float speed)
        {
            // Stored even for other types, so the next PlayAnimation of that type picks it up.
            _animSpeed[animationType] = speed;
            if (_currentAnimationType == animationType)
            {
                var skinMeshAnimation = GetSkinMeshAnimation(animationType);
                if (skinMeshAnimation != null)
                {
                    var animatoinState = _animation[skinMeshAnimation.ClipName];
                    if (animatoinState != null)
                    {
                        animatoinState.speed = Mathf.Clamp(speed, 0F, int.MaxValue);
                        if (_afterAnimationPlayedActions.Count  > 0)
                        {
                            // Only the most recently queued callback is rescheduled, and only if
                            // it belongs to this type.
                            var actionData = _afterAnimationPlayedActions[_afterAnimationPlayedActions.Count - 1];
                            if (actionData.AnimationType == animationType)
                            {
                                // Counts the full clip length from now at the new speed; with
                                // speed 0 and a positive length the float division gives infinity,
                                // so the callback stays queued.
                                actionData.Time = Time.time + (animatoinState.length / animatoinState.speed);
                            }
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Falls back to 1 when no speed was set and clamps negatives to 0.
        /// </summary>
        private float GetAnimationSpeed(AnimationType animationType)
        {
            float speed = 0.0f;
            if (!_animSpeed.TryGetValue(animationType, out speed))
                speed = 1.0f;

            return Mathf.Clamp(speed, 0F, int.MaxValue);
        }

        public override string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null, bool muteSound = false)
        {
            return PlayAnimation(animationType, onPlayed, false, muteSound);
        }
        
        /// <summary>
        /// Returns the chosen clip name, null when the type has no usable entry, or an empty string
        /// when no Animation is assigned.
        /// </summary>
        public string PlayAnimation(AnimationType animationType, Action<AnimationType> onPlayed, bool useRandom, bool muteSound)
        {
            string result = null;
            if (_animations.ContainsKey(animationType))
            {
                var skinMeshAnimation = GetSkinMeshAnimation(animationType);
                if (skinMeshAnimation != null )
                {
                    result = skinMeshAnimation.ClipName;
                    if (_animation == null)
                    {
                        Tracer.LogError("Animation is null for object : " + name + "\n" + Environment.StackTrace, TagType.GameLogic);
                        return string.Empty;
                    }

                    var clip = _animation.GetClip(result);
                    if (clip != null)
                    {
                        _animation.CrossFade(result, _crossFadeLength);
                        // With useRandom the clip starts at a random point: a length of 2 s and a
                        // draw of 0.25 start it at 0.5 s.
                        _animation[result].time = useRandom ? _animation[result].length * UnityEngine.Random.Range(0.0f, 1.0f)  : 0;
                        _animation[result].speed = GetAnimationSpeed(animationType);
                        // Due time example: a 2 s clip at speed 2 with a 0.3 s fade is due 0.7 s
                        // from now; if the fade exceeds the scaled length the callback fires on
                        // the next Update.
                        if (onPlayed != null)
                            _afterAnimationPlayedActions.Add(new CallbackAndTime
                            {
                                AnimationType = animationType, 
                                CallBack = onPlayed, 
                                Time = Time.time + (_animation[result].length / _animation[result].speed) - _crossFadeLength
                            });
                    }
                    else if (onPlayed != null)
                    {
                        // Without a clip to wait for, the callback runs at once.
                        onPlayed(animationType);
                    }

                    PlaySound(skinMeshAnimation.Sound, skinMeshAnimation.LoopSound, muteSound);
                }
            }
            else
            {
                // With no FirePrepare entries, poses the model on the first frame of a Fire clip:
                // the state is enabled just long enough for Sample to apply time 0, then disabled
                // so it does not run on.
                if (animationType == AnimationType.FirePrepare)
                {
                    var skinMeshAnimation = GetSkinMeshAnimation(AnimationType.Fire);
                    if (skinMeshAnimation != null)
                    {
                        result = skinMeshAnimation.ClipName;
                        _animation.Play(result);
                        _animation[result].speed = GetAnimationSpeed(animationType);
                        _animation[result].time = 0;
                        _animation[result].enabled = true;
                        _animation.Sample();
                        _animation[result].enabled = false;

                        PlaySound(skinMeshAnimation.Sound, skinMeshAnimation.LoopSound, muteSound);
                    }
                }

                if (onPlayed != null)
                    onPlayed(animationType);
            }

            _currentAnimationType = animationType;
            return result;
        }

        /// <summary>
        /// Walks the queue backwards so RemoveAt never shifts an entry still to be checked; entries
        /// appended by a callback sit past the scan and wait for the next Update.
        /// </summary>
        private void Update()
        {
            var time = Time.time;
            int count = _afterAnimationPlayedActions.Count;

            while(--count >= 0)
            {
                var item = _afterAnimationPlayedActions[count];
                if (item.Time > time)
                    continue;

                item.CallBack(item.AnimationType);
                _afterAnimationPlayedActions.RemoveAt(count);
            }
        }

        public override void StopAnimation()
        {
            _animation.Stop();
            StopLoopedSound();
        }

        /// <summary>
        /// Built from the serialized setup rather than the grouped lists, so entries removed by
        /// SetPreviewMode are still included; the set drops duplicate names.
        /// </summary>
        public override HashSet<string> GetSoundsList()
        {
            var result = new HashSet<string>();
            foreach (var skinMeshAnimation in _animationSetup)
                if (!string.IsNullOrEmpty(skinMeshAnimation.Sound)) 
                    result.Add(skinMeshAnimation.Sound);

            return result;
        }
    }
}
