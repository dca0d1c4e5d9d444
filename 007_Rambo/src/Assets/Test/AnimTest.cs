/*
 * Cycles through every animation clip on the object's Animation component, playing each once in
 * list order and looping back to the first. Start collects the clip names and plays the first.
 * Update watches for the current clip to finish, then advances the index and schedules the next
 * clip after a pause. _lastAnimPlayed records which index was last started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Test
{
    public class AnimTest : MonoBehaviour
    {
        int _curAnimNum = 0;
        int _animCount = 0;
        List<string> _animNames;
        /// <summary>
        /// While the pause runs, _curAnimNum has already moved on, so it differs from this value
        /// when there are two or more clips, and Update does not start another coroutine.
        /// </summary>
        int _lastAnimPlayed = -1;

        [SerializeField]
        float _crossFadeLength = 0.3f;

        [SerializeField]
        float _animChangePause = 1;

        void Start()
        {
            _animNames = new List<string>();
            foreach (AnimationState anim in GetComponent<Animation>())
            {
                _animNames.Add(anim.name);
            }
            _animCount = _animNames.Count;
            Debug.Log("Clip count : " + _animCount);
            PlayCurAnim();
        }

        void Update()
        {
            if (!GetComponent<Animation>().isPlaying && _lastAnimPlayed == _curAnimNum)
            {
                _curAnimNum++;
                // Wraps to the start; with 3 clips, index 2 becomes 3 and then 0.
                if (_curAnimNum >= _animCount)
                    _curAnimNum = 0;
                StartCoroutine(PlayCurAnimAfterPause(_animChangePause));
            }
        }

        IEnumerator PlayCurAnimAfterPause(float pause)
        {
            yield return new WaitForSeconds(pause);
            PlayCurAnim();
        }

        void PlayCurAnim()
        {
            Debug.Log("PlayCurAnim : " + _curAnimNum);
            // WrapMode.Once makes the clip stop at its end, so isPlaying turns false and Update
            // can advance.
            GetComponent<Animation>()[_animNames[_curAnimNum]].wrapMode = WrapMode.Once;
            GetComponent<Animation>().CrossFade(_animNames[_curAnimNum], _crossFadeLength);
            _lastAnimPlayed = _curAnimNum;
        }
    }
}
