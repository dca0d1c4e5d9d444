/*
 * Base for loading nodes whose work finishes after OnExecute returns. Execute starts the work but
 * does not resolve. The subclass must later call OnComplete to resolve on a later update, or
 * OnError to reject. Otherwise the promise stays pending.
 */
using System;
using Rambo.Initialization.Promise;
using RSG;
using Elravan.Common;

using Elravan.Log;

namespace Rambo.Initialization.Abstract
{
    public abstract class LoadingNodeAsync : LoadingNode
    {
        public sealed override IPromise Execute()
        {
            try
            {
                if (IsCancellationRequested)
                    return GetCanceledPromise();

                OnStart();

                OnExecute();
            }
            catch (LoadingNodeFailedException e)
            {
                OnError(e);
            }
            catch (Exception e)
            {
                OnError(new LoadingNodeFailedException(this, exception: e));
            }

            // Exceptions thrown synchronously inside OnExecute still reject through OnError.
            return Promise;
        }

        protected void OnComplete()
        {
            // Checks cancellation again, since the token may have been cancelled while the work
            // was running.
            if (IsCancellationRequested)
            {
                RejectPromise(new LoadingCanceledException());
                
                return;
            }
            
            ResolveNextFrame(Promise);
        }

        protected void OnError(LoadingNodeFailedException e)
        {
            RejectPromise(e);
        }
    }
}
