/*
 * Shows a row of animated locks and the view model that supplies one opened flag per lock. The
 * view model builds the flag array from the model's total lock count through a subclass policy,
 * then raises a change that the binding routes into Visualize. The view restarts a coroutine that
 * creates missing lock instances at once and, for existing ones, fires a trigger only when the
 * flag changes, pausing lockOpenDelay seconds after each change. IsVisualizing lets callers wait
 * until that pass ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using UnityEngine;

namespace Rambo.Gui.Controllers.PiggyBank
{
    [Resource("Gui/PiggyBank/PiggyBankLocksView")]
    public class PiggyBankLocksView : GuiView<PiggyBankLocksViewModel>
    {
        [SerializeField] private GameObject lockPrefab;
        [SerializeField, Range(0, 1)] private float lockOpenDelay;

        private readonly List<Lock> locks = new List<Lock>();

        private bool[] OpenedStates
        {
            get => default(bool[]);
            set => Visualize(value);
        }

        public bool IsVisualizing { get; private set; }

        private void Visualize(IList<bool> openedStates)
        {
            // Stopping any running pass first means only the newest flag array is animated, and
            // the new pass compares against whatever states the locks already hold.
            StopAllCoroutines();

            IsVisualizing = false;
            // Unity runs the coroutine up to its first yield inside StartCoroutine, so
            // IsVisualizing is already true when this returns unless the pass ends without
            // yielding.
            StartCoroutine(Visualizing(openedStates));
        }

        private IEnumerator Visualizing(IList<bool> openedStates)
        {
            IsVisualizing = true;

            for (var i = 0; i < openedStates.Count; i++)
            {
                var opened = openedStates[i];

                // Locks beyond the current list are created directly in their state with no delay;
                // for example, a first array of 4 flags on an empty list creates 4 locks and never
                // waits.
                if (i >= locks.Count)
                {
                    locks.Add(CreateLock(opened));
                    continue;
                }

                // Only a real state change earns the delay, so unchanged locks are passed over in
                // the same frame.
                if (!locks[i].TryUpdateState(opened)) continue;

                yield return new WaitForSeconds(lockOpenDelay);
            }

            IsVisualizing = false;
        }

        private Lock CreateLock(bool opened)
        {
            var lockAnimator = lockPrefab.gameObject.InstantiateInParent<Animator>(transform, false);
            return new Lock(lockAnimator, opened);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => OpenedStates, vm => vm.OpenedStates);
        }

        /// <summary>
        /// Wraps one lock's Animator and remembers its last flag so triggers fire only on a change.
        /// </summary>
        private class Lock
        {
            private const string UnavailableTrigger = "is_unavilable";
            private const string ClosedTrigger = "is_closed";
            private const string OpenedTrigger = "is_open";

            private readonly Animator lockAnimator;
            private bool opened;

            public Lock(Animator lockAnimator, bool opened)
            {
                this.lockAnimator = lockAnimator;
                this.opened = opened;

                Initialize();
            }

            private void Initialize()
            {
                // A lock that is opened at creation is set through UnavailableTrigger, while
                // OpenedTrigger is fired only on a closed-to-opened change.
                var initialTrigger = opened ? UnavailableTrigger : ClosedTrigger;
                lockAnimator.SetTrigger(initialTrigger);
            }

            public bool TryUpdateState(bool opened)
            {
                // Returns false without touching the animator when the flag is unchanged;
                // Visualizing uses that to skip its delay.
                if (this.opened == opened) return false;

                this.opened = opened;
                lockAnimator.SetTrigger(opened ? OpenedTrigger : ClosedTrigger);

                return true;
            }
        }
    }
    
    /// <summary>
    /// Subclasses choose the flag for each index, once for the initial state and once for updates.
    /// </summary>
    public abstract class PiggyBankLocksViewModel : ViewModelBase
    {
        protected PiggyBankLocksViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private PiggyBankModel Model => DataCenter.PiggyBankModel;
        private int TotalCount => Model.TotalLocksCount;
        protected int OpenedCount => Model.OpenedLocksCount;
        public bool[] OpenedStates { get; private set; }

        protected abstract bool InitializeOpenedState(int lockIndex);
        protected abstract bool UpdateOpenedState(int lockIndex);

        private void ChangeOpenedStates(Func<int, bool> selector)
        {
            // Builds a fresh array with one selector call per index from 0 to TotalCount-1; a zero
            // count gives an empty array.
            OpenedStates = Enumerable
                .Range(0, TotalCount)
                .Select(selector)
                .ToArray();

            // Raising the change is what delivers the new array to the bound view's OpenedStates
            // setter.
            PropertyChanged(() => OpenedStates);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // Flags are computed as soon as the container is set, so a view bound afterwards
            // receives an initial array.
            Reset();
        }

        public void Reset()
        {
            ChangeOpenedStates(InitializeOpenedState);
        }

        public void UpdateOpenedStates()
        {
            ChangeOpenedStates(UpdateOpenedState);
        }
    }
}
