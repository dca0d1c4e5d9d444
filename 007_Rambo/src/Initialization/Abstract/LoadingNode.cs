/*
 * Defines the base class for one step of the loading sequence: a node that runs its work, reports
 * progress to an observer and settles a single promise. Execute checks for cancellation, marks the
 * node active, runs the subclass's OnExecute, then calls ResolveNextFrame. ResolveNextFrame marks
 * the node finished at full progress and resolves the promise later from an UpdateProvider
 * callback. Failures are turned into rejections of the same promise. Because each node owns one
 * promise, it settles at most once; later resolve or reject attempts only log a warning.
 */
using System;
using Elravan.Log;
using RSG;
using Rambo.Common.Cancellation;
using Rambo.Initialization.Promise;
using Elravan.Common;


namespace Rambo.Initialization.Abstract
{
    public abstract class LoadingNode : ILoadingNode, IProgressObservee, IProgressProvider, ICancellationSupporter
    {
        /// <summary>
        /// Starts as EmptyProgressObserver.Instance, so progress and start/finish calls have a
        /// non-null observer even before SubscribeProgressUpdate runs.
        /// </summary>
        private IProgressObserver _observer = EmptyProgressObserver.Instance;

        /// <summary>
        /// Stays null until SetCancelToken is called. In that case the node never reports a
        /// cancellation request.
        /// </summary>
        private CancellationToken? _token;

        protected readonly RSG.Promise Promise = new RSG.Promise();

        /// <summary>
        /// One unit is added on top of the subclass volume. With the default of 20 the total is 21,
        /// which is also the cap SetProgress enforces.
        /// </summary>
        public float TotalVolume { get { return GetTotalVolume() + 1f; } }
        
        /// <summary>
        /// Empty whenever the node is not running, so only active nodes contribute text.
        /// </summary>
        public string LoadingText { get { return IsActive ? GetLoadingText() : string.Empty; } }

        public float CurrentProgress { get; private set; }
           
        public virtual bool SendLoadingEvent { get { return true; } }

        public bool IsActive { get; private set; }

        protected virtual float GetTotalVolume()
        {
            return 20f;
        }

        protected virtual string GetLoadingText()
        {
            return string.Empty;
        }

        protected void AddProgress(float delta)
        {
            SetProgress(CurrentProgress + delta);
        }

        protected void SetProgress(float progress)
        {
            // Clamps at TotalVolume. For example, with the default total of 21, a node at 18
            // calling AddProgress(5) ends at 21, not 23.
            CurrentProgress = Math.Min(TotalVolume, progress);

            _observer.Update(this);
        }

        /// <summary>
        /// Replaces any earlier observer rather than adding to it, then registers this node with
        /// the new one.
        /// </summary>
        public void SubscribeProgressUpdate(IProgressObserver observer)
        {
            _observer = observer;
            _observer.Add(this);
        }

        protected void OnFinish()
        {
            IsActive = false;
            // Forces full progress on finish, even if the subclass never reported all of its
            // volume.
            CurrentProgress = TotalVolume;

            _observer.UpdateFinished(this);
        }

        protected void OnStart()
        {
            IsActive = true;

            _observer.UpdateStarted(this);
        }

        protected bool IsCancellationRequested
        {
            // A token is only set through SetCancelToken; without one this is always false.
            get { return _token != null && _token.Value.IsCancellationRequested; }
        }

        protected IPromise GetCanceledPromise()
        {
            return RSG.Promise.Rejected(new LoadingCanceledException());
        }

        public virtual string ErrorCode { get { return string.Empty; } }

        /// <summary>
        /// Synchronous nodes finish within OnExecute. LoadingNodeAsync overrides this method to
        /// wait for an explicit completion.
        /// </summary>
        public virtual IPromise Execute()
        {
            try
            {
                // Cancellation before start returns a separate rejected promise. OnStart is
                // skipped and the node's own Promise stays pending.
                if (IsCancellationRequested)
                    return GetCanceledPromise();

                OnStart();

                OnExecute();

                ResolveNextFrame(Promise);
            }
            catch (LoadingNodeFailedException e)
            {
                // Failures already typed as node failures are rejected unchanged; any other
                // exception is wrapped with this node attached.
                RejectPromise(e);
            }
            catch (Exception e)
            {
                RejectPromise(new LoadingNodeFailedException(this, exception: e));
            }

            return Promise;
        }

        protected void RejectPromise(Exception e)
        {            
            // Guards against settling twice, for example when a rejection arrives after resolution
            // has already happened.
            if (Promise.CurState != PromiseState.Pending)
            {
                Tracer.LogWarning(string.Format("Try to reject promise in node {0}, that is already in state {1}"
                    , GetType(), Promise.CurState), TagType.Initialization);

                return;
            }
            
            Promise.Reject(e);
        }

        /// <summary>
        /// Progress reaches its full value immediately, but the promise resolves only when
        /// UpdateProvider invokes Resolve.
        /// </summary>
        protected void ResolveNextFrame(RSG.Promise promise)
        {
            OnFinish();
            
            UpdateProvider.Instance.SubscribeUpdate(Resolve, true);
        }

        private void Resolve()
        {
            // Unsubscribes first, so the callback runs once even if the provider keeps updating.
            UpdateProvider.Instance.UnSubscribeUpdate(Resolve);
            if (Promise.CurState != PromiseState.Pending)
            {
                Tracer.LogWarning(string.Format("Try to resolve promise in node {0}, that is already in state {1}"
                    , GetType(), Promise.CurState), TagType.Initialization);

                return;
            }
            
            Promise.Resolve();
        }

        /// <summary>
        /// Lets a node be passed wherever a Func&lt;IPromise&gt; is expected. The method group
        /// defers Execute until the delegate is invoked.
        /// </summary>
        public static implicit operator Func<IPromise>(LoadingNode node)
        {
            return node.Execute;
        }

        public void SetCancelToken(CancellationToken token)
        {
            _token = token;
        }

        protected abstract void OnExecute();
    }
}
