/*
 * Shows a hero tomb that has no menu buttons; clicking it asks the model to collect all tombs.
 */
using Rambo.Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Rambo.Gui.Controllers;
using Rambo.Tools;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;

namespace Rambo.Views
{
    public class HeroTombView : MapItemView<HeroTombModel>
    {
        private bool IsValid
        {
            get { return gameObject != null && _model != null && _mapObject != null; }
        }

        private bool IsCollected
        {
            get { return IsValid && _model.IsCollected; }
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons) {    }

        public override void OnPointerClick(BaseEventData eventData)
        {
            base.OnPointerClick(eventData);

            _model.CollectAllTombs();
        }

        /// <summary>
        /// When the tomb is valid and collected, Destroy first plays the grab animation for its
        /// real reward and runs the base Destroy afterwards; otherwise it destroys at once.
        /// </summary>
        public override void Destroy()
        {
            if (IsCollected)
            {
                StartCoroutine(DoAfterGrabAnimation("real", _model.RealReward, base.Destroy, true));
            }
            else
            {
                base.Destroy();
            }
        }
    }
}
