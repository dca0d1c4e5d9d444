/*
 * Plays one of four named Animator states on a star, chosen from the filled, animate and
 * previous-star flags. Update replays the current state every frame so that the state holds.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	public class AnimatedHeroStar : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;

		private string _stateName = "EmptyStar";

		public void SetFilled(bool filled, bool animate, bool usePrevStarAsEmpty = false)
		{
			if(filled)
			{
				if(animate) {
					_stateName = "AnimatedFilledStar";
				}
				else
				{
					_stateName = "FilledStar";
				}
			}
			else 
			{
				// When a star is unfilled, the animate flag is ignored.
				_stateName = usePrevStarAsEmpty ? "PrevStar" : "EmptyStar";
			}
			
			_animator.Play(_stateName); 
		}

		private void Update()
		{
			// protection for animation disable (after tab switch probably)
			_animator.Play(_stateName); 
		}
	}
}
