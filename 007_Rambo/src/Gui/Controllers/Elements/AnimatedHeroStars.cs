/*
 * Builds a row of star objects from a prefab entry picked by the value given to Init, then sets
 * their filled state either at once or through a delayed, staggered coroutine. Init destroys any
 * previous stars and instantiates new ones. SetStarsFill and the coroutine both read the entry
 * stored in _fusionValue, so Init must run first. If AnimateStarFill is called while the object is
 * inactive, the coroutine is kept and started on the next OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class AnimatedHeroStars : HeroStarsBase
    {
        /// <summary>
        /// Each entry matches one value accepted by Init, because that value indexes _starPrefabs
        /// directly.
        /// </summary>
        [System.Serializable] public class StarsData
        {
            public GameObject StarPrefab;
            public int        StarCount;
            public bool       UsePrevStarAsEmpty;
        }

        [SerializeField] private AnimatedHeroStar[] _stars;
        [SerializeField] private StarsData[] _starPrefabs;

        private System.Collections.IEnumerator _currentStarCoroutine = null;
        private bool                           _startCoroutineOnEnable;
        private int                            _fusionValue;        

        public override void Init(int value, TextAnchor alignment, Vector2? starImageSize = null)
        {
            _fusionValue = value;
            int arrayMaxIndx = 0;
            // A value outside the _starPrefabs range throws here, before any existing star is
            // destroyed.
            int hardcodedStars = _starPrefabs[_fusionValue].StarCount;

            if (_stars != null)
            {
                arrayMaxIndx = _stars.Length;
                for (int i = 0; i < arrayMaxIndx; i++)
                {
                    Destroy(_stars[i].gameObject);
                }
                // The old slots still point at destroyed objects, but the loop below overwrites
                // every slot from 0 to StarCount - 1.
                System.Array.Resize(ref _stars, hardcodedStars);
            }
            else
            {
                _stars = new AnimatedHeroStar[hardcodedStars];   
            }
            
            for (int i = 0; i < hardcodedStars; i++)
            {
                AnimatedHeroStar star = (_stars[i] = _starPrefabs[_fusionValue].StarPrefab.InstantiateInParent<AnimatedHeroStar>(this.transform));
                // The LayoutElement size is applied only when a size is passed and the prefab has
                // that component.
                if (starImageSize != null)
                {
                    var le = star.gameObject.GetComponent<LayoutElement>();
                    if (le != null)
                    {
                        var size = starImageSize.Value.x;
                        le.minWidth = size;
                        le.preferredWidth = size;
                        
                        size = starImageSize.Value.y;
                        le.minHeight = size;
                        le.preferredHeight = size;                        
                    }
                }
                // Each new star starts filled, with no animation.
                star.SetFilled(true, false, false);
            }            
        }

        public override void Clear()
        {
            if (_stars != null)
            {
                foreach (var star in _stars)
                {
                    Destroy(star.gameObject);
                }
            }
            // Setting null makes the next Init allocate a new array instead of destroying stars
            // again.
            _stars = null;
        }

        public void SetStarsFill()
        {
            bool usePrevStarAsEmpty = _starPrefabs[_fusionValue].UsePrevStarAsEmpty;
            for (var i = _stars.Length - 1; i >= 0; i--)
            {
                // With 3 stars and the flag false, stars 2 and 1 are set filled and star 0 empty;
                // with the flag true, all are set unfilled.
                bool setFilled = usePrevStarAsEmpty ? false : (i > 0) ? true : false;
                _stars[i].SetFilled(setFilled, false, usePrevStarAsEmpty);
            }
        }

        public void AnimateStarFill()
        {
            // Stopping the previous enumerator keeps two fill sequences from running over the same
            // stars.
            if (_currentStarCoroutine != null)
            {
                StopCoroutine(_currentStarCoroutine);
            }
            _currentStarCoroutine = StarFillAnimationCoroutine();
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(_currentStarCoroutine);
            }
            else
            {
                // Unity cannot start a coroutine on an inactive object, so the start waits for
                // OnEnable.
                _startCoroutineOnEnable = true;
            }
        }

        private void OnEnable()
        {
            if (_startCoroutineOnEnable)
            {
                StartCoroutine(_currentStarCoroutine);
                _startCoroutineOnEnable = false;
            }
        }


        System.Collections.IEnumerator StarFillAnimationCoroutine()
        {
            // After 1 s, stars are set from last to first, 0.2 s apart, so with 3 stars the last
            // one is set at 1.4 s. Only star 0 animates unless the flag is true.
            yield return new WaitForSeconds(1);
            bool usePrevStarAsEmpty = _starPrefabs[_fusionValue].UsePrevStarAsEmpty;
            for (var i = _stars.Length - 1; i >= 0; i--)
            {
                bool setAnimate = usePrevStarAsEmpty ? true : (i == 0) ? true : false;
                _stars[i].SetFilled(true, setAnimate, usePrevStarAsEmpty);
                yield return new WaitForSeconds(0.2f);                
            }
        }
    }
}
