using System;
using Elravan.Server;

namespace Server
{
    /// <summary>
    /// Handlers form a chain: the innermost added handler runs first, and each outer one runs after
    /// the inner reports done.
    /// </summary>
    public abstract class ResponseHandler
    {
        protected ResponseHandler _innerHandler;
        protected HttpRequest _request;
        public event Action<bool> HandleDone;

        public void AddHandler(ResponseHandler handler)
        {
            if (_innerHandler == null)
            {
                _innerHandler = handler;
                return;
            }

            _innerHandler.AddHandler(handler);
        }

        protected void ProcessDoneEvent(bool keepGoing)
        {
            // Once any handler in the chain says stop, the result stays false for every outer
            // handler.
            _keepProcessing &= keepGoing;

            // Subscribers are dropped before the one notification, so each Handle reports once and
            // a subscriber may start the next Handle from it.
            var handleDone = HandleDone;
            HandleDone = null;

            if(handleDone != null)
            {
                handleDone(_keepProcessing);
            }
        }

        protected abstract void ProcessAction(HttpRequest request);

        public void Handle(HttpRequest request)
        {
            _request = request;
            // Each response starts out to be processed; a stop from an earlier one does not carry over.
            _keepProcessing = true;

            if(_innerHandler != null)
            {
                _innerHandler.HandleDone += InnerHandlerOnHandleDone;
                _innerHandler.Handle(request);
                return;
            }

            // With no inner handler the action runs at once, and the stored request is released
            // afterwards.
            ProcessAction(_request);
            _request = null;
        }

        void InnerHandlerOnHandleDone(bool keepProcessing)
        {
            _innerHandler.HandleDone -= InnerHandlerOnHandleDone;
            _keepProcessing &= keepProcessing;
            ProcessAction(_request);
            _request = null;
        }

        protected bool _keepProcessing = true;
    }
}
