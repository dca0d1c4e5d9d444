/*
 * Shield effect attached to a map item's view. Init finds the map item by id among those passed to
 * SetMapItems. Attach then parents the shield to that item's view and picks the animator for its
 * size. StopEffect plays the stop animation in a coroutine before hiding the object, and
 * StartEffect cancels that coroutine so a restarted shield stays visible.
 */
using System.Collections;
using haxe.root;
using evtedor.battle;
using Rambo.Common;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    public class ShieldEffect : LocationEffect, IAttachableEffect
    {
        [SerializeField]
        private AnimatorSwitcher _animatorSwitcher = null!;

        private Animator _currentAnimator = null!;

        public void Attach(ViewData viewData)
        {
            transform.SetParent(viewData.transform);
            transform.localPosition = Vector3.zero;

            // Size is one-based: size 1 uses the first animator, sizes beyond the animator count
            // use the last, and size 0 throws.
            _currentAnimator = _animatorSwitcher.Switch(viewData.Size - 1);
        }

        private IEnumerator Stopping()
        {
            // Waits for the Stop trigger to move the animator out of its current state, then for
            // the new state to reach normalizedTime 1, then hides the shield.
            var currentStateHash = _currentAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash;
            _currentAnimator.SetTrigger("Stop");

            // Ожидание перехода в анимацию Evaporation
            while (currentStateHash == _currentAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash)
            {
                yield return null;
            }

            // Ожидание конца анимации Evaporation.
            // Внимание, тут имеет значение скорость анимации Evaporation в контроллере
            while (_currentAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                yield return null;
            }

            gameObject.SetActive(false);
        }

        public override void StopEffect()
        {
            base.StopEffect();
            StartCoroutine(Stopping());
        }

        public override void StartEffect()
        {
            base.StartEffect();
            StopAllCoroutines();
            gameObject.SetActive(true);
        }

        private System.Collections.Generic.Dictionary<int, Rambo.Battle.View.MapItem>? _mapItems = null;

        public override void SetMapItems(System.Collections.Generic.Dictionary<int, Rambo.Battle.View.MapItem> mapItems)
        {
            base.SetMapItems(mapItems);
            _mapItems = mapItems;
        }

        public override void Init(evtedor.battle.State state, haxe.root.Array args, evtedor.battle.IFxDataProvider fxDataProvider)
        {
            base.Init(state, args, fxDataProvider);
            if (_mapItems == null)
            {
                return;
            }
            // args[0] must be a boxed int id present in the dictionary; SetMapItems must run
            // before Init, or the shield is not attached.
            int id = (int) args[0];
            Attach(_mapItems[id].ViewData);
        }
    }
}
