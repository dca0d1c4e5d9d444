/*
 * Base for market list items that fade and animate in. PrepareToShowAnimation sets the canvas
 * group's alpha to 0, PlayShowAnimation plays "MarketItemShow" and calls back at the given played
 * fraction, and ResetAnimationState restores full alpha. Both the canvas group and the animation
 * are optional, and each method checks for null.
 */
using System;
using Elravan.Gui;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Data;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements
{
	public class MarketElementBase : MonoBehaviour, IListAnimatedItem
	{
		[SerializeField]
		protected SpritesMap _icons;
		
        [SerializeField]
        protected GentleAnimation _animation;
        
        [SerializeField]
        protected CanvasGroup _canvasGroup;
        
        public void PrepareToShowAnimation()
        {
            if (_canvasGroup != null)
            {
                _canvasGroup.alpha = 0f;
            }
        }
        
        public void ResetAnimationState()
        {
            if (_canvasGroup != null)
            {
                _canvasGroup.alpha = 1f;
            }
        }
        
        /// <summary>
        /// With no animation assigned, it returns at once without calling onFinish.
        /// </summary>
        public void PlayShowAnimation(Action onFinish, float percent)
        {
            if (_animation == null)
            {
                return;
            }
            
            _animation.SetOnPercentPlayed(_ => { onFinish(); }, percent);
            _animation.Play("MarketItemShow");
        }

        public void StopAnimation()
        {
            if (_animation == null)
            {
                return;
            }

            _animation.Stop();
        }
    }
}
